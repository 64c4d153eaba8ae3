/*
 * Shows a reward item's icon with its rarity border and plays an intro animation. It then flies
 * the icon toward the package button while shrinking it to nothing.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;
using Destiny;

public class MapChestReward : MonoBehaviour {
    public UISprite icon;
    public UISprite border;
    private Animator animator;
    private Vector3 packageBtnPos;
    private AnimationCurve tCurve;
    private float duration;
    private Camera uicamera;

    void Awake() {
        animator = GetComponent<Animator>();
        // The TweenPosition set up on the object supplies the curve and duration that the flight
        // in OnEffectEnd reuses.
        TweenPosition tween = GetComponent<TweenPosition>();
        this.tCurve = tween.animationCurve;
        this.duration = tween.duration;
        this.packageBtnPos = GameObject.FindGameObjectWithTag("PackagePos").transform.position;
        this.packageBtnPos.z = 0;
        this.uicamera = NGUITools.FindCameraForLayer(Layer.UI);
    }

    public void SetData(int itemID) {
        // A near-zero tween snaps the scale back to one, undoing the shrink from an earlier
        // flight.
        TweenScale.Begin(gameObject, 0.00001f, Vector3.one);
        ItemSource source = SourceCache<ItemSource>.GetSource(itemID);
        if (source != null) {
            ItemUIHelper.SetItemIcon(icon, source.Icon);
            border.spriteName = UIHelper.GetItemRarityBorder(source.Rarity);
            animator.enabled = true;
            animator.Play("Run");
        }
    }

    public void OnEffectEnd() {
        this.animator.enabled = false;
        TweenPosition tween = UITweener.Begin<TweenPosition>(gameObject, this.duration);
        Vector3 tfrom = transform.localPosition;
        tfrom.z = 0;
        tween.from = tfrom;
        // Converts the button's world position into the local space of this object's parent, then
        // moves it 50 left and 60 down.
        Vector3 tTo = NGUIMath.WorldToLocalPoint(packageBtnPos, uicamera, uicamera, transform.parent);
        tTo.x -= 50;
        tTo.y -= 60;
        tween.to = tTo;
        tween.animationCurve = this.tCurve;
        tween.PlayForward();
        TweenScale.Begin(gameObject, this.duration, Vector3.zero);
    }
}
