/*
 * Creates or removes highlight frames for the guide. BorderList is backed by a CacheManager field,
 * which is also how NoviceHideSomething removes them. With param3 "hide", Execute destroys every
 * tracked frame. Otherwise it loads the Novice/SelectBorder prefab onto the NGUI layer, places it
 * at the "x,y" in param1 and sizes its sprite from the "w,h" in param2. param4 chooses one of
 * three horizontal adjustments, and every path ends with a NoviceEvent.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceSelectBorder
    {
        /// <summary>
        /// 保存创建出来的所有选择框实例
        /// </summary>
        public static List<GameObject> BorderList
        {
            get { return CacheManager.NoviceSelectBorder_BorderList; }
            set { CacheManager.NoviceSelectBorder_BorderList = value; }
        }

        public static void Execute(string param1, string param2, string param3, string param4)
        {
            if (param3 == "hide")
            {
                // Null entries are skipped, which covers frames already destroyed elsewhere.
                BorderList.ForEach(a =>
                {
                    if (a != null) { GameObject.Destroy(a); }
                });
                // The list is cleared after destroying, so a later hide does not meet stale
                // references.
                BorderList.Clear();

                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
                return;
            }

            // Each string needs at least two comma-separated parts; with fewer, indexing [1] below
            // throws IndexOutOfRangeException.
            string[] positionparam = param1.SplitTrim(",");
            string[] sizeparam = param2.SplitTrim(",");

            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("Novice/SelectBorder");

            UIHelper.AddToUIRootByLayer(go.transform, Layer.NGUI);

            if (param4 == "1")
            {
                //调整座标。因为这个UI只在MARKADUI下显示。所有需要特殊调整

                float fScale = 1f;
                if (UICamera.mainCamera != null)
                {
                    // Mode 1 scales x and width by aspect / 750 * 1334. On a square screen fScale
                    // = 1334 / 750 ≈ 1.78, so x 100 becomes about 178 and width 200 about 356; y
                    // and height are not scaled.
                    fScale = UICamera.mainCamera.pixelWidth * 1f / UICamera.mainCamera.pixelHeight / 750f * 1334f;
                }

                go.transform.localPosition = new Vector3(float.Parse(positionparam[0]) * fScale, float.Parse(positionparam[1]));
                UISprite sprite = go.transform.GetComponentInChildren<UISprite>();
                // Width is parsed as an int before scaling, so a fractional width in param2 throws
                // instead of being rounded.
                sprite.width = Mathf.RoundToInt(int.Parse(sizeparam[0]) * fScale);
                sprite.height = int.Parse(sizeparam[1]);
            }
            else if (param4 == "2")
            {
                //调整座标。因为这个UI只在MARKADUI下显示。所有需要特殊调整

                float f = 0;
                if (UICamera.mainCamera != null)
                {
                    // Mode 2 keeps the size and shifts x instead. Here f is half of (aspect*750 -
                    // 750): with a 1334x750 screen, f = (1334 - 750) * 0.5 = 292.
                    f = (UICamera.mainCamera.pixelWidth * 1f / UICamera.mainCamera.pixelHeight * 750f - 750) * 0.5f;
                }
                go.transform.localPosition = new Vector3(float.Parse(positionparam[0]) + f, float.Parse(positionparam[1]));
                UISprite sprite = go.transform.GetComponentInChildren<UISprite>();
                // Rounding a plain int has no effect, so the width is just the parsed value.
                sprite.width = Mathf.RoundToInt(int.Parse(sizeparam[0]));
                sprite.height = int.Parse(sizeparam[1]);
            }
            else
            {
                // Any other param4, including empty, uses the coordinates and size as given.
                go.transform.localPosition = new Vector3(float.Parse(positionparam[0]), float.Parse(positionparam[1]));
                UISprite sprite = go.transform.GetComponentInChildren<UISprite>();
                sprite.width = Mathf.RoundToInt(int.Parse(sizeparam[0]));
                sprite.height = int.Parse(sizeparam[1]);

            }


            // Only frames added here can be destroyed by a later hide call.
            BorderList.Add(go);


            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }

    }
}
