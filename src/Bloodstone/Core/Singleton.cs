using UnityEngine;

namespace Bloodstone.Core
{
    /// <summary>
    /// One instance of T: the live one, else the one in the scene, else a new object holding T that
    /// is kept across scene loads. Subclasses declare their own Awake, so nothing here relies on one.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                    _instance = FindObjectOfType<T>();

                if (_instance == null)
                {
                    var o = new GameObject(typeof(T).Name);
                    _instance = o.AddComponent<T>();
                    DontDestroyOnLoad(o);
                }

                return _instance;
            }
        }
    }
}
