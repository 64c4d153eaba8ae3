/*
 * Popup that announces a newly gained meal with its icon, name, description and full value, and
 * plays the quest-complete sound when opened. The static IsDisplay flag is raised in SetData, even
 * when the meal is empty, and is cleared when the popup closes. DontDestroyOnLoad keeps the popup
 * alive across scene loads.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GainMealContent : EffectAnimator
{
    public static bool IsDisplay = false;
    public ItemIcon itemIcon;
    public UILabel TxtMealName;
    public UILabel TxtMealDesc;
    public UILabel TxtFullValue;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
    }

    public override void Open()
    {
        base.Open();

        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.QuestComplete, false);
    }

    public void SetData(Meal meal)
    {
        IsDisplay = true;
        if (meal == null || meal.Data == null)
        {
            return;
        }

        itemIcon.SetMeal(meal);
        itemIcon.NeedNum = false;
        TxtMealName.text = meal.Data.Name + "!!!";
        TxtMealDesc.text = meal.Data.Description;
        TxtFullValue.text = meal.Data.FullValue.ToString();
    }

    public override void CloseNotify()
    {
        base.CloseNotify();
        IsDisplay = false;
    }
}
