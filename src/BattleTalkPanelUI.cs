/*
 * Shows an NPC talk panel with a name, an optional description and one selectable entry per talk
 * model. SetData plays the "In" animation when an Animator exists, and a coroutine fills the table
 * 0.3 s later, or at once when there is no Animator. ClickItem passes a chosen index to
 * OnSelectFinish. ToClose plays "Out" and destroys the panel 0.2 s later. OnDisable destroys every
 * spawned row and reports -1 when no choice was made.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

public class BattleTalkPanelUI : MonoBehaviour
{
	public delegate void SelectFinishDelegate(int index);
	public SelectFinishDelegate OnSelectFinish;

	public UILabel LblName;
	public UITable TableContent;
	public Transform TableItemNull;

	private List<GameObject> listGoItem;
	/// <summary>
	/// Set only when a choice has reached OnSelectFinish; OnDisable reads it to decide whether to
	/// report -1.
	/// </summary>
	private bool hasClick;
	private Animator animator;

	void Awake()
	{
		listGoItem = new List<GameObject>();
		animator = GetComponent<Animator>();
		LblName.text = string.Empty;
	}

	public void SetData(string npcName, string content, List<Destiny.Game.BattleTalkModel> listTalk)
	{
		if (animator != null)
		{
			animator.Play("In");
			StartCoroutine(WaitTime(0.3f, npcName, content, listTalk));
		}
		else
		{
			StartCoroutine(WaitTime(0, npcName, content, listTalk));
		}
	}

	IEnumerator WaitTime(float time, string npcName, string content, List<Destiny.Game.BattleTalkModel> listTalk)
	{
		yield return new WaitForSeconds(time);
		// Reset for each fill, so a reused panel that closes without a choice still reports -1.
		hasClick = false;
		LblName.text = npcName;

		if (!string.IsNullOrEmpty(content))
		{
			GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/UI/Components/BattleTalkDesc");
			Transform tran = obj.transform;
			UILabel uiLabel = tran.GetComponent<UILabel>();
			uiLabel.text = content;
			tran.parent = TableContent.transform;
			tran.localScale = Vector3.one;
			tran.localPosition = Vector3.zero;
			listGoItem.Add(tran.gameObject);
		}

		// Reparenting TableItemNull out and back in below re-adds it after the new rows in child
		// order, before the table repositions.
		TableItemNull.parent = this.TableContent.transform.parent;
		int len = listTalk.Count;

		for (int i = 0; i < len; i++)
		{
			GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/UI/Components/BattleTalkItem");
			Transform tran = obj.transform;
			BattleTalkItemUI uiLabel = tran.GetComponent<BattleTalkItemUI>();
			uiLabel.SetData(listTalk[i], this);
			tran.parent = TableContent.transform;
			tran.localScale = Vector3.one;
			tran.localPosition = Vector3.zero;
			listGoItem.Add(tran.gameObject);
		}

		TableItemNull.parent = this.TableContent.transform;
		TableContent.Reposition();
	}

	public void ClickItem(int index)
	{
		// With no listener, the click is dropped and hasClick stays false.
		if (OnSelectFinish != null)
		{
			hasClick = true;
			OnSelectFinish(index);
		}
	}

	public void ToClose()
	{
		if (!gameObject.activeSelf)
		{
			return;
		}

		if (animator != null)
		{
			// A closing panel is no longer the one the next talk reuses: its close would destroy that talk.
			UIContainer.Instance.TransTalkPanelUI = null;
			animator.Play("Out");
			StartCoroutine(WaitToClose());
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Skips the "Out" animation; OnDisable still runs during destruction, so rows are cleared and
	/// -1 can still be reported.
	/// </summary>
	public void CloseImmediately()
	{
		Destroy(this.gameObject);
	}

	IEnumerator WaitToClose()
	{
		yield return new WaitForSeconds(0.2f);
		Destroy(this.gameObject);
	}

	void OnDisable()
	{
		// Destroy also disables the object, so this cleanup runs on every close path.
		int count = listGoItem.Count;

		for (int i = 0; i < count; i++)
		{
			Destroy(listGoItem[i]);
			listGoItem[i] = null;
		}

		listGoItem.Clear();

		if (!hasClick && OnSelectFinish != null)
		{
			OnSelectFinish(-1);
		}
	}
}
