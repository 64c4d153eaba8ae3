/*
 * Animates one hero's experience gain on the battle result screen. ShowLevelUp reads the hero's
 * level and experience, works out the gain and calls CalNextLevel to set a target fill; Update
 * moves the front bar toward it and counts the gain label up. Each time the bar fills, Upgrade
 * raises the level and calls CalNextLevel with the gain left, repeating until the gain runs out or
 * a level cap stops it.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class BattleResultHeroItem : MonoBehaviour
{
    public HeroContentItem heroContent;
    public GameObject goLevelUp;
    public UIProgressBar progressBarFore;
    public UIProgressBar progressBarBack;
    public UILabel lblFromLv;            //前面的等级
    public UILabel lblToLv;              //后面的等级
    public UITable lvTable;
    public GameObject goExp;
    public GameObject goDie;

    public UILabel LblExp;

    private string StrLevel = string.Empty;
    private float destExpRate;
    /// <summary>
    /// Experience still to spend on later levels; -1 means no further level-up.
    /// </summary>
    private int expAdd;
    private int levelNext;
    private int preLevelCeilExp;
    private int lblCurExp;
    private int lblTotalExp;
    private bool actionExp;
    private float actionTime;
    private float step;
    private float total;
    private int groupLevelAfterExp;
    private bool isFinish;


    void Awake()
    {
        StrLevel = TranslationHelper.Translate("Msg_J");
        if (goDie)
        {
            goDie.SetActive(false);
        }
    }

    public void SetDie(bool die)
    {
        goDie.SetActive(die);
    }

    public void ShowLevelUp(int groupLevel,int heroAmount,int heroExpPer=0)
    {
        groupLevelAfterExp = groupLevel;
        if(goLevelUp)
            goLevelUp.SetActive(false);
        if (lvTable != null)
            lvTable.gameObject.SetActive(false);

        levelNext = heroContent.HeroData.Level;
        lblFromLv.text = levelNext.ToString() + StrLevel;

        // The front bar starts at the hero's progress inside the current level, and
        // preLevelCeilExp keeps that level's ceiling for building the next level's data.
        LevelExpData ced = new LevelExpData(heroContent.HeroData.Level, ExpType.Hero, heroContent.HeroData.Exp, 0);
        float temp = (float)ced.LevelExp / ced.LevelExpMax;
        progressBarFore.value = temp;
        preLevelCeilExp = ced.LevelExpCeil;
        isFinish = false;

        if (heroExpPer == 0)
        {
            BattleInfo bi = BattleCache.GetInstance().BattleInfo;
            expAdd = GameValueHelper.Get(bi.ValueList, GameValueType.HeroExp);
            // With no per-hero amount given, the battle's total hero experience is split evenly
            // and rounded, e.g. 1000 over 3 heroes gives 333.
            expAdd = Mathf.RoundToInt(expAdd * 1.0f / heroAmount);
        }
        else
        {
            expAdd = heroExpPer;
        }

        lblTotalExp = expAdd;
        lblCurExp = 0;
        goExp.gameObject.SetActive(true);
        LblExp.text = "+0";

        actionTime = 0;
        step = 0;
        actionExp = true;
		
		if(progressBarFore!=null)
        	progressBarFore.value = (float)ced.LevelExp / ced.LevelExpMax;
        if (expAdd > 0)
        {
            // The second argument is the experience still needed to reach the current level's
            // ceiling.
            CalNextLevel(ced, ced.LevelExpCeil - heroContent.HeroData.Exp);
            CheckToMax(levelNext);
        }
        else
        {
            actionExp = false;
        }
    }

    void OnDisable()
    {
        if(goLevelUp)
            goLevelUp.SetActive(false);
    }

    public void HideHero()
    {
        heroContent.gameObject.SetActive(false);
        if (lvTable != null)
            lvTable.gameObject.SetActive(false);
        goExp.SetActive(false);
    }

    void CheckToMax(int level)
    {
        int levelMax = heroContent.HeroData.GetMaxLevel(groupLevelAfterExp);
        int levelMaxExp = Calculation.Instance().GetLevelExp(levelMax + 1, ExpType.Hero, 0);//level+1的最大经验就是level还差多少才能到达下一级
        // Once the hero's stored experience reaches the cap for this group level, the bar shows
        // full and stops, and the counter is marked done so Update leaves the label at +0.
        if (heroContent.HeroData.Exp >= levelMaxExp)
        {
            actionExp = false;
            lblCurExp = lblTotalExp;
            LblExp.text = "+0";
			if(progressBarFore!=null)
        		progressBarFore.value = 1;
        }
    }

    void CalNextLevel(LevelExpData data, int curExp)
    {
        // A gain covering the rest of the level fills the bar and carries the remainder, e.g. 800
        // needed with 1000 gained leaves 200; a LevelExpMax of -1 sets expAdd to -1 so Upgrade
        // does nothing.
        if (curExp <= expAdd)
        {
			if(progressBarBack!=null)
            	progressBarBack.value = 1;
            destExpRate = 1;
            if (data.LevelExpMax != -1)
            {
                expAdd -= curExp;
            }
            else
            {
                expAdd = -1;
            }
        }
        else
        {
            // A partial gain aims at the level's experience plus the gain over the level size,
            // e.g. (200 + 300) / 1000 = 0.5.
            float temp = (data.LevelExp + expAdd) * 1.0f / data.LevelExpMax;
            destExpRate = temp;
			if(progressBarBack!=null)
            	progressBarBack.value = temp;
        }

        // The label counter advances by 5% of this level's needed experience per frame, and total
        // holds the fraction.
        step = curExp * 0.05f;
        total = 0;
    }

    void Update()
    {
        actionTime += Time.deltaTime;
        if (actionTime < 0.5f)
            return;

        if (lblCurExp < lblTotalExp)
        {
            // Whole units move from total into the counter and the fraction is kept, e.g. a step
            // of 12.5 adds 12, then 13.
            total += step;
            if (total >= 1)
            {
                int temp = (int)total;
                lblCurExp += temp;
                total -= temp;
            }

            if (lblCurExp > lblTotalExp)
                lblCurExp = lblTotalExp;

            LblExp.text = "+" + MathHelper.ToDigital(lblCurExp);
        }

        if (!actionExp)
            return;

        // The front bar moves 0.05 per frame and snaps to the target on the last step, so a full
        // bar takes about 20 frames.
        if (progressBarFore.value + 0.05f < destExpRate)
        {
            progressBarFore.value += 0.05f;
        }
        else
        {
            progressBarFore.value = destExpRate;
            actionExp = false;
            if (progressBarFore.value == 1)
            {
                // Upgrade raises levelNext first, so the hero display receives the new level.
                Upgrade();
                heroContent.SetLevel(levelNext);
            }
        }
    }

    void Upgrade()
    {
        if (expAdd >= 0)
        {
            levelNext++;
            int levelMax = heroContent.HeroData.MaxLevel;
            // Passing the level cap keeps levelNext at the cap, shows both bars full and finishes
            // the counter without the level-up effects.
            bool isMath = levelNext > levelMax;
            levelNext = Mathf.Min(levelMax,levelNext);
            LevelExpData led = new LevelExpData(levelNext, ExpType.Hero, preLevelCeilExp, 0);
            if (isMath)
            {
                progressBarFore.value = 1;
				if(progressBarBack!=null)
	                progressBarBack.value = 1;
                destExpRate = 1;
                actionExp = false;
                lblCurExp = lblTotalExp;
                LblExp.text = "+" + MathHelper.ToDigital(lblCurExp);
            }
            else
            {
                preLevelCeilExp = led.LevelExpCeil;

                progressBarFore.value = 0;
                // A new level starts empty, so the whole LevelExpMax is the amount needed, and
                // actionExp restarts the bar animation in Update.
                CalNextLevel(led, led.LevelExpMax);
                actionExp = true;
            }
          
            lblToLv.text = levelNext.ToString() + StrLevel;
            if (!isMath)
            {
                if(goLevelUp)
                    goLevelUp.SetActive(true);
                if (lvTable != null)
                {
                    lvTable.gameObject.SetActive(true);
                    lvTable.Reposition();                
                }
            }

            CheckToMax(levelNext);
        }
    }
}
