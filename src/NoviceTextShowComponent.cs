/*
 * Types out an NGUI label one character at a time. SetText splits the text at its color tags into
 * parallel lists of segments and colors. Update then inserts characters into a StringBuilder that
 * wraps each segment in its color and a closing [-]. Once all segments are shown the status
 * becomes PLAYED, and OnShowCompleted fires after a click or, if no click is needed, after
 * waitTime seconds.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class NoviceTextShowComponent : MonoBehaviour
{
	public delegate void ShowCompletedDelegate ();

	const int STATUS_SHOWING = 1;

	const int STATUS_PLAYED = 2;

	const int STATUS_FINISHED = 3;

	public ShowCompletedDelegate OnShowCompleted;

	private UILabel lblText;

	private string strDialogue;

	private int curWordLen;

	private int curTotalIndex;

	private int totalLen;

	private float wordTime;

	public int status;

	private bool needClick;

	const float waitTime = 2f;

	private string curColor;

	private float deltaTime;

	private List <string> list;

	private List <string> listColor;

	private int curListIndex;

	private StringBuilder sb;

	string defaultColor;

	int deltaWord = 1;

	float curTime;

	void Awake ()
	{
		// Status starts as FINISHED so Update does nothing until SetText is called.
		status = STATUS_FINISHED;
		Init ();
	}

	public void SetDeltaTime (float pDeltaTime)
	{
		deltaTime = pDeltaTime;
	}

	public void Init ()
	{
		// The lists are built only once, so later Init calls keep the current state.
		if (sb == null) {
			sb = new StringBuilder ();
			list = new List<string> ();
			listColor = new List<string> ();
			defaultColor = "[000000]";
			deltaTime = 0.001f;
		}
	}

	public void SetText (string strText, UILabel lbl, bool bClick, bool isWhite = true)
	{
		Init ();
		if (!bClick) {
			defaultColor = "[000000]";
		}
		// isWhite wins over bClick; with bClick true and isWhite false, the previous default color
		// stays.
		if (isWhite) {
			defaultColor = "[ffffff]";
		}
		sb.Remove (0, sb.Length);
		lblText = lbl;
		strDialogue = strText;
		curWordLen = 0;
		curTotalIndex = 0;
		totalLen = strText.Length;
		status = STATUS_SHOWING;
		curTime = 0;
		needClick = bClick;
		curListIndex = 0;
		list.Clear ();
		listColor.Clear ();

		int index = 0;
		// Example: "ab[ff0000]cd[-]e" gives segments ab, cd and e with colors default, [ff0000]
		// and default; color tags are taken as 8 characters.
		int tmpIndex = strText.IndexOf ('[', index);
		if (tmpIndex == -1) {
			listColor.Add (defaultColor);
			list.Add (strText);
			index = totalLen;
		} else if (tmpIndex > 0) {
			listColor.Add (defaultColor);
			list.Add (strText.Substring (0, tmpIndex));
		}
		while (tmpIndex >= 0) {
			listColor.Add (strText.Substring (tmpIndex, 8));
			index = tmpIndex + 8;
			tmpIndex = strText.IndexOf ("[-]", index);
			list.Add (strText.Substring (index, tmpIndex - index));
			index = tmpIndex + 3;
			if (index >= totalLen - 1) {
				break;
			}
			tmpIndex = strText.IndexOf('[', index);
			if (tmpIndex > index) {
				listColor.Add (defaultColor);
				list.Add (strText.Substring (index, tmpIndex - index));
			}
		}
		if (index < totalLen) {
			listColor.Add (defaultColor);
			list.Add (strText.Substring (index, totalLen - index));
		}
		sb.Append (listColor[curListIndex]).Append("[-]");
		// The insertion point moves past the 8-character color, so characters land before the
		// closing [-].
		curTotalIndex += 8;
	}

	public void Stop ()
	{
		status = STATUS_PLAYED;
	}

	void Update ()
	{
		Vector2 v = Random.insideUnitCircle;
		switch (status) {
		case STATUS_SHOWING:
			if (Time.time - wordTime > deltaTime) {
				if (string.IsNullOrEmpty (list [curListIndex])) {
					status = STATUS_PLAYED;
					return;
				} else if (list [curListIndex] [curWordLen] == '\\') {
					sb.Insert (curTotalIndex, list [curListIndex] [curWordLen]);
					curTotalIndex++;
					curWordLen += deltaWord;
					sb.Insert (curTotalIndex, list [curListIndex] [curWordLen]);
					curTotalIndex++;
					curWordLen += deltaWord;

					lblText.text = sb.ToString ();
				} else {
					sb.Insert (curTotalIndex, list [curListIndex] [curWordLen]);
					curTotalIndex++;
					lblText.text = sb.ToString ();
					curWordLen += deltaWord;
				}
				if (curWordLen >= list [curListIndex].Length) {
					curWordLen = 0;
					curListIndex++;
					if (curListIndex >= list.Count) {
						status = STATUS_PLAYED;
					} else {
						sb.Append(listColor[curListIndex]).Append("[-]");
						// This skips the previous [-] (3 characters) and the new color (8),
						// keeping the insertion point before the new [-].
						curTotalIndex += 11;
					}
				}
				wordTime = Time.time;
			}
			break;

		case STATUS_PLAYED:
			if (!needClick) {
				curTime += Time.deltaTime;
				if (curTime >= waitTime && OnShowCompleted != null) {
					status = STATUS_FINISHED;
					OnShowCompleted ();
				}
			}
			break;
		}
	}

	private void OnClick ()
	{
		if (status == STATUS_SHOWING) {
			// A click while typing shows the whole raw text in the default color at once.
			lblText.text = defaultColor + strDialogue + "[-]";
			status = STATUS_PLAYED;
		} else if (status == STATUS_PLAYED && OnShowCompleted != null) {
			status = STATUS_FINISHED;
			OnShowCompleted ();
		}
	}
}
