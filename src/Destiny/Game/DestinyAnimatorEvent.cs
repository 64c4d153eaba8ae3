/*
 * Caches this object's Animator in Awake and disables it when ShowFinish runs, as an animation
 * event can call it by name.
 */
using Destiny.Game;
using UnityEngine;

namespace Destiny.Game
{
    public class DestinyAnimatorEvent : MonoBehaviour 
    {
        private Animator animator;

        void Awake()
        {
            animator = GetComponent<Animator>();
        }

        void ShowFinish()
        {
            animator.enabled = false;
        }
    }
}
