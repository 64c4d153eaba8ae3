/*
 * Shows a newly gained collection entry with its icon and name. IsDisplay is kept in step with the
 * component's enabled state through the enable and disable callbacks.
 */
using UnityEngine;
using Destiny;
using Destiny.Game;

public class GainNewWikiColletionContent : EffectAnimator
{
    [HideInInspector]
    public bool IsDisplay;
    public UILabel txtName;
    public ItemIcon icon;
    public UILabel txtTip;
    private bool isComplete;
    void Start()
    {
        isComplete = true;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        IsDisplay = true;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        IsDisplay = false;
    }

    public void RenewData(CollectionSource data)
    {
        if (data == null)return ;
       
        icon.SetCollection(data);
        txtName.text = data.Name;
    }
    /// <summary>
    /// Activates the object only if it is not already active and enabled.
    /// </summary>
    public void Display()
    {
        if (!isActiveAndEnabled)
        {
            NGUITools.SetActive(gameObject, true);
        }
    }
}
