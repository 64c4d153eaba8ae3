/*
 * Holds only the title label and done sprite for a battle reward chest, with no behaviour of its
 * own.
 */
using UnityEngine;

//     副本战斗奖励的宝箱
public class CopyTreasureItem : MonoBehaviour
{
	// 显示信息
	public UILabel txtTitle;
	public UISprite spDone;
}
