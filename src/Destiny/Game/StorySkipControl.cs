/*
 * Lazily created singleton MonoBehaviour that holds game objects registered during a story so they
 * can be destroyed together. AddDestroyGameObject records one, and DestorySkipGo destroys every
 * still-live entry and empties the list. OnDestroy does the same before clearing the static
 * instance, and Update occasionally prunes entries already destroyed elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// 剧情中控制跳过按钮丢失问题
    /// </summary>
    public class StorySkipControl : MonoBehaviour
    {
        private static StorySkipControl _instance;
        public static StorySkipControl Instance
        {
            get
            {
                // The first access creates a new GameObject hosting the component; after OnDestroy
                // clears the field, the next access creates another.
                if (_instance == null)
                {
                    GameObject go = new GameObject("StorySkipControl");
                    _instance = go.AddComponent<StorySkipControl>();
                }
                return _instance;
            }
        }
        private List<GameObject> SkipNeedDestroyGo;

        void OnDestroy()
        {
            DestorySkipGo();
            if (_instance != null)
            {
                _instance = null;
            }
        }

        void Awake()
        {
            SkipNeedDestroyGo = new List<GameObject>();
        }

        private StorySkipControl() { }
        void Update()
        {
            if(Time.time % 30==0)
            {
                UpdateSkipGo();
            }
        }
        public void AddDestroyGameObject(GameObject go)
        {
            SkipNeedDestroyGo.Add(go);
        }
        public void DestorySkipGo()
        {
            int count = SkipNeedDestroyGo.Count;
            for (int i = 0; i < count; i++)
            {
                if (SkipNeedDestroyGo[i] != null)
                {
                    Destroy(SkipNeedDestroyGo[i]);
                    SkipNeedDestroyGo[i] = null;
                }
            }
            SkipNeedDestroyGo.Clear();
        }

        private void UpdateSkipGo()
        {
            int count = SkipNeedDestroyGo.Count;
            // Walking backward keeps RemoveAt from shifting unvisited entries, and Unity's
            // overloaded null check also catches destroyed objects.
            for(int i=count-1;i>=0;i--)
            {
                if(SkipNeedDestroyGo[i]==null)
                {
                    SkipNeedDestroyGo.RemoveAt(i);
                }
            }

        }
    }
}
