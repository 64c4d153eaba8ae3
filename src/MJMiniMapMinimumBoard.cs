/*
 * Compact map board that slides between a left and a right position. The arrow minimizes when the
 * board is on the left and hides everything when it is on the right. A tap on the mask maximizes.
 * BindMap moves the shared mini map under MapRoot with its collider off, and SetCenter keeps the
 * view centered on the local gamer's marker.
 */
using UnityEngine;

public class MJMiniMapMinimumBoard : MonoBehaviour {
	
	public GameObject HideBtn;
	public GameObject Mask;
	public Transform MapRoot;
	public GameObject BtnArrow;
	public UIScrollView Scroller;
	
	private MJMiniMap _miniMap;
	
	public bool IsLeft;
	
	private MJMiniMapWindow controller;
	
	public void SetController (MJMiniMapWindow _controller)
	{
		controller = _controller;
	}
	
	private void Awake ()
	{
		UIEventListener.Get(this.HideBtn).onClick = this.OnArrowClick;
		UIEventListener.Get(Mask).onClick = OnMaxizeClick;
		
		// The slide is applied at Awake for the serialized IsLeft value, so the position and the
		// arrow start out consistent.
		applySlide ();
	}
	
	public void InitializeData (int mijingID)
	{}
	
	public void BindMap (MJMiniMap MiniMap)
	{
		if (MiniMap == null) return;
		
		_miniMap = MiniMap;
		
		MiniMap.transform.parent = MapRoot;
		MiniMap.transform.localPosition = Vector3.zero;
		MiniMap.transform.localScale = Vector3.one;
		
		BoxCollider bc = MiniMap.GetComponent<BoxCollider>();
		bc.enabled = false;
	}
	
	private void OnMaxizeClick (GameObject go)
	{
		controller.Maximize ();
	}
	
	private void OnArrowClick (GameObject go)
	{
		if (IsLeft)
		{
			controller.Minimize ();
		}
		else
		{
			controller.HideAll ();
		}
	}
	
	public void SlideRight ()
	{
		IsLeft = false;
		applySlide ();
	}
	
	public void SlideLeft ()
	{
		IsLeft = true;
		applySlide ();
	}
	
	private void applySlide ()
	{
		if (IsLeft)
		{
			// Left slides to x -96 with the arrow at 90 degrees; right slides to x 135 with the
			// arrow at -90 degrees; both take 0.3 seconds with CircEaseOut.
			TweenPosition.Begin (gameObject, .3f, new Vector3 (-96f, 0f)).method = UITweener.Method.CircEaseOut;
			BtnArrow.transform.localEulerAngles = new Vector3 (0f, 0f, 90f);
		}
		else
		{
			TweenPosition.Begin (gameObject, .3f, new Vector3 (135f, 0f)).method = UITweener.Method.CircEaseOut;
			BtnArrow.transform.localEulerAngles = new Vector3 (0f, 0f, -90f);
		}
		
		if (_miniMap != null)
		{
			_miniMap.enabled = false;
			_miniMap.enabled = true;
		}
	}
	
	public void SetCenter ()
	{
		GameObject CenterObj = _miniMap == null ? null : _miniMap.MeMemberObj;
		
		if (CenterObj == null)
			return;
		
		UICenterOnChild cs = CenterObj.GetComponent<UICenterOnChild>();
		// UICenterOnChild is enabled before the reset and stays enabled, unlike on the maximum
		// board.
		cs.enabled = true;
		cs.ResetScrollerView ();
		Scroller.centerOnChild = cs;
		cs.Recenter ();
	}
}
