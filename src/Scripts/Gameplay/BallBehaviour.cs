using UnityEngine;

namespace Scripts.Gameplay
{
    public class BallBehaviour : MonoBehaviour
    {
        public bool HittedThisTurn;
    }
}
