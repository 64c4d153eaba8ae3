/*
 * Shows queued voice captions one at a time in a UIGrid and fades them out. SetData queues a
 * caption; the first one appears at once, and each later one appears 2 seconds after the previous
 * caption was shown. Shown sprites are tracked in three parallel lists: sprite, elapsed time and
 * duration. Update fades each sprite after its duration and destroys it when its alpha reaches
 * zero.
 */
using Destiny.Framework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine; 
 

namespace Destiny.Game
{
    public class VoiceTextControl : MonoBehaviour
    {
        /// <summary>
        /// Seconds a caption stays fully visible before it starts fading.
        /// </summary>
        private const float duration = 1.0f;

        private UIGrid grid;   

        private List<UISprite> listSprite;

        private List<float> listTime;
        private List<float> listDuration;

        /// <summary>
        /// Indexes of fully faded captions found in a frame, removed at the end of that frame.
        /// </summary>
        private List<int> listRemove;

        private List<VoiceData> list;
        private class VoiceData
        {
            public int mobID;    
            public Transform item;
            public int soundID;
            public string content;
            public bool hideName;
        }

        void Awake()
        {
            grid = GetComponent<UIGrid>();
            listSprite = new List<UISprite>();
            listTime = new List<float>();
            listDuration = new List<float>();
            listRemove = new List<int>();
            list = new List<VoiceData>();
        }

        public void SetData(int mobID, Transform item, int soundID, string content, bool hideName)
        {
            var data = new VoiceData();
            data.mobID = mobID;
            data.item = item;
            data.soundID = soundID;
            data.content = content;
            data.hideName = hideName;
            list.Add(data);
            // The caption stays hidden until ShowNext reaches it.
            item.gameObject.SetActive(false);
            // Only when the queue was empty; otherwise it waits for the running
            // RemoveCurrentVoice.
            if (list.Count == 1)//第一个时
            {
                ShowNext(data);
            } 
        }

        /// <summary>
        /// 顺序显示
        /// </summary>
        /// <param name="data"></param>
        private void ShowNext(VoiceData data)
        {
            data.item.gameObject.SetActive(true);
            UISprite spr = data.item.GetComponent<UISprite>();  
            UILabel lbl = data.item.GetChild(0).GetComponent<UILabel>();
            if (!data.hideName)
            {
                var M = SourceCache<MobSource>.GetSource(data.mobID);
                // The speaker's name is prefixed to the text, or "？？？？" when hidden.
                data.content = M.Name + "：" + data.content;
            }
            else
                data.content = "？？？？：" + data.content;
            // Width is estimated as length × font size, capped at 690: 20 characters at size 24
            // give 480, and a sprite width of 500.
            int width = data.content.Length * lbl.fontSize;
            if (width > 690)
                width = 690;
            lbl.width = width;
            lbl.text = data.content;
            spr.width = width + 20;
            spr.alpha = 1;
            listSprite.Add(spr);
            listTime.Add(0);
            listDuration.Add(duration);
            // The next caption follows after 2 seconds, independent of the 1-second fade timer.
            float time = 2;
            // A y of minus the count orders the new sprite after older ones before the grid
            // repositions.
            spr.transform.localPosition = new Vector3(0, -listSprite.Count, 0f);
            grid.Reposition(); 
            StartCoroutine(RemoveCurrentVoice(time));
        }

        private IEnumerator RemoveCurrentVoice(float seconds) {
            yield return new WaitForSeconds(seconds);
            if (list.Count > 0)
            {
                // The head of the queue is the caption just shown, so removing it exposes the next
                // one.
                list.RemoveAt(0);
                if (list.Count > 0)
                {
                    ShowNext(list[0]);
                }
            }
        }

        void Update()
        {
            //需消失没
            int count = listTime.Count;
            for (int i = 0; i < count; i++)
            {
                listTime[i] += Time.deltaTime;
                if (listTime[i] >= listDuration[i])
                {
                    // Alpha drops 0.03 per frame, so a fade from 1 takes about 34 frames, however
                    // long those frames are.
                    listSprite[i].alpha -= 0.03f; 
                    if (listSprite[i].alpha <= 0)
                    {
                        Destroy(listSprite[i].gameObject);
                        listRemove.Add(i);
                        grid.Reposition(); 
                    } 
                }
            }


            //需删除没
            count = listRemove.Count;
            // Removes from the highest index down, so earlier removals do not shift the positions
            // of later ones.
            for (int i = count - 1; i >= 0; i--)
            {
                listSprite.RemoveAt(listRemove[i]);
                listDuration.RemoveAt(listRemove[i]);
                listTime.RemoveAt(listRemove[i]);
                listRemove.RemoveAt(i);
            }
        }
    }
}
