/*
 * Shows a tower room type's translated name, looked up under the key "TowerRoomType_" plus the
 * enum's name.
 */
using UnityEngine;
using Destiny.Game;

public class RoomName : MonoBehaviour {

    public UILabel TxtName;

    public void SetRoomType(TowerRoomType type)
    {
        TxtName.text = TranslationHelper.Translate("TowerRoomType_"+UnityHelper.EnumToString(type));
    }

}
