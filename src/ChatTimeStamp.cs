/*
 * Shows a chat time stamp in its label as a full date and 24-hour time with seconds.
 */
using System;
using UnityEngine;

public class ChatTimeStamp : MonoBehaviour
{
    public UILabel timeLabel;

    public void SetTime(DateTime time)
    {
        timeLabel.text = time.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
