/*
 * Plays one animation prefab at a time through a lazily created singleton. SetData loads the
 * prefab through AssetBundleLoader and plays the first Animation in its children. Update calls
 * Finish once that animation stops or none was found; Finish destroys the object and passes the
 * current step index to the waiting StoryControl.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Plays a story's real-time animation (the prefab of that name) and, when given the story,
    /// finishes its step once the animation is over.
    /// </summary>
    public class RealTimeAnimationControl : MonoBehaviour
    {
        private static RealTimeAnimationControl instance;
        private GameObject animationObject;
        private Animation playing;
        private StoryControl story;

        public static RealTimeAnimationControl Instance
        {
            get
            {
                // Unity's overloaded null check also catches a destroyed instance, so a new
                // GameObject and component are built again.
                if (instance == null)
                {
                    instance = new GameObject("RealTimeAnimationControl").AddComponent<RealTimeAnimationControl>();
                }
                return instance;
            }
        }

        public void SetData(string animationName, StoryControl story = null)
        {
            // Finish here also completes the step of any story still waiting on the old animation.
            Finish();
            this.story = story;
            animationObject = AssetBundleLoader.getInstance().CreateGameObject(animationName);
            playing = animationObject == null ? null : animationObject.GetComponentInChildren<Animation>();
            if (playing != null) playing.Play();
        }

        void Update()
        {
            if (animationObject != null && (playing == null || !playing.isPlaying)) Finish();
        }

        private void Finish()
        {
            if (animationObject != null) Destroy(animationObject);
            animationObject = null;
            playing = null;
            if (story != null)
            {
                StoryControl finished = story;
                // Clearing story before StepFinish means that if StepFinish starts a new animation
                // through SetData, the new story is kept rather than cleared or finished twice.
                story = null;
                finished.StepFinish(finished.curIndex);
            }
        }
    }
}
