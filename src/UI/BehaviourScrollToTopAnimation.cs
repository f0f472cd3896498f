/*
 * Plays the "Start" trigger on an animator that is otherwise kept disabled. StartAnimation enables
 * it, fires the trigger and disables it again 0.6 seconds later through Invoke, so the animation
 * only runs within that window.
 */
using UnityEngine;

namespace UI
{
    public class BehaviourScrollToTopAnimation : MonoBehaviour
    {
        [SerializeField]
        private Animator scrollOnTopAnimator;

        public void StartAnimation()
        {
            scrollOnTopAnimator.enabled = true;
            scrollOnTopAnimator.SetTrigger("Start");
            Invoke("DisableAnimator", 0.6f);
        }

        private void DisableAnimator()
        {
            scrollOnTopAnimator.enabled = false;
        }
    }
}
