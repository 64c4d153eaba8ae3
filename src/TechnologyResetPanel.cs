/*
 * Confirmation popup for resetting technology: RenewData shows the RMB cost from GlobalVar, and
 * confirming sends ResetTechnology and closes without waiting for a reply.
 */
using UnityEngine;
using Destiny.Game;

public class TechnologyResetPanel : EffectAnimator
{
	public GameValueIcon iconCost;
	public ButtonBase 	btnConfirm;

	void Start()
	{
		UIEventListener.Get(btnConfirm.gameObject).onClick = (go)=>{
			ClientHelper.SendRequest(this,GameRequestType.ResetTechnology);
			Close();
		};
	}

	public void RenewData()
	{
		int cost = GlobalVar.TechnologyResetRMB;
		iconCost.SetData(GameValueType.RMB,cost);
	}
}
