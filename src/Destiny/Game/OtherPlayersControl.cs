using System.Linq;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// The battle scene's part that keeps the other players' units.
    /// </summary>
    public class OtherPlayersControl : MonoBehaviour
    {
        OtherPlayerUI playerUI;

        void Start()
        {
            ClientNotifier.GetInstance().Bind(this);
        }

        void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind(this);
        }

        // A gamer of the town walks to the point it reached on its screen.
        [Observer(GameLogType.TownGamerMove)]
        public void OnGamerMove(GameEvent evt)
        {
            OtherPlayerController player = FindPlayer((string)evt.getArgs()[0]);
            if (player == null) return;
            player.SetDestPos(new Vector3((float)evt.getArgs()[3], player.transform.position.y, (float)evt.getArgs()[4]), (int)evt.getArgs()[1]);
            player.Show();
        }

        [Observer(GameLogType.TownGamerLeave)]
        public void OnGamerLeave(GameEvent evt)
        {
            OtherPlayerController player = FindPlayer((string)evt.getArgs()[0]);
            if (player != null) player.Remove();
        }

        // The unit of the town's gamer of that name (BattleManager.AddUnit gives them their displays).
        OtherPlayerController FindPlayer(string gamerName)
        {
            return UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Neutral, false, false, true)
                .OfType<OtherPlayerController>().FirstOrDefault(player => player.GetGamerName() == gamerName);
        }

        // Shows the clicked player's panel, its prefab's (avatar, name, detail and add-friend buttons).
        public void SetUIData(GamerTownDisplay display)
        {
            if (playerUI == null) playerUI = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Town/OtherPlayerUI").GetComponent<OtherPlayerUI>();
            playerUI.SetData(display);
        }
    }
}
