/*
 * Runs the item button: Awake hides ItemPanel, and releasing the press refreshes the panel and
 * shows it.
 */
using UnityEngine;
using Destiny;
using Destiny.Mijing;


namespace Destiny.Mijing
{
    public class MijingUIItemShow : MonoBehaviour
    {
        private ButtonBase Btn;

        public MijingUIItemPanel ItemPanel;

        void Awake()
        {
            this.Btn = this.GetComponent<ButtonBase>();
            this.Btn.PressFunc = this.OnClickBtn;
            this.ItemPanel.gameObject.SetActive(false);
        }

        void OnClickBtn(bool isDown)
        {
            if (isDown)
                return;

            // Refresh runs before activation, so the panel appears with its items already rebuilt
            // when needed.
            this.ItemPanel.Refresh();
            this.ItemPanel.gameObject.SetActive(true);
        }


    }
}
