/*
 * Switches a chat tab button between its selected and unselected looks.
 */
using UnityEngine;

namespace chat
{
    public class ChatTabBtn : MonoBehaviour
    {
        public UISprite bg;
        public UILabel label;
        bool toggle = false;

        public void SetToggle(bool b)
        {
            // Records the state, then swaps the sprite, depth and label color together.
            toggle = b;

            if (b)
            {
                bg.spriteName = "button_10_on";
                // Depth 2 against -2 draws the selected tab's background above unselected ones.
                bg.depth = 2;
                label.color = Color.white;
            }
            else
            {
                bg.spriteName = "button_10_off";
                bg.depth = -2;
                label.color = new Color(192, 2486, 3327);
            }
        }
    }
}
