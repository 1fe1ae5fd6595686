using UnityEngine;

namespace Scripts.Gameplay
{
    public class GameManager : MonoBehaviour
    {
        public static int sLevel;
    }
}
