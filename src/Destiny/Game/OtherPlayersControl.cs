using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// The battle scene's part that keeps the other players' units.
    /// </summary>
    public class OtherPlayersControl : MonoBehaviour
    {
        OtherPlayerUI playerUI;

        // Shows the clicked player's panel (avatar, name, detail and add-friend buttons).
        public void SetUIData(GamerTownDisplay display)
        {
            if (playerUI == null) playerUI = gameObject.AddChild<OtherPlayerUI>();
            playerUI.SetData(display);
        }
    }
}
