using Bloodstone.Core;
using Bloodstone.Core.EventSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.Gameplay
{
    /// <summary>
    /// Takes one of its hits on each ball contact, shown on its child Text; the last one explodes
    /// it and raises OnBlockDestroyEvent.
    /// </summary>
    public class Block : MonoBehaviour
    {
        public int Hits;

        private Text _hitsText;

        private void Awake()
        {
            _hitsText = GetComponentInChildren<Text>();
        }

        private void Start()
        {
            _hitsText.text = $"{Hits}";
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            Hits--;
            _hitsText.text = $"{Hits}";

            if (Hits > 0)
                return;

            Singleton<MainAudioManager>.Instance.PlayBlockExplosion();
            Singleton<EventManager>.Instance.Raise(new OnBlockDestroyEvent());
            Destroy(gameObject);
        }
    }
}
