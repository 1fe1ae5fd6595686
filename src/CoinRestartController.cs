using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Scripts.UserInterface;

public class CoinRestartController : MonoBehaviour {

    public UnityEvent OnAnimationEnd;

    private void Awake()
    {        

    }
    // Use this for initialization
    void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Public so it can be a target for animation events. It forwards to the OnAnimationEnd
    /// listeners.
    /// </summary>
    public void OnAnimationEnded()
    {
        OnAnimationEnd.Invoke();
    }

}
