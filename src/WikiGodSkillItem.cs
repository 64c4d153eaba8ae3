/*
 * Shows a trait that names an ability, and shows that ability's description as a tip while the
 * item is pressed.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class WikiGodSkillItem : MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtAbilityName;
    private AbilitySource curAbility;

    void Start()
    {
        UIEventListener.Get(gameObject).onPress = OnInfoPress;
    }

    public void SetData(StoneTrait trait)
    {
        txtName.text = trait.TraitName;
        // The integer after the first '}' is the ability ID. If no ability has that ID, the method
        // returns early and keeps the previous ability and label.
        string numStr = trait.TraitText.Substring(trait.TraitText.IndexOf('}') + 1);
        int num = int.Parse(numStr);
        var ab = SourceCache<AbilitySource>.GetSource(num);
        if (ab==null) return;
        curAbility = ab;
        txtAbilityName.text = ab.Name;
    }

    /// <summary>
    /// Does nothing until SetData has found an ability. Release hides the tip.
    /// </summary>
    private void OnInfoPress(GameObject go, bool isPress)
    {
        if (curAbility == null) return;
        if (isPress)
        {
            var abilityName = curAbility.Name;
            var abilityDesc = UIHelper.GetAbilityDescription(curAbility.Description);
            Tip.ShowNormalTip(abilityName, abilityDesc, go, TipPosition.Crosswise);
        }
        else
        {
            Tip.Hide();
        }
    }

}
