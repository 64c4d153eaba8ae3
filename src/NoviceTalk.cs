/*
 * Shows a tutorial speech box that removes itself on NoviceTalkHide. Refresh sets the text,
 * enables a camera under the parent and replays the fade tween.
 */
using UnityEngine;

public class NoviceTalk : MonoBehaviour
{
	public UILabel ContentLabel;
	public Transform ChildTrans;
	public TweenAlpha Tween;

	void Start ()
	{
		ClientNotifier.GetInstance ().Bind<NoviceTalk> (this);
	}

	void OnDestroy ()
	{
        ClientNotifier.GetInstance().Unbind<NoviceTalk>(this);
	}

    void LateUpdate()
    {
        // This runs every frame, so the parent UIRoot keeps a 750 by 1334 layout fitted by height
        // even if something else changes it.
        FixUIRoot();
    }

    public void FixUIRoot()
    {
        if (transform.parent == null)
        {
            return;
        }
        UIRoot tUIRoot = transform.parent.GetComponent<UIRoot>();
        if (tUIRoot == null)
        {
            return;
        }
        tUIRoot.manualWidth = 750;
        tUIRoot.manualHeight = 1334;
        tUIRoot.fitHeight = true;
        tUIRoot.scalingStyle = UIRoot.Scaling.Constrained;
    }

	public void Refresh (string text)
	{
		ContentLabel.text = text;
		if (transform.parent != null) {
			Camera tCamera = transform.parent.GetComponentInChildren<Camera> ();
			if (tCamera != null) {
				tCamera.enabled = true;
			}
		}
		Tween.ResetToBeginning ();
		Tween.PlayForward ();
	}

    [Observer(GameLogType.NoviceTalkHide)]
	public void OnHide (GameEvent ge)
	{
		Destroy (gameObject);
	}
}
