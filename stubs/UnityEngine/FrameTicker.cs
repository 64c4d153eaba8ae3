// Stands in for the engine's own per-frame work on its built-in components (animators, particles, agents).
using System.Collections.Generic;

namespace UnityEngine
{
    // The built-in components that change with time register here; a hidden script kept across scenes ticks them each frame.
    internal sealed class FrameTicker : MonoBehaviour
    {
        static readonly List<Component> ticked = new List<Component>();
        static FrameTicker instance;

        internal static void Register(Component component)
        {
            if (instance == null)
            {
                GameObject holder = new GameObject("EngineFrameTicker");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<FrameTicker>();
            }
            ticked.Add(component);
        }

        void Update()
        {
            foreach (Component component in ticked.ToArray())
            {
                if (component == null)
                {
                    ticked.Remove(component);
                    continue;
                }
                if (!component.gameObject.activeInHierarchy || (component is Behaviour behaviour && !behaviour.enabled))
                    continue;
                if (component is Animator animator)
                    animator.Update(animator.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
                else if (component is ParticleSystem particles)
                    particles.Advance(Time.deltaTime);
                else if (component is NavMeshAgent agent)
                    agent.Advance(Time.deltaTime);
            }
        }
    }
}
