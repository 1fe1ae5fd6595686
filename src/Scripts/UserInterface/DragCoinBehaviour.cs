using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Scripts.UserInterface
{
    /// <summary>
    /// Triggers its animation once per enable when the coin is dragged, and keeps animating while
    /// Time.timeScale changes.
    /// </summary>
    public class DragCoinBehaviour : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public Animator Animator;

        // prevent trigger set multipe changes
        private bool _lock;

        void Awake()
        {

        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnEnable()
        {
            // reset value
            _lock = false;

            // continue animation
            Animator.updateMode = AnimatorUpdateMode.UnscaledTime;

            // needs to keep animation existence on new animator
            Animator.ResetTrigger("ResetTrigger");
        }

        public void OnBeginDrag(PointerEventData eventData)
        {

        }

        public void OnDrag(PointerEventData eventData)
        {
            if (_lock)
                return;

            Animator.SetTrigger("ResetTrigger");
            _lock = true;
        }

        public void OnEndDrag(PointerEventData eventData)
        {

        }
    }
}
