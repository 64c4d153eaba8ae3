/*
 * Attaches head-up UI to a unit: in non-battle Normal mode it shows floating name and prefix
 * labels, otherwise an HP slider plus an optional rage or status-duration slider under the shared
 * HP panel. Start finds the parent controllers and calls Init, which creates, hides and tints
 * these widgets. Update then reads the unit's attributes each frame, animates a trailing HP bar
 * and a shield sprite, and places each widget at the unit's screen position with a depth from
 * camera distance. The widgets are parented outside this object, so OnDisable hides them and
 * Dispose destroys them; Reset runs Dispose then Init.
 */
using System;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class RolePropertyItemUI : MonoBehaviour {
    /// <summary>
    /// Sliders created by Init under the HP panel; null when the unit gets none.
    /// </summary>
    public RoleItemUI roleItem;
    public RoleItemUI roleStatusItem;
    public RoleItemUI roleRageItem;

    public int Size;

    private UILabel lblName;
    private UILabel lblPreName;

    /// <summary>
    /// Parent for the name labels, taken from the UI container in non-battle mode.
    /// </summary>
    private GameObject mobName;
    private GameObject itemRoot;
    private Camera uiCamera;
    private MobController control;
    private BaseController baseControl;

    private Vector3 scale = new Vector3(1, 1, 1);
    private Vector3 singOffset = new Vector3(0, -0.01f, 0);
    /// <summary>
    /// Added to the HP bar's UI position to place the status and rage bars slightly below it.
    /// </summary>
    private Vector3 statusOffset = new Vector3(0, -0.01f, 0);
    private Vector3 rageOffset = new Vector3(0, -0.01f, 0);

    private UISprite hpBottom;
    private UISprite fore;
    private UISprite shield;

    /// <summary>
    /// HP fraction the trailing bottom bar has caught up to; Update compares it with the current
    /// fraction.
    /// </summary>
    private float lastHp;
    private float lastRage;

    /// <summary>
    /// Drain delay counter: set to -5 and raised by 0.5 per frame, so shrinking starts after 12
    /// frames.
    /// </summary>
    private float deltaWidth;
    private Vector3 directionVector;
    private float angleValue;
    
    private Vector3 uiPosition;

    private float curhp, maxhp, hp, rage, deadTime;
    private float destWidth = 0;
    /// <summary>
    /// Full bar width in pixels; 82 until Init replaces it with the foreground sprite's width.
    /// </summary>
    private float itemWidth = 82;
    private float curRage, maxRage, curDuration, destDuration;
    private Vector3 vecHead;

    private Vector3 s;

    //是否展示怒气条组件
    private bool isShowRage = true;

    void Start() {
        uiCamera = UIContainer.Instance.uiCamera;//直接保存UICamera对象
        baseControl = GetComponentInParent<BaseController>();
        if (baseControl == null)
        {
            return;
        }
        // Pets stop here with control null and Init never run, so Update returns early every
        // frame.
        if (baseControl.Category == FacadeCategoryEnum.Pet)
        {
            return;
        }

        control = GetComponentInParent<MobController>();

        Init();
    }

    private void Init()
    {
        if (control == null)
        {
            return;
        }
        // Non-battle Normal mode builds only name labels, never sliders; heroes and pets get none.
        if (BattleCache.GetInstance().isNoBattleMode && BattleCache.GetInstance().BattleMode == (int)BattleMode.Normal)
        {
            if (control.Category == FacadeCategoryEnum.Hero || control.Category == FacadeCategoryEnum.Pet)
            {
                return;
            }

            mobName = UIContainer.Instance.MobName;
            if (mobName == null)
            {
                return;
            }

            if (control.MobSourceOriginal == null)
            {
                return;
            }

            // Both labels come from one prefab and start hidden; Update shows and positions them.
            var obj = AssetFactory.CreateUIFromCache("Region1/Battle/UI/MobHeadName");
            if (obj == null)
            {
                return;
            }
            lblName = obj.GetComponent<UILabel>();
            if (lblName == null)
            {
                return;
            }
            lblName.transform.localScale = Vector3.one;
            lblName.transform.parent = mobName.transform;
            lblName.text = control.MobSourceOriginal.Name;
            lblName.color = new Color(0.98f, 0.87f, 0.68f);
            lblName.effectColor = new Color(0.22f, 0.06f, 0.06f);
            lblName.gameObject.SetActive(false);

            obj = AssetFactory.CreateUIFromCache("Region1/Battle/UI/MobHeadName");
            if (obj == null)
            {
                return;
            }
            lblPreName = obj.GetComponent<UILabel>();
            if (lblPreName == null)
            {
                return;
            }
            // The prefix is drawn at 0.8 scale and wrapped in angle brackets, e.g. Guard becomes
            // <Guard>; an empty prefix gives empty text.
            lblPreName.transform.localScale = Vector3.one * 0.8f;
            lblPreName.transform.parent = mobName.transform;
            if (!string.IsNullOrEmpty(control.MobSourceOriginal.PreName))
            {
                lblPreName.text = "<" + control.MobSourceOriginal.PreName + ">";
            }
            else
            {
                lblPreName.text = string.Empty;
            }
            lblPreName.color = new Color(0.96f, 0.61f, 0.27f);
            lblPreName.effectColor = new Color(0.22f, 0.06f, 0.06f);
            lblPreName.gameObject.SetActive(false);

            // Other players show their player name, smaller and in another tint, with no prefix.
            if (control is OtherPlayerController)
            {
                lblName.text = (control as OtherPlayerController).GetGamerName();
                lblName.color = new Color(0.5215687f, 0.9882353f, 0.8196079f);
                lblName.effectColor = new Color(0.02352941f, 0.1411765f, 0.145098f);
                lblName.transform.localScale = Vector3.one * 0.8f;
                lblPreName.text = string.Empty;
            }

            //红名的 NPC 名字为红色
            bool isNpcRedName = false;
            if (control is NPCDialogueController)
            {
                int npcId = (control as NPCDialogueController).NpcID;
                NPCSource npcSource = SourceCache<NPCSource>.GetSource(npcId);
                if (npcSource != null)
                {
                    isNpcRedName = npcSource.IsRedNameShow;
                }
            }
            // 敌人和pk模式下的红名npc 名字都是红色的
            if (control.Category == FacadeCategoryEnum.Enemy || isNpcRedName)
            {
                // This runs after the other-player branch, so an enemy player keeps the gamer name
                // but gets the red tint and full scale.
                lblName.color = new Color(0.9568627f, 0.2588235f, 0.1882353f);
                lblName.effectColor = new Color(0.2470588f, 0.03137255f, 0.03137255f);
                lblName.transform.localScale = Vector3.one;
            }

            return;
        }

        if (control.Category == FacadeCategoryEnum.Hero && control is StopRoadController)
        {
            //自己的车, 不创建血条和怒气条
            return;
        }

        itemRoot = UIContainer.Instance.hpSliderPanel;
       
        string prefabName;

        prefabName = "Region1/Battle/UI/HpSlider";
      

      
        // Boss units get no sliders from this method.
        if (control.MobModel.EliteType == EliteType.Boss) return;
        UnityEngine.Object cache = AssetFactory.CreateUIFromCache(prefabName);
        // The HP bar starts hidden; Update activates it when the unit should show it.
        if (cache != null && itemRoot != null) {
            GameObject obj = (GameObject)cache;
            obj.transform.localScale = scale;
            obj.transform.parent = itemRoot.transform;
            roleItem = obj.GetComponent<RoleItemUI>();
            roleItem.gameObject.SetActive(false);
            roleItem.SetCaptainIcon(control);
        }
        
        if (control.MobModel.EliteType == EliteType.Boss) {
            UILabel bossname = roleItem.transform.FindChild("Boss_Name").GetComponent<UILabel>();
            bossname.text = control.MobSourceOriginal.Name;
        }

        // These lookups require roleItem to have been created above; Update resizes hpBottom and
        // shield directly.
        fore = roleItem.transform.Find("Foreground").GetComponent<UISprite>();
        itemWidth = fore.width;
        hpBottom = roleItem.transform.Find("ForegroundBottom").GetComponent<UISprite>();
        shield = roleItem.transform.Find("Shield").GetComponent<UISprite>();
        FacadeCategoryEnum gorupType = baseControl.Category;

        //pvp正义联盟和虚空军团转换处理
        if (BattleCache.GetInstance().IsPVP || BattleCache.GetInstance().IsPVPData)
        {
            // In PVP, when the local group is not 1, sides are swapped so own units read as Hero:
            // Hero and Enemy trade places, Neutral and Neutral2 trade places, and Neutral3 becomes
            // Enemy; in group 1, Neutral3 becomes Hero.
            if (BattleCache.GetInstance().MyGroup != 1)
            {
                if (gorupType == FacadeCategoryEnum.Hero)
                {
                    gorupType = FacadeCategoryEnum.Enemy;
                }
                else if (gorupType == FacadeCategoryEnum.Neutral)
                {
                    gorupType = FacadeCategoryEnum.Neutral2;
                }
                else if (gorupType == FacadeCategoryEnum.Enemy)
                {
                    gorupType = FacadeCategoryEnum.Hero;
                }
                else if (gorupType == FacadeCategoryEnum.Neutral2)
                {
                    gorupType = FacadeCategoryEnum.Neutral;
                }
                else if (gorupType == FacadeCategoryEnum.Neutral3)
                {
                    gorupType = FacadeCategoryEnum.Enemy;
                }
            }
            else if (gorupType == FacadeCategoryEnum.Neutral3)
            {
                gorupType = FacadeCategoryEnum.Hero;
            }
        }
        // Hero and Enemy each get their own sprite set; Neutral, Neutral3 and every other category
        // share one set.
        switch (gorupType) {
            case FacadeCategoryEnum.Hero:
                fore.spriteName = "ba_lv3";
                hpBottom.spriteName = "ba_lv2";
                shield.spriteName = "ba_lv_Shield";
                break;
            case FacadeCategoryEnum.Neutral:
                fore.spriteName = "ba_lan3";
                hpBottom.spriteName = "ba_lan2";
                shield.spriteName = "ba_lan_Shield";
                break;
            case FacadeCategoryEnum.Enemy:
                fore.spriteName = "ba_hong3";
                hpBottom.spriteName = "ba_hong2";
                shield.spriteName = "ba_hong_Shield";
                break;
            case FacadeCategoryEnum.Neutral3:
                fore.spriteName = "ba_lan3";
                hpBottom.spriteName = "ba_lan2";
                shield.spriteName = "ba_lan_Shield";
                break;
            default:
                fore.spriteName = "ba_lan3";
                hpBottom.spriteName = "ba_lan2";
                shield.spriteName = "ba_lan_Shield";
                break;
        }

        // A rage bar is built only for Hero, Enemy or Neutral units with no status duration and a
        // positive rage gain per turn; Enemy and Neutral units whose source has no skill get none.
        if (gorupType == FacadeCategoryEnum.Hero || gorupType == FacadeCategoryEnum.Enemy || gorupType == FacadeCategoryEnum.Neutral)
        {
            if (itemRoot != null && control.DestDuration <= 0 && control.MobModel.RageAddPerTurn > 0)
            {
                MobController mob = baseControl as MobController;
                if (!mob.MobSourceOriginal.HasSkill)
                {
                    if (gorupType == FacadeCategoryEnum.Enemy || gorupType == FacadeCategoryEnum.Neutral)
                        return;
                }
                if (gorupType == FacadeCategoryEnum.Enemy && control.MobModel.EliteType == EliteType.Boss)
                {
                    Transform power = roleItem.transform.FindChild("Power");
                    roleRageItem = power.GetComponent<RoleItemUI>();
                }
                else
                {
                    if (isShowRage == true)
                    {
                        // The rage bar reuses the RageSlider prefab with all three sprites set to
                        // one name.
                        GameObject rageSlider = AssetFactory.CreateUIFromCache("Region1/Battle/UI/RageSlider");
                        rageSlider.transform.localScale = Vector3.one;
                        rageSlider.transform.parent = itemRoot.transform;
                        UISprite fore = rageSlider.transform.Find("Foreground").GetComponent<UISprite>();
                        UISprite hpBottom = rageSlider.transform.Find("ForegroundBottom").GetComponent<UISprite>();
                        UISprite shield = rageSlider.transform.Find("Shield").GetComponent<UISprite>();
                        fore.spriteName = "bu_dihuang2";
                        hpBottom.spriteName = "bu_dihuang2";
                        shield.spriteName = "bu_dihuang2";
                        roleRageItem = rageSlider.GetComponent<RoleItemUI>();
                    }
                }
                // lastRage is reset to -1, and the bar starts empty and hidden until Update fills
                // and shows it.
                if (roleRageItem != null)
                {
                    roleRageItem.gameObject.SetActive(false);
                    lastRage = -1;
                    roleRageItem.ChangeValue(0);
                }
            }
        }

        // Units with a positive DestDuration get a status bar instead, from the same prefab at
        // half height, starting full and hidden.
        if (control.DestDuration > 0)
        {
            GameObject statusSlider = AssetFactory.CreateUIFromCache("Region1/Battle/UI/RageSlider");
            Vector3 statusScale = scale;
            statusScale.y = 0.5f;
            statusSlider.transform.localScale = statusScale;
            statusSlider.transform.parent = itemRoot.transform;
            roleStatusItem = statusSlider.GetComponent<RoleItemUI>();
            roleStatusItem.gameObject.SetActive(false);
            UISprite fore1 = statusSlider.transform.Find("Foreground").GetComponent<UISprite>();
            UISprite hpBottom1 = statusSlider.transform.Find("ForegroundBottom").GetComponent<UISprite>();
            UISprite shield1 = statusSlider.transform.Find("Shield").GetComponent<UISprite>();
            fore1.spriteName = "ba_bai3";
            hpBottom1.spriteName = "ba_bai3";
            shield1.spriteName = "ba_bai3";
            lastRage = -1;
            roleStatusItem.ChangeValue(1);
        }

    }

    /// <summary>
    /// The widgets live under shared UI panels rather than this object, so they must be hidden
    /// explicitly.
    /// </summary>
    void OnDisable() {
        if (roleItem != null)
        {
            roleItem.gameObject.SetActive(false);
        }
        if (roleRageItem != null)
        {
            roleRageItem.gameObject.SetActive(false);
        }
        if (lblName != null)
        {
            lblName.gameObject.SetActive(false);
        }
        if (lblPreName != null)
        {
            lblPreName.gameObject.SetActive(false);
        }
        if (roleStatusItem != null && roleStatusItem.gameObject.activeSelf)
        {
            roleStatusItem.gameObject.SetActive(false);
        }
    }

    void Update() {
        if (GameControl.Instance == null || GameControl.Instance.CoreExecutor == null)
        {
            return;
        }

        // The angle between camera forward and the direction to the unit is compared with
        // fieldOfView to skip units out of view.
        directionVector =  this.transform.position - Camera.main.transform.position;
        angleValue = Vector3.Angle(directionVector, Camera.main.transform.forward);

        // dist and uiPosition start at zero each frame; the bar branch recomputes them only while
        // they are still zero.
        float dist = 0;
        uiPosition = Vector3.zero;
        if (BattleCache.GetInstance().isNoBattleMode && BattleCache.GetInstance().BattleMode == (int)BattleMode.Normal)
        {
            if (mobName != null && lblName != null)
            {
                // Labels show only when the unit is in view, active, not destroyed and NGUI
                // display is allowed; otherwise both are hidden.
                if (angleValue <= Camera.main.fieldOfView && control != null && control.gameObject.activeSelf && control.State != MobActionState.Destroy && BattleHelper.IsShowNGUI())
                {
                    // Units with hidden names show a placeholder and no prefix.
                    if (!control.IsShowName)
                    {
                        lblName.text = "？？？？";
                        lblPreName.text = string.Empty;
                    }
                    else
                    {
                        lblName.text = control.MobSourceOriginal.Name;
                        if (!string.IsNullOrEmpty(control.MobSourceOriginal.PreName))
                        {
                            lblPreName.text = "<" + control.MobSourceOriginal.PreName + ">";
                        }
                        else
                        {
                            lblPreName.text = string.Empty;
                        }
                    }

                    if (control is OtherPlayerController)
                    {
                        lblName.text = (control as OtherPlayerController).GetGamerName();
                        lblPreName.text = string.Empty;
                        lblName.transform.localScale = Vector3.one * 0.8f;
                    }
                    else
                    {
                        lblName.transform.localScale = Vector3.one;
                    }

                    if (!lblName.gameObject.activeSelf)
                    {
                        lblName.gameObject.SetActive(true);
                    }
                    if (!lblPreName.gameObject.activeSelf)
                    {
                        lblPreName.gameObject.SetActive(true);
                    }
                    lblPreName.transform.localScale = Vector3.one * 0.8f;
                    // The name sits 0.05 above the unit's UI position and the prefix 0.04 below
                    // the name, e.g. UI y 0.30 gives 0.35 and 0.31.
                    uiPosition = BattleUIHelper.GetUIPosByWorld(transform.position, null);
                    uiPosition.y = uiPosition.y + 0.05f;
                    lblName.transform.position = uiPosition;
                    uiPosition.y = uiPosition.y - 0.04f;
                    lblPreName.transform.position = uiPosition; ;
                    // Distance 12.7 gives depth -12, so nearer labels get larger depths and sort
                    // above farther ones.
                    dist = Vector3.Distance(this.transform.position, Camera.main.transform.position);
                    lblName.depth = -(int)dist;
                    lblPreName.depth = -(int)dist;
                }
                else
                {
                    if (lblName.gameObject.activeSelf)
                    {
                        lblName.gameObject.SetActive(false);
                    }
                    if (lblPreName.gameObject.activeSelf)
                    {
                        lblPreName.gameObject.SetActive(false);
                    }
                }
            }

            // Non-battle mode never reaches the slider logic.
            return;
        }

        if (roleItem == null) return;

        // Follow-type units never update or show their bars.
        if (control is FollowController) return;


        // Hide branch: taken when a unit without a rage bar either has no status bar and was last
        // hit 3 or more CoreExecutor time units ago (or never), or is inactive; also during story,
        // or when the unit says its bar is not needed. The HP value is still pushed so the slider
        // is current when shown again.
        if (control != null &&
            roleRageItem == null &&
            ((roleStatusItem == null &&
              (GameControl.Instance.CoreExecutor.GetTime() - control.lastBeatenTime >= 3 || control.lastBeatenTime <= 0)) ||
             !control.gameObject.activeSelf) ||
            GameControl.Instance.state == GameState.Story ||
            (control != null && !control.NeedShowHpSlider())) {
            curhp = control.MobModel.GetAttribute(AttributeType.HitPoint);
            maxhp = control.MobModel.GetAttribute(AttributeType.MaxHitPoint);

            hp = curhp / maxhp;
            roleItem.ChangeValue(hp);
            if (roleRageItem != null && roleRageItem.gameObject.activeSelf) {
                roleRageItem.gameObject.SetActive(false);
            }
            if (roleStatusItem != null && roleStatusItem.gameObject.activeSelf) {
                roleStatusItem.gameObject.SetActive(false);
            }
            if (lblName != null && lblName.gameObject.activeSelf) {
                lblName.gameObject.SetActive(false);
                lblPreName.gameObject.SetActive(false);
            }
            if (roleItem.gameObject.activeSelf) {
                roleItem.gameObject.SetActive(false);
            }
        }
        else if (control != null && control.State != MobActionState.Destroy && control.ShowRolePropertyItem && angleValue <= Camera.main.fieldOfView) {
            // Show branch: only for a live unit flagged to show its item and within the camera
            // angle.
            if (control != null)
            {
                    curhp = control.MobModel.GetAttribute(AttributeType.HitPoint);
                    maxhp = control.MobModel.GetAttribute(AttributeType.MaxHitPoint);
                    
                    // A dead unit hides its HP and rage bars and returns before any repositioning.
                    if (curhp <= 0)
                    {
                        if (roleItem.gameObject.activeSelf)
                        {
                            roleItem.gameObject.SetActive(false);
                        }
                        if (roleRageItem != null && roleRageItem.gameObject.activeSelf)
                        {
                            roleRageItem.gameObject.SetActive(false);
                        }
                        return;
                    }
                    // HP is clamped so the fraction never exceeds 1, e.g. 1200 of 1000 gives 1.0;
                    // destWidth is that fraction of the full width, e.g. 0.5 of 82 gives 41.
                    if (curhp > maxhp) curhp = maxhp;
                    hp = curhp / maxhp;

                    destWidth = itemWidth * hp;

                    // The shield sprite jumps to the current HP width at once; hpBottom trails it.
                    shield.width = (int)destWidth;
                    // On a heal the trailing bar snaps to the new width; on damage it waits out
                    // the delay, then shrinks 2 pixels per frame until it reaches destWidth, when
                    // lastHp takes the new value.
                    if (lastHp != hp) {
                        if (hp > lastHp) {
                            hpBottom.width = (int)destWidth;
                            deltaWidth = -5f;
                            lastHp = hp;
                        }
                        else {
                            if (deltaWidth < 1) {
                                deltaWidth += 0.5f;

                            }
                            else {
                                hpBottom.width -= 2;
                            }
                            if (hpBottom.width <= destWidth) {
                                lastHp = hp;
                                deltaWidth = -5f;
                            }
                        }
                    }

                    // 加上buff护盾
                    int absorb = control.MobModel.GetAttributeValue(AttributeType.AbsorbDamage);
                    // The shield extends past current HP by the absorb amount, capped at full
                    // width; when HP plus absorb exceeds max, hp is lowered to make room, e.g. max
                    // 1000, HP 900, absorb 300 gives a full shield and hp 0.7. The trailing bar
                    // then snaps to hp and the delay resets to -2.
                    if (absorb > 0)
                    {
                        if (curhp + absorb > maxhp)
                        {
                            shield.width = (int)itemWidth;
                            hp = (maxhp - absorb) / maxhp;
                        }
                        else
                        {
                            shield.width = (int)((curhp + absorb) / maxhp * itemWidth);
                        }
                        hpBottom.width = (int)(itemWidth * hp);
                        deltaWidth = -2f;
                        lastHp = hp;
                    }

                    // The rage fraction is clamped to at most 1, like HP.
                    if (roleRageItem != null) {
                        curRage = control.MobModel.GetAttribute(AttributeType.Rage);
                        maxRage = control.MobModel.GetAttribute(AttributeType.MaxRage);
                        if (curRage > maxRage) curRage = maxRage;
                        rage = curRage / maxRage;
                    }

                    if (roleStatusItem != null) {
                        curDuration = control.CurDuration;
                        destDuration = control.DestDuration;
                        // When the status duration has run out, the status bar is destroyed and
                        // the frame ends before the HP bar is updated.
                        if (destDuration <= 0)
                        {
                            Destroy(roleStatusItem.gameObject);
                            roleStatusItem = null;
                            return;
                        }

                        // Remaining duration is floored at 0, so the bar runs from 1 down to 0,
                        // e.g. 3 of 10 gives 0.3.
                        if (curDuration <= 0) curDuration = 0;
                        deadTime = curDuration / destDuration;
                    }
            }

            roleItem.ChangeValue(hp);
            roleItem.ShowBuff(control);
            if (!roleItem.gameObject.activeSelf) {
                roleItem.gameObject.SetActive(true);
            }
            // In battle mode both are still zero here, so they come from camera distance and from
            // the head height at the unit's ground x and z.
            if (dist == 0) {
                dist = Vector3.Distance(this.transform.position, Camera.main.transform.position);
            }
            if (uiPosition.Equals(Vector3.zero)) {
                vecHead = control.roleHpFloatUp.head.position;
                vecHead.x = control.transform.position.x;
                vecHead.z = control.transform.position.z;
                uiPosition = BattleUIHelper.GetUIPosByWorld(vecHead, null);

            }
            roleItem.transform.localScale = scale;
            roleItem.transform.position = uiPosition;
            // Passing -dist gives nearer units larger depths; ChangeDepth multiplies by 1000, e.g.
            // distance 5.5 gives -5500.
            roleItem.ChangeDepth(-dist);
            if (roleRageItem != null) {
                roleRageItem.ChangeValue(rage);
                if (!roleRageItem.gameObject.activeSelf) {
                    roleRageItem.gameObject.SetActive(true);
                }
                s = scale;
                roleRageItem.transform.localScale = Vector3.one;
                // A boss rage bar that is the Power child of the HP bar keeps its own place; other
                // rage bars move to rageOffset below the HP bar.
                if (control.MobModel.EliteType != EliteType.Boss)
                {
                    roleRageItem.transform.position = uiPosition + rageOffset;
                }
                roleRageItem.ChangeDepth(-dist);
            }
            if (roleStatusItem != null) {
                roleStatusItem.ChangeValue(deadTime);
                if (!roleStatusItem.gameObject.activeSelf) {
                    roleStatusItem.gameObject.SetActive(true);
                }
                s = scale;
                // Stretched to 1.1 height each frame, replacing the 0.5 set in Init.
                s.y = 1.1f;
                roleStatusItem.transform.localScale = s;
                roleStatusItem.transform.position = uiPosition + statusOffset;
                roleStatusItem.ChangeDepth(-dist);
            }

        }
        else {
            // Out of view, destroyed or not flagged: every widget is hidden.
            if (roleRageItem != null && roleRageItem.gameObject.activeSelf) {
                roleRageItem.gameObject.SetActive(false);
            }
            if (roleStatusItem != null && roleStatusItem.gameObject.activeSelf) {
                roleStatusItem.gameObject.SetActive(false);
            }
            if (lblName != null && lblName.gameObject.activeSelf) {
                lblName.gameObject.SetActive(false);
                lblPreName.gameObject.SetActive(false);
            }
            if (roleItem.gameObject.activeSelf) {
                roleItem.gameObject.SetActive(false);
            }
        }


    }

    /// <summary>
    /// Empties only the HP slider value.
    /// </summary>
    public void SetZero() {
        if (roleItem != null) {
            roleItem.ChangeValue(0);
        }
    }

    /// <summary>
    /// Destroys each widget Init created and clears the references, so Init can build fresh ones
    /// and OnDisable and Update find nothing to touch.
    /// </summary>
    private void Dispose()
    {
        if (roleItem != null)
        {
            Destroy(roleItem.gameObject);
            roleItem = null;
        }
        if (roleRageItem != null)
        {
            Destroy(roleRageItem.gameObject);
            roleRageItem = null;
        }
        if (roleStatusItem != null)
        {
            Destroy(roleStatusItem.gameObject);
            roleStatusItem = null;
        }
        if (lblName != null)
        {
            Destroy(lblName.gameObject);
            lblName = null;
        }
        if (lblPreName != null)
        {
            Destroy(lblPreName.gameObject);
            lblPreName = null;
        }
    }

    /// <summary>
    /// Rebuilds the widgets for the control found in Start; control, baseControl, lastHp and the
    /// other per-frame fields are not looked up or reset again.
    /// </summary>
    public void Reset()
    {
        Dispose();
        Init();
    }

    /// <summary>
    /// The widgets are parented elsewhere, so they must be destroyed along with this component.
    /// </summary>
    void OnDestroy()
    {
        Dispose();
    }
}
