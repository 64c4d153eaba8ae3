/*
 * Shows a one-off speech bubble over a unit. It waits until loading has finished, the unit is on
 * screen and no story is playing, then creates a bubble dialogue with the slogan and removes this
 * component. SetData must be called first, because Update reads the controller's transform.
 */
using UnityEngine;
using Destiny.Core;

namespace Destiny.Game
{
    public class SloganBubbleControl : MonoBehaviour
    {
        private bool ShowBubble = false;
        private string slogan;
        private BaseController control;

        public void SetData(BaseController bcControl, string strSlogan)
        {
            control = bcControl;
            slogan = strSlogan;
        }

        private void Update()
        {
            if (!GameControl.Instance.LoadFinished)
            {
                return;
            }
            if (!BattleHelper.CheckInScreen(control.transform.position, 0.0f, 100.0f))
            {
                return;
            }

            if (!ShowBubble)
            {
                if (GameControl.Instance.state != GameState.Story)
                {
                    Transform tf = DialogueFactory.CreateDialogue(DialogType.Bubble, control, slogan, 0, control.transform.position, 30.0f, false);
                    BubbleDialogueControl bd = tf.GetComponent<BubbleDialogueControl>();
                    // The bubble shows for 4 seconds, needs no click, and does not chain to a
                    // following dialogue.
                    bd.ShowTime = 4.0f;
                    bd.SetNeedClick(false);
                    bd.SameNext = false;
                    ShowBubble = true;

                    // Removes only this component, so the bubble is created once.
                    Destroy(this);
                }
            }
        }

    }
}
