/*
 * Shows a short, self-trimming stack of incoming chat bubbles for one channel. RenewMessage
 * receives ChatMessage events from ClientNotifier, which is bound in Start and unbound in
 * OnDestroy. It keeps messages whose channel tag starts with "m" and builds a bubble from the
 * prefab that matches the message mode. Each bubble is appended under dailogList, and Update
 * slides every child toward its slot and fades out the oldest once more than four are stacked.
 */
using UnityEngine;
using Destiny;
using Destiny.Game;
using Destiny.Framework;

public class ChatDailogShower : MonoBehaviour
{
	public GameObject textDailog;
	public GameObject emojiDailog;
	public GameObject voiceDailog;
	public GameObject dailogList;
	[HideInInspector]
	string channelTag = "m";
	int count = 5;

	void Start()
	{
		ClientNotifier.GetInstance().Bind(this);
	}

	void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
	}

	void Update()
	{
		if (dailogList.transform.childCount > 4)
		{
			var firstTrans = dailogList.transform.GetChild(0).GetComponent<UIWidget>();
			float alpha = firstTrans.color.a;
			// Alpha drops by a fifth of itself each frame (1, then 0.8, then 0.64 and so on) and
			// falls below 0.05 after 14 frames.
			alpha = Mathf.Lerp(alpha, 0f, 0.2f);
			if (alpha < 0.05f)
			{
				// Detaching before Destroy takes the child out of dailogList at once, because
				// Destroy only takes effect at the end of the frame. The remaining slot indexes
				// therefore shift up in this same frame.
				firstTrans.transform.parent = null;
				GameObject.Destroy(firstTrans.gameObject);
			}
			else
			{
				firstTrans.color = new Color(1f, 1f, 1f, alpha);
			}
		}

		for (int i = 0; i < dailogList.transform.childCount; i++)
		{
			Transform dailog = dailogList.transform.GetChild(i);
			// Slots are 55 units apart, and child i eases 10% per frame toward y = -55i, so the
			// third child heads for -110.
			dailog.transform.localPosition = Vector3.Lerp(dailog.transform.localPosition, new Vector3(0, -i * (60 - 5), 0f), 0.1f);
		}
	}

	[Observer(GameLogType.ChatMessage)]
	public void RenewMessage(GameEvent evt)
	{
		string channelTag = evt.GetObj<string>(0);
		ChatMessage rMsg = evt.GetObj<ChatMessage>(1);

		//频道过滤
		if (channelTag.Substring(0, 1) != this.channelTag)
		{
			return;
		}

		ReceiveNewMessage(rMsg);
	}

	void ReceiveNewMessage(ChatMessage chatMsg)
	{
		var dailog = GetDailog(chatMsg);
		AddDailogToList(dailog);
	}

	void AddDailogToList(GameObject dailog)
	{
		dailog.transform.parent = dailogList.transform;
		// A new bubble starts directly in the last slot, so it does not slide in from elsewhere.
		dailog.transform.localPosition = new Vector3(0, -(dailogList.transform.childCount - 1) * (60 - 5), 0);
		dailog.transform.localScale = Vector3.one;
	}

	GameObject GetDailog(ChatMessage chatMsg)
	{
		GameObject dailog = null;
		if (chatMsg.Mode == ChatMode.Text)
		{
			dailog = GameObject.Instantiate(textDailog);
		}
		else if (chatMsg.Mode == ChatMode.OnlySound)
		{
			dailog = GameObject.Instantiate(voiceDailog);
		}
		else if (chatMsg.Mode == ChatMode.Emoji)
		{
			dailog = GameObject.Instantiate(emojiDailog);
		}
		dailog.GetComponent<ChatDailog>().SetChatMsg(chatMsg);
		return dailog;
	}

	[ContextMenu("test")]
	public void test()
	{
		ChatMessage chatMsg = new ChatMessage() { GamerName = "123123", Content = "[001]", Mode =ChatMode.Emoji, Time = 1.1f, };
		ReceiveNewMessage(chatMsg);
	}
}
