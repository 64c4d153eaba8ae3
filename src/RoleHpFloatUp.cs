/*
 * Spawns floating combat text for one unit under UIContainer's HUDTextPanel, each object following
 * the head transform. It makes jump text for HP changes, a status-icon text and, when
 * BattleCache's ShowAbilityName is on, an ability-name label. The Show methods route HP changes by
 * sign and by the BattleSetting switches. OnDestroy destroys the spawned objects after a
 * one-second delay.
 */
using UnityEngine;
using Destiny.Game;

public class RoleHpFloatUp : MonoBehaviour 
{
	JumpText hudText;
	
	public GameObject HUDPrefab;
	
	public Transform head;
	
	GameObject HUD;
    GameObject HUDState;

    HUDStateText hudStateText;

    HUDLabelText hudLabelText;
	
	// Use this for initialization
	void Start () 
	{
        // Without GameControl nothing is spawned, and the Show methods then return on their null
        // checks.
        if (GameControl.Instance == null)
        {
            return;
        }

        // Init runs here when the panel is missing, so the panel exists before children are added
        // to it.
        if (UIContainer.Instance.HUDTextPanel == null)
        {
            UIContainer.Instance.Init();
        }

        HUD = NGUITools.AddChild(UIContainer.Instance.HUDTextPanel, HUDPrefab);
		// Appending this object's name tells each unit's HUD object apart in the hierarchy.
		HUD.name += name;
		UIFollowTarget follow=HUD.GetComponent<UIFollowTarget>();
		
		follow.target=head;

		hudText=HUD.GetComponent<JumpText>();

        hudText.Preload(UIHelper.GetFloatNumber(1));


        HUDState = NGUITools.AddChild(UIContainer.Instance.HUDTextPanel, GameControl.Instance.HUDStateTextPrefab);
        HUDState.name += name;
        UIFollowTarget followState = HUDState.GetComponent<UIFollowTarget>();
        followState.target = head;
        hudStateText = HUDState.GetComponent<HUDStateText>();

        if (Destiny.Game.BattleCache.GetInstance().ShowAbilityName)
        {
            GameObject labelGO = NGUITools.AddChild(UIContainer.Instance.HUDTextPanel, GameControl.Instance.HUDLabelTextPrefab);
            hudLabelText = labelGO.GetComponent<HUDLabelText>();
            UIFollowTarget followLabel = hudLabelText.GetComponent<UIFollowTarget>();
            followLabel.target = head;
        }
	}

    public void ShowSkillName(string skillName)
    {
        if (Destiny.Game.BattleCache.GetInstance().ShowAbilityName && hudLabelText != null)
        {
            hudLabelText.Add(skillName);
        }
    }

    public void FadeSkillName()
    {
        if (Destiny.Game.BattleCache.GetInstance().ShowAbilityName && hudLabelText != null)
        {
            hudLabelText.Fade();
        }
    }

    public void ShowState(string spriteName)
    {
        if (!BattleSetting.JumpText_Status_Effect)
        {
            return;
        }

        if (hudStateText == null)
        {
            return;
        }
        hudStateText.Add(spriteName);
    }

    public void ShowPlayer(int hpaddjust, bool isCritical)
    {
        // A value at or below -99999999 is ignored and shows nothing.
        if (hpaddjust <= -99999999)
        {
            return;
        }
        
        if (hudText == null)
        {
            return;
        }

        // Positive values are heals; zero and negative values go to the damage branch. The last
        // argument of Add is true for player units and false for enemies, and each branch passes
        // its own GetFloatNumber index.
        if (hpaddjust > 0)
        {
            //玩家治疗
            if (BattleSetting.JumpText_Our_Heal)
            {
                hudText.Add(hpaddjust, UIHelper.GetFloatNumber(1), 0, isCritical, true);
            }

        }
        else if (BattleSetting.JumpText_Enemy_Damage)
        {
            //玩家减血
            hudText.Add(hpaddjust, UIHelper.GetFloatNumber(3), 0, isCritical, true);
        }
    }

    public void ShowEnemy(int hpaddjust, bool isCritical)
    {
        if (hpaddjust <= -99999999)
        {
            return;
        }

        if (hudText == null)
        {
            return;
        }
        if (hpaddjust > 0)
        {
            if (BattleSetting.JumpText_Enemy_Heal)
            {
                hudText.Add(hpaddjust, UIHelper.GetFloatNumber(1), 0, isCritical, false);
            }
        }
        else if (BattleSetting.JumpText_Our_Damage)
        {
            // Enemy damage here is gated by JumpText_Our_Damage, while player damage in ShowPlayer
            // is gated by JumpText_Enemy_Damage.
            hudText.Add(hpaddjust, UIHelper.GetFloatNumber(0), 0, isCritical, false);
        }
    }
	
	void OnDestroy()
	{
		// With the one-second delay, the spawned objects stay in place briefly after the unit is
		// gone.
		Destroy(HUD,1f);
        Destroy(HUDState, 1f);
        if (hudLabelText != null)
        {
            Destroy(hudLabelText.gameObject, 1f);
        }
	}
}
