using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Battle-wide settings: the camera's area (left x, top y, right z, bottom w) and the name
    /// colours of each side.
    /// </summary>
    public static class BattleConfig
    {
        public static Vector4 BattleBoundary = new Vector4(-8f, 116f, 8f, 0f);

        public static Color HeroColor = new Color(0.4f, 1f, 0.4f);
        public static Color HeroBorderColor = new Color(0f, 0.3f, 0f);
        public static Color EnenmyColor = new Color(1f, 0.35f, 0.35f);
        public static Color EnenmyBorderColor = new Color(0.3f, 0f, 0f);
        public static Color NeutralColor = new Color(1f, 0.9f, 0.4f);
        public static Color NeutralBorderColor = new Color(0.3f, 0.25f, 0f);
    }
}
