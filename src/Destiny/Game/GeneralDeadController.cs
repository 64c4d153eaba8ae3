/*
 * Fades a mesh's `_TintColor` through three color keyframes, one step per physics tick, then
 * removes this component. Start builds the keyframes and picks a `SkinnedMeshRenderer`, or a
 * `MeshRenderer` when there is none. FixedUpdate resets the color at each keyframe and adds a
 * fixed step on the ticks between keyframes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Game
{
    class GeneralDeadController : MonoBehaviour
    {
        public List<GameObject> returnActiveGameObjects = new List<GameObject>();
        public Material returnMaterial;

        /// <summary>
        /// Keyframes in ascending Frame order; each entry's successor is treated as the next
        /// keyframe to move toward.
        /// </summary>
        List<ColorConfig> config;
        int frame;
        Vector4 curVec;
        /// <summary>
        /// Per-tick change toward the next keyframe, set whenever a keyframe is reached.
        /// </summary>
        Vector4 addVec;
        int lastFrame;
        int endFrame;
        Renderer render;


        void Start()
        {
            config = new List<ColorConfig>();
            config.Add(new ColorConfig()
            {
                Frame = 0,
                Color = new Vector4(0.02205f, 0.02205f, 0.02205f, 0.40784f),
            });
            config.Add(new ColorConfig()
            {
                Frame = 6,
                Color = new Vector4(0.7647f, 0.7647f, 0.7647f, 1),
            });
            config.Add(new ColorConfig()
            {
                Frame = 13,
                Color = new Vector4(0f, 0f, 0f, 0.6143f),
            });

            frame = 0;
            // Equals the last keyframe's Frame, so the final color is shown on the tick before
            // removal.
            endFrame = 13;

            render = this.gameObject.GetComponent<SkinnedMeshRenderer>();
            if (render == null)
            {
                render = this.GetComponent<MeshRenderer>();
            }
        }

        void FixedUpdate()
        {
            if (frame > endFrame)
            {
                // Removes only this component; the GameObject and its last color stay.
                Destroy(this);
                return;
            }

            int index = -1;
            // The last keyframe is excluded because it has no successor. At frame 13 the else
            // branch gives the frame-6 color plus 7 steps, which is exactly the final color.
            for (int i = 0; i < (config.Count - 1); i++)
            {
                ColorConfig cc = config[i];
                if (cc.Frame == frame)
                {
                    index = i;
                    break;
                }
            }
            if (index != -1)
            {
                curVec = config[index].Color;
                // E.g. at frame 0: (color at 6 minus color at 0) / 6, so frames 1 to 5 move one
                // sixth of the way each.
                addVec = (config[index + 1].Color - curVec) / (config[index + 1].Frame - config[index].Frame);
                render.material.SetColor("_TintColor", curVec);
                lastFrame = frame;
            }
            else
            {
                render.material.SetColor("_TintColor", curVec + (frame - lastFrame) * addVec);
            }
            frame++;
        }
    }
}
