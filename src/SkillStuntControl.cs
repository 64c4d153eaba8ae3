/*
 * Shows a skill banner for a mob and hides it when its animator reports the end. SetData fills in
 * the mob and ability names and turns the content and background on. For an attacking mob only, it
 * also loads the mob's image texture. Update then waits for AnimatorStatus.IsFinish, hides
 * everything and tells the mob the stunt has finished.
 */
using UnityEngine;

public class SkillStuntControl : MonoBehaviour
{
    public GameObject GoContent;
    public MeshRenderer RendererImg1;
    public UILabel LblGod;
    public UILabel LblAbilityName;
	public BattleUIStuntAnimatorFinish AnimatorStatus;
    public GameObject Bg;

    private int minDepth;
    private int maxDepth;

    private bool hasShow = false;
    private float curTime = 0f;

    private int status = 0; //0-非动画状态;1-动画状态
	
    private Destiny.Game.MobController mob;
    private Destiny.Game.AbilitySource ability;
    
    void Awake()
    {
        maxDepth = minDepth + 1;
        hasShow = false;
        status = 0;
		
	}

    void Start()
    {
      
    }


    public void SetData(Destiny.Game.MobController pMob, string godName, Destiny.Game.AbilitySource pAbility)
    {
        mob = pMob;
		ability = pAbility;
        
        status = 1;
        curTime = 0f;
		// Clearing the flag here keeps a finish left over from an earlier run from closing this
		// one at once.
		AnimatorStatus.IsFinish = false;
		
		LblGod.text = mob.MobSourceOriginal.Name;
		LblAbilityName.text = ability.Name;

        GoContent.SetActive(true);
        Bg.SetActive(true);
        string imgName = Destiny.Game.UIHelper.GetImgString(pMob.MobModel.CurrentMobSource.MobID, 0, 0, 0);
        Texture imgTex = TextureLoadManager.GetTexture(imgName);

        if (pMob.HeroRole == Destiny.Game.BattleHeroRole.Attack)
        {
            RendererImg1.material.SetTexture("_MainTex", imgTex);
            hasShow = true;
        }
    }

    void Update()
    {
		if(status == 1 && AnimatorStatus.IsFinish)
        {
            Hide1();
            // Status returns to 0 so that the finish is handled only once per SetData.
            status = 0;
            curTime = 0;
			AnimatorStatus.IsFinish = false;
		}
   }

    void Hide1()
    {
        hasShow = false;
        GoContent.SetActive(false);
        Bg.SetActive(false);
		
		mob.FinishSkillStunt(true);
    }
}
