/*
 * Holds two small helpers and a label that floats next to a battle target showing an ability's
 * name, brief and type icon. Init sets the texts, works out a position offset and a detection
 * range, and picks a sprite prefix from the ability's summon type. Each frame, Update moves the
 * label to dest, or to the last SetVec position, and checks whether any unit of the chosen
 * categories is within range. While one is in range the icon uses its "on" sprite, and otherwise
 * its "off" sprite.
 */
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

public class TransformData
{
    public Vector3 Position;
    public Vector3 EulerAngles;
    public Vector3 Scale;
}

public class Utils
{
    public static string getGUID()
    {
        return System.Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Scales each 0–255 channel down to 0–1; for example (255, 128, 0) becomes (1, about 0.502,
    /// 0).
    /// </summary>
    public static Vector3 ChangeToColor(Vector3 vec)
    {
        //一些特殊的颜色获取，例如#078B9B
        Vector3 vc = vec;
        vc.x = vc.x / 255.0f;
        vc.y = vc.y / 255.0f;
        vc.z = vc.z / 255.0f;
        return vc;
    }
}

public class AbilityNameShowUI : MonoBehaviour
{
    public UILabel LblName;
    public UILabel LblBrief;
    public UISprite SpriteType;
    private Transform dest;
    private float range;
    private Vector3 offset = Vector3.zero;
    private Vector3 destPos;
    private bool uipos = false;
    private List<FacadeCategoryEnum> listCategory;
    private MobController mob;
    private string spriteName;
    private bool isOn;

    public void Init(MobController pMob, int colorType, string pName, string pBrief, Transform pDest, float pRange, AbilitySource source, bool isUIPos = false)
    {
        // With isUIPos the offset is applied as a local position (SetPos), otherwise it is added
        // to a world position before conversion to UI space.
        uipos = isUIPos;
        LblName.text = pName;
        LblBrief.text = pBrief;
        dest = pDest;
        range = pRange;
        offset = Vector3.zero;
        if (uipos)
        {
            offset.y = range;
        }
        else
        {
            // Places the label half the range plus one unit ahead on z, for example range 4 gives
            // z 3; for group 2 in Multiple mode it is half the range minus one, giving 1.
            offset.z = range * 0.5f + 1;
            if (LocalCache.BattleMode == BattleModeEnum.Multiple && BattleCache.GetInstance().MyGroup == 2)
            {
                offset.z = range * 0.5f - 1;
            }
        }
        // The position uses destPos, which Update copies from dest, so this first placement
        // happens before destPos has been read from dest.
        if (dest != null)
        {
            SetPos();
        }
        // The range from here on only drives the on/off check in ShowSummonType; the offset above
        // has already been computed from the Init argument.
        if (SpriteType != null)
        {
            mob = pMob;
            //判断召唤类型
            if (source.BattleCry)
            {
                if (source.SelectCamp == SelectTargerCampEnum.Enemy)
                {
                    listCategory = mob.listTargetCategory;
                }
                else
                {
                    listCategory = mob.listFriendCategory;
                }
                range = source.SelectRange;
                if (range == 0)
                {
                    // A SelectRange of 0 is treated as 999, which in practice means no distance
                    // limit.
                    range = 999;
                }
            }
            else
            {
                if (source.SummonType == SummonEnum.None || source.SummonType == SummonEnum.Shield || source.SummonType == SummonEnum.Sword)
                {
                    //攻击
                    listCategory = mob.listTargetCategory;
                    CalRange(source);
                }
                else
                {
                    //治疗
                    listCategory = mob.listFriendCategory;
                    CalRange(source);
                }
            }
            // A summon type outside these four cases leaves spriteName unchanged, so the sprite
            // becomes that value (possibly null) followed by "off".
            switch (source.SummonType)
            {
                case SummonEnum.Arrow:
                    spriteName = "gong_";
                    break;
                case SummonEnum.Shield:
                    spriteName = "dun_";
                    break;
                case SummonEnum.Sword:
                    spriteName = "jian_";
                    break;
                case SummonEnum.Wand:
                    spriteName = "nai_";
                    break;
            }
            SpriteType.spriteName = spriteName + "off";
            isOn = false;
        }
    }

    private void CalRange(AbilitySource source)
    {
        if (source.SummonType == SummonEnum.None || source.SummonType == SummonEnum.Sword)
        {
            // AttackRange is scaled by 0.01, so an attribute of 250 gives a range of 2.5.
            range = mob.MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f;
        }
        else
        {
            range = source.SelectRange;
        }
    }

    private void Update()
    {
        if (dest != null)
        {
            destPos = dest.position;
        }
        // SetPos runs every frame even without dest, so a position given through SetVec is kept.
        SetPos();
        if (SpriteType != null)
        {
            ShowSummonType();
        }
    }

    public void SetVec(Vector3 pos)
    {
        destPos = pos;
        SetPos();
    }

    private void SetPos()
    {
        if (uipos)
        {
            transform.localPosition = offset;
        }
        else
        {
            Vector3 uiPos = destPos + offset;
            Vector3 vPos = BattleUIHelper.GetUIPosByWorld(uiPos, null);
            transform.position = vPos;
        }
    }

    private void ShowSummonType()
    {
        if (mob == null)
        {
            return;
        }
        List<BaseController> listBcs = UnitContainer.Instance.GetControllerFromCategorys(listCategory, false, false);
        bool showOn = false;
        for (int i = 0, imax = listBcs.Count; i < imax; i++)
        {
            BaseController bc = listBcs[i];
            if (bc == null)
                continue;
            // Units with the same name as the owning mob are skipped, so the caster never counts
            // itself.
            if (mob.name == bc.name)
                continue;
            if (bc is DoNothingController)
                continue;
            MobController humanMob = bc as MobController;
            if (!TargetHelper.CheckIsTarget(humanMob))
            {
                continue;
            }
            if (humanMob == null)
                continue;
            // Distance is taken from destPos, which follows dest when set and otherwise the
            // position given to SetVec.
            float distance = TargetHelper.GetDistanceInBoundaryY(destPos, humanMob.transform.position);
            // Bodies count as in range when the gap is within both radii plus range; for example
            // range 2.5 and radii 0.5 and 0.5 give a threshold of 3.5.
            if (distance < range + mob.MobModel.radius + humanMob.MobModel.radius)
            {
                showOn = true;
                if (!isOn)
                {
                    isOn = true;
                    SpriteType.spriteName = spriteName + "on";
                }
                break;
            }
        }
        // The sprite changes only on a state change, so nothing is set on frames where the result
        // matches isOn.
        if (!showOn && isOn)
        {
            isOn = false;
            SpriteType.spriteName = spriteName + "off";
        }
    }
}
