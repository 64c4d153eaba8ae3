using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Battle lookups and screen placement: units by transform, formation rows, the battle UI's
    /// visibility and arrows pointing at things off screen.
    /// </summary>
    public static class BattleHelper
    {
        public static MobController GetMobController(Transform transform)
        {
            return UnitContainer.Instance.GetMobControllerByTransform(transform);
        }

        /// <summary>
        /// Adds the ability's effects to result once each; visitedAbilities (when given) keeps the
        /// abilities already gathered.
        /// </summary>
        public static void FindEffectList(List<BattleEffect> effectList, List<BattleEffect> result, List<int> visitedAbilities, int abilityID)
        {
            if (effectList == null) return;
            if (visitedAbilities != null)
            {
                if (visitedAbilities.Contains(abilityID)) return;
                visitedAbilities.Add(abilityID);
            }
            for (int i = 0; i < effectList.Count; i++)
            {
                if (!result.Contains(effectList[i])) result.Add(effectList[i]);
            }
        }

        /// <summary>
        /// The formation row (0 front, 1 middle, 2 back) for a unit of the attack range.
        /// </summary>
        public static int GetFormationRow(int attackRange)
        {
            if (attackRange <= 3) return 0;
            return attackRange <= 8 ? 1 : 2;
        }

        public static TeleporterClickController GetTeleporter(int mapIndex, int index)
        {
            List<TeleporterClickController> list;
            if (!BattleCache.GetInstance().DicMapIndexToTeleporterFrom.TryGetValue(mapIndex, out list) || index >= list.Count) return null;
            return list[index];
        }

        /// <summary>
        /// Whether the point shows on screen, the screen widened by the margins (in pixels).
        /// </summary>
        public static bool CheckInScreen(Vector3 position, float horizontalMargin = 0f, float verticalMargin = 0f)
        {
            Camera camera = Camera.main;
            if (camera == null) return false;
            Vector3 screen = camera.WorldToScreenPoint(position);
            return screen.z > 0 && screen.x >= -horizontalMargin && screen.x <= Screen.width + horizontalMargin
                && screen.y >= -verticalMargin && screen.y <= Screen.height + verticalMargin;
        }

        public static bool IsShowNGUI()
        {
            return UIContainer.Instance.NGUIRoot != null && UIContainer.Instance.NGUIRoot.activeSelf;
        }

        public static void HideNGUI()
        {
            if (UIContainer.Instance.NGUIRoot != null) UIContainer.Instance.NGUIRoot.SetActive(false);
        }

        /// <summary>
        /// Puts the arrow at the edge of the UI (halfHeight UI units from the centre vertically)
        /// on the way from the centre to the point, turned towards it.
        /// </summary>
        public static void SetHeroAnchorDirectionPos(Vector3 position, Transform arrow, float halfHeight)
        {
            Camera camera = Camera.main;
            if (camera == null) return;
            Vector3 screen = camera.WorldToScreenPoint(position);
            Vector2 direction = new Vector2(screen.x - Screen.width / 2f, screen.y - Screen.height / 2f);
            if (screen.z < 0) direction = -direction;
            if (direction == Vector2.zero) return;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            float scale = Mathf.Min(halfWidth / Mathf.Abs(direction.x == 0 ? 1e-4f : direction.x), halfHeight / Mathf.Abs(direction.y == 0 ? 1e-4f : direction.y));
            arrow.localPosition = new Vector3(direction.x * scale * 0.9f, direction.y * scale * 0.9f, 0);
            arrow.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
        }
    }
}
