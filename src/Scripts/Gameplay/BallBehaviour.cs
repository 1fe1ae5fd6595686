using Bloodstone.Core;
using UnityEngine;

namespace Scripts.Gameplay
{
    /// <summary>
    /// A ball of the volley. The ground lands it with the player; a block marks it as having hit
    /// this turn; anything but the ground reflects it with a sound.
    /// </summary>
    public class BallBehaviour : MonoBehaviour
    {
        public bool HittedThisTurn;

        private PlayerManager _player;

        private void Awake()
        {
            _player = FindObjectOfType<PlayerManager>();
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.gameObject.name == "Ground")
            {
                _player.GroundBall(gameObject);
                _player.Grounded = true;
                return;
            }

            if (collision.gameObject.GetComponent<Block>() != null)
                HittedThisTurn = true;

            Singleton<MainAudioManager>.Instance.PlayBallReflect();
        }
    }
}
