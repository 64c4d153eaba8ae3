/*
 * Wraps a TabButtonBase and forwards Value, Checked, the red-point marker and the activate object
 * to it. Setting Value also chooses the on and off sprite names from that value.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Core;
using Destiny.Game;

    public class ActivityTabButton : MonoBehaviour
    {
        public TabButtonBase tabButton;
        public UISprite spSliced;
        public UISprite spHighlight;

        public int Value
        {
            get { return tabButton.Value; }
            set
            {
                tabButton.Value = value;
                // Sprite names are refreshed only through this setter, so assigning
                // tabButton.Value directly leaves the sprites unchanged.
                renewDisplay();
            }
        }
        public void RefreshPoint(bool hasPoint)
        {
            tabButton.RefreshPoint(hasPoint);
        }
        public bool Checked
        {
            get { return tabButton.Checked; }
            // The setter passes the given value on to the tab.
            set { tabButton.Checked = value; }
        }
        public void SetActivateObject(GameObject go)
        {
            tabButton.SetActivateObject(go);
        }

        private void renewDisplay()
        {
            // Uses the last three digits plus one, padded to two digits; e.g. Value 1002 gives 2 +
            // 1 = 3, so "activity_03_on" and "activity_03_off".
            spHighlight.spriteName = string.Format("activity_{0}_on", (Value % 1000 + 1).ToString("00"));
            spSliced.spriteName = string.Format("activity_{0}_off", (Value % 1000 + 1).ToString("00"));
        }

        private void RenewSprite(string icon)
        {
        }
    }
