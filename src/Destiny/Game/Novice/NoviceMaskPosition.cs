/*
 * Creates an invisible target under the UI root, named with a GUID, at (param1, param2) with a
 * square BoxCollider of side param3. It then masks the UI around that target by its name. Unless
 * param4 is "1", the mask's collider scale is set to 1.
 */
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceMaskPosition
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            GameObject go; BoxCollider c;

            go = new GameObject(System.Guid.NewGuid().ToString());
            c = go.AddComponent<BoxCollider>();
            UIHelper.AddToUIRoot(go.transform);

            go.transform.localPosition = new Vector3(int.Parse(param1), int.Parse(param2));
            // The two-argument Vector3 constructor sets z to 0, so only the x and y of the
            // collider get size param3.
            c.size = new Vector3(int.Parse(param3), int.Parse(param3));
            //直接开启对象遮挡
            NoviceAction na = new NoviceAction();
            na.Type = NoviceActionType.MaskUI;
            // Here Param1 carries the GameObject name, whereas the hero-masking steps pass a
            // NoviceClickTag string.
            na.Param1 = go.name;
            na.Param2 = "0";
            na.Param3 = "1";
            NoviceHelper.Action_MaskUI(na);
            if (param4 != "1")
            {
                NoviceManager.MaskForUI.SetColliderScale(1f);
            }
        }
    }
}
