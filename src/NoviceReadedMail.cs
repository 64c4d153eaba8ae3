/*
 * Announces a MailRead event as soon as this object wakes.
 */
using UnityEngine;

using Destiny.Framework;

public class NoviceReadedMail : MonoBehaviour
{

	void Awake()
	{
		ClientNotifier.GetInstance().NotifyAll(GameLogType.MailRead,new GameEvent());
	}

	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
}
