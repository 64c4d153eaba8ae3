/*
 * Keeps one shared timestamp so that a notification request is dropped when it comes less than 30
 * minutes after the last accepted one. It also wraps static calls into an Android Java class for
 * push registration and local notifications.
 */
using System;
using UnityEngine;

namespace Destiny.Game
{
	public class Notification
	{
		private static DateTime nearestOne = DateTime.MinValue;

		public static void NotificationMessage(string message, DateTime time)
		{
			// A skipped call leaves nearestOne unchanged: after 10:00 is accepted, 10:20 is
			// dropped and 10:31 passes. Starting from MinValue lets the first call through.
			if ((time - nearestOne).TotalMinutes > 30)
			{
				nearestOne = time;
				_NotificationMessage(message, time);
			}
		}

		private static void _NotificationMessage(string message, DateTime time)
		{
		}

		public void CleanNotification()
		{
			AndroidNotification.CancelNotification(1);
			AndroidNotification.CancelNotification(2);
		}
	}

	internal class AndroidNotification
	{
		private static string fullClassName = "com.midatia.destiny.PushAndNotification";

		public static void RegPush()
		{
			AndroidJavaClass javaClass = new AndroidJavaClass(fullClassName);
			if (javaClass != null)
			{
				javaClass.CallStatic("register");
			}
		}

		public static void SendLocalNotification(string message, DateTime time)
		{
			AndroidJavaClass javaClass = new AndroidJavaClass(fullClassName);
			if (javaClass != null)
			{
				javaClass.CallStatic("sendLocalNotification");
			}
		}

		public static void CancelNotification(int type)
		{
		}
	}
}
