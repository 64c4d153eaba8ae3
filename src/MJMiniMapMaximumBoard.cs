/*
 * Full-size map board: it shows the mijing's name and holds the shared mini map under MapRoot with
 * the map's collider turned on. A tap on the board returns to the minimized view through the
 * window. SetCenter scrolls once to the local gamer's marker.
 */
using UnityEngine;

public class MJMiniMapMaximumBoard : MonoBehaviour {

	public UILabel NameLabel;
	public Transform MapRoot;
	public UIScrollView Scroller;

	private MJMiniMap _miniMap;
	
	private MJMiniMapWindow controller;
	
	public void SetController (MJMiniMapWindow _controller)
	{
		controller = _controller;
	}
	
	private void Awake ()
	{
		// The click handler sits on the board's own object, so a tap on it minimizes.
		UIEventListener.Get(this.gameObject).onClick = this.OnCloseBtnClick;
	}
	
	public void InitializeData (int mijingID)
	{
		Destiny.Game.MiJingSource mijingSource = Destiny.Framework.SourceCache<Destiny.Game.MiJingSource>.GetSource(mijingID);
		// Falls back to a placeholder label when no source exists for the id.
		NameLabel.text = (mijingSource != null) ? mijingSource.Name : "（未知）";
	}
	
	public void BindMap (MJMiniMap MiniMap)
	{
		if (MiniMap == null) return;
		
		_miniMap = MiniMap;
		
		MiniMap.transform.parent = MapRoot;
		MiniMap.transform.localPosition = Vector3.zero;
		MiniMap.transform.localScale = Vector3.one;
		
		// The map needs a BoxCollider here; this board enables it and the minimum board disables
		// it.
		BoxCollider bc = MiniMap.GetComponent<BoxCollider>();
		bc.enabled = true;
	}

	private void OnCloseBtnClick (GameObject go)
	{
		controller.Minimize ();
	}
	
	public void SetCenter ()
	{
		GameObject CenterObj = _miniMap == null ? null : _miniMap.MeMemberObj;
		
		if (CenterObj == null)
			return;
		
		UICenterOnChild cs = CenterObj.GetComponent<UICenterOnChild>();
		Scroller.centerOnChild = cs;
		
		cs.ResetScrollerView ();
		cs.Recenter ();
		// Disabled right after one recenter, so centering happens only when SetCenter is called;
		// the minimum board leaves it enabled.
		cs.enabled = false;
	}
}
