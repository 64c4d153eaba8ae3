/*
 * Plays a combat-power gain effect made of a head icon, a counting number, a particle burst and
 * floating "+N" labels. DisplayFighting sets the icon, moves the effect under one of the _Pos
 * anchors for the current window and counts from the old value to the new one. When the count
 * ends, On_Close clears the Up flag, and after a timeout OnAnimationEnd fades m_Fighting and calls
 * OnEndAction. DisplayText restarts the count for a further gain; labels that arrive right after
 * DisplayFighting are queued and released one per Refresh call from Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Destiny.Game;

public class FightingUp : MonoBehaviour 
{
    public UIAtlas PetAtlas;
    public UIAtlas HeroAtlas;

    public List<Transform> _Pos = new List<Transform>();
    public Fighting m_Fighting;
    private Animator m_Animator;
    public GameObject _Particle;
    public UISprite _HeadIcon;
    public Action OnEndAction;
    public NumberAddEffect TxtFighting;
    public UILabel AddFighting;
    private int changeFighting;


    /// <summary>
    /// Gains waiting for a floating label; Update takes one each time Refresh has set isHeart.
    /// </summary>
    private Queue<int> _Queue=new Queue<int>();
    private bool isHeart=false;


    /// <summary>
    /// Time.time of the last DisplayFighting call, read by DisplayText.
    /// </summary>
    private float interval=0;

	void Start () 
    {
        m_Animator = GetComponent<Animator>();
		// Unscaled time keeps the animation running even when the time scale is changed, for
		// example set to 0.
		m_Animator.updateMode = AnimatorUpdateMode.UnscaledTime;
		SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.PowerUP,false,string.Empty,1, -1f, string.Empty);
	}

    void OnDestroy()
    {
        TimerManager.RemoveTimeOutDo(OnAnimationEnd);
    }

    void OnEnable()
    {
        if (m_Animator == null)
        {
            m_Animator = GetComponent<Animator>();
        }
        // Each enable restarts the intro state with Up set.
        m_Animator.Play("FightingUp_In");
        m_Animator.SetBool("Up", true);
    }

    void Displayeffects()
    {
        _Particle.SetActive(false);
        _Particle.SetActive(true);
    }

    public void Refresh()
    {
        isHeart=true;
    }

    void Heartbeat(int changeFighting)
    {
        // Clones the AddFighting template and keeps its local position and rotation when parented
        // beside it, so each gain gets its own label.
        GameObject newAddFighting = UnityEngine.Object.Instantiate(AddFighting.gameObject);
        newAddFighting.GetComponent<UILabel>().text = "+" + changeFighting.ToString();
        newAddFighting.transform.localPosition = AddFighting.transform.localPosition;
        newAddFighting.transform.localRotation = AddFighting.transform.localRotation;
        newAddFighting.transform.SetParent(AddFighting.transform.parent, false);
        newAddFighting.SetActive(true);
        if (m_Animator == null)
        {
            m_Animator = GetComponent<Animator>();
        }
        newAddFighting.GetComponent<Animator>().Play("Add_Fighting");
    }
    void _Heartbeat()
    {
        Heartbeat(changeFighting);
    }
    public void DisplayText(int fighting, int changeFighting)
    {
        _Particle.SetActive(false);
        _Particle.SetActive(true);

        // Cancels a pending fade, so a gain that arrives during the close delay keeps the effect
        // alive.
        TimerManager.RemoveTimeOutDo(OnAnimationEnd);
        m_Animator.SetBool("Up", true);
        TxtFighting.InitNumber(fighting);
        TxtFighting.SetNumber(fighting + changeFighting, false,false);

        // A gain within 0.005 s of the last DisplayFighting, for example at 10.003 after 10.000,
        // is queued instead of shown at once.
        if (Time.time - interval < 0.005f)
        {
            _Queue.Enqueue(changeFighting);
        }
        else
        {
            Heartbeat(changeFighting);
        }
        

    }

    public void DisplayFighting(int heroID, int fighting, int changeFighting)
    {
        // The counter's end callback starts the close sequence.
        TxtFighting.OnEffectEnd = On_Close;

        this.changeFighting = changeFighting;
        _Particle.SetActive(false);
        Hero hero= HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        if (hero!=null)
        {
            //英雄头像
            _HeadIcon.atlas = HeroAtlas;
            HeroUIHelper.SetMobIcon(_HeadIcon, hero.Mob.Icon, string.Empty);
        }

        // In the pet window the ID builds the icon name and replaces any hero icon set above; ID 5
        // gives "ts_icon_05".
        if (LocalCache.WinType == InterfaceType.PetInfoContent)
        {
            string headIconName = string.Format("ts_icon_0{0}", heroID);
			_HeadIcon.atlas = PetAtlas;
            HeroUIHelper.SetMobIcon(_HeadIcon, headIconName, string.Empty);
            transform.parent = _Pos[1];
        }
        else if (LocalCache.WinType == InterfaceType.HeroEquipDetailContent)
        {
            transform.parent = _Pos[2];
        }
        else if (LocalCache.WinType == InterfaceType.HeroDetailContent)
        {
            transform.parent = _Pos[0];
        }
		else if(LocalCache.WinType == InterfaceType.HeroSkillsUpgrading)
		{
            transform.parent = _Pos[3];
		}


        // Other window types keep the current parent; in every case the position is then reset to
        // the parent's origin.
        transform.localPosition = UnityEngine.Vector3.zero;

        interval = Time.time;

        //跳动的数字
        TxtFighting.InitNumber(fighting);
        TxtFighting.SetNumber(fighting + changeFighting, false, false);
        
    }

    void Update()
    {
        // Only one queued label is released per Refresh call.
        if (isHeart && _Queue.Count>0)
        {
            isHeart = false;
            Heartbeat(_Queue.Dequeue());
        }
    }



    private void On_Close()
    {
        m_Animator.SetBool("Up", false);
        // Waits a timeout of 1 after Up is cleared before fading; DisplayText cancels this wait if
        // a new gain arrives first.
        TimerManager.AddTimeOutDo(1, OnAnimationEnd);
    }    

    private void OnAnimationEnd()
    {
        // Fades to alpha 0 over 0.2 s, ignoring the time scale, then calls OnEndAction if it is
        // set.
        var alpha = TweenAlpha.Begin(m_Fighting.gameObject, 0.2f, 0);
        alpha.AddOnFinished(() =>
        {
            if (OnEndAction != null) OnEndAction();
        });
        alpha.ignoreTimeScale = true;
    }   
}
