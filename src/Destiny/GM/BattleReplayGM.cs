/*
 * Debug panel that builds an HTTP URL from three label texts and downloads it in a coroutine,
 * showing percent progress. It then deserializes the bytes as a BattleReplay and passes it to
 * BattleMessageControl wrapped in a GameEvent. The status field makes a click while a download is
 * pending do nothing.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
using System.Collections;

namespace Destiny.GM
{
    public class BattleReplayGM : MonoBehaviour
    {
        public GameObject GoButton;
        public UILabel LabelIP;
        public UILabel LabelPort;
        public UILabel LabelPath;
        public UILabel LabelInfo;
        public UILabel LabelProgress;

        private string strPath;
        /// <summary>
        /// Nothing in this class sets status back to 0, so after the first click every later click
        /// returns early.
        /// </summary>
        private int status = 0;//0开始 1进行中
        void Start()
        {
            UIEventListener.Get(GoButton).onClick = ClickDownFile;
        }

        void ClickDownFile(GameObject go)
        {
            if (this.status != 0)
            {
                return;
            }
            this.status = 1;
            strPath = "http://" + LabelIP.text + ":" + LabelPort.text + LabelPath.text;
            StartCoroutine(DownloadFile());
        }

        IEnumerator DownloadFile()
        {
            using (WWW www = new WWW(strPath))
            {
                // The loop exits on completion or as soon as an error appears; a progress of 0.42
                // shows as "42%".
                while (!www.isDone && www.error==null)
                {
                    this.LabelProgress.text = (www.progress*100).ToString() + "%";
                    yield return null;
                }
                if (www.error != null)
                {
                    LabelInfo.text = "下载报错:" + www.error;
                }
                else
                {
                    //下载完成
                    int len = www.size;
                    float kb = len / (float)1024;
                    LabelInfo.text = kb + "kB下载完成，正在加载...";
                    LabelProgress.text = "100%";
                    byte[] bytes = www.bytes;
                    Deserialize(bytes);
                }
            }
        }

        private void Deserialize(byte[] b)
        {
            BattleReplay replay = SerializationHelper.Deserialize<BattleReplay>(b);
            GameEvent ge = new GameEvent();
            ge.addArgs(replay);
            BattleMessageControl.GetInstance().LoadReplayCallback(ge);
        }
    }
}
