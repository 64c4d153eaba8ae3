/*
 * Schedules Android local notifications for the game when the app loses focus and cancels them
 * when it regains focus. On losing focus it queues timestamps per NotificationType through
 * AddNotification into a static dictionary, drops past ones, sorts the rest by time and hands them
 * one by one to a Java plugin through SendNotification, at least 30 minutes apart. Both steps are
 * skipped, and the queue emptied, when pushes are disabled globally or the stored push setting is
 * not 1.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
using System;
using System.Collections.Generic;
using Destiny;
using System.Linq;

public class NotificationMananger : MonoBehaviour
{
    void Awake()
    {
        // Cancels anything scheduled by a previous run as soon as the component starts.
        CleanNotification();
    }

    // 储存本次需要发出的推送，以通知种类为键
    private static Dictionary<NotificationType, List<NotifictionObject>> notifications
        = new Dictionary<NotificationType, List<NotifictionObject>>();

    // 每次切到后台都会重新添加的推送种类
    private static readonly NotificationType[] rebuiltTypes =
    {
        NotificationType.ENERGY, NotificationType.LOGIN, NotificationType.MIJING, NotificationType.SMITH,
        NotificationType.TREASURE, NotificationType.TECH, NotificationType.CANTEEN, NotificationType.SIGN
    };


    // 主活动类
    private static string fullClassName = "com.midatia.destiny.PushAndNotification";
    private static string localNotificationClassName = "net.agasper.unitynotification.UnityNotificationManager";
    private static string mainActivityClassName = "com.midatia.destiny.UnityPlayerActivity";

    void OnApplicationFocus(bool isFocus)
    {
        if (!GlobalVar.EnablePushMessage)
        {
            notifications.Clear();
            return;
        }

        var value = (int)LocalStorage.Load<int>(LocalStorageType.PushSetting, string.Empty);
        if (value != 1)
        {
            notifications.Clear();
            return;
        }

        if (isFocus)
        {
            // 切换游戏，就清除原先的推送
            CleanNotification();
        }
        else
        {
            // Without a gamer ID nothing is queued or sent, and entries left from earlier trips
            // stay in the dictionary.
            if (LocalCache.Gamer.GamerID == null || LocalCache.Gamer.GamerID == string.Empty)
                return;

            // 添加新的推送内容
            // 体力回满的时候
            AddNotification(NotificationType.ENERGY, FormulaHelper.GetFullEnergyRestoreTime());

            // 一日未登录游戏时
            AddNotification(NotificationType.LOGIN, DateTime.Now.AddDays(1));

            // 秘境每天
            var openMiJingList = SourceCache<MiJingSource>.GetSourceList().Where(t => t.Mode == MiJingMode.GuildBoss).ToList();
            foreach (var item in openMiJingList)
            {
                foreach (var d in item.OpenWeekDay)
                {
                    // For each open weekday d of every GuildBoss source, the seven days starting
                    // tomorrow are scanned, so exactly one date matches when d is a DayOfWeek
                    // value from 0 (Sunday) to 6, and the notice is set four hours past that date.
                    // E.g. if today is Monday and d is 3, the match is this Wednesday.
                    for (int i = 1; i <= 7; i++)
                    {
                        var date = TimeHelper.Today;
                        date = date.AddDays(i);
                        if ((int)date.DayOfWeek == d)
                        {
                            AddNotification(NotificationType.MIJING, date.AddHours(4));
                        }
                    }
                }
            }

            var smithReserveList = LocalCache.Gamer.SmithyData.ReserveList;

            if (smithReserveList != null)
            {
                foreach (var r in smithReserveList)
                {
                    AddNotification(NotificationType.SMITH, r.CompleteTime);
                }
            }

            var mapList = LocalCache.Gamer.TreasuremapData.MapDisplayList.OrderByDescending(t => t.Status).ToList();
            if (mapList != null)
            {
                foreach (var item in mapList)
                {
                    AddNotification(NotificationType.TREASURE, item.ExpiredDate);
                }
            }

            var techProductLineList = LocalCache.Gamer.TechData.ProductLineList;
            if (techProductLineList != null)
            {
                foreach (var l in techProductLineList)
                {
                    AddNotification(NotificationType.TECH, l.CompleteTime);
                }
            }

            var hearthList = LocalCache.Gamer.CanteenData.HearthList;
            if (hearthList != null)
            {
                foreach (var h in hearthList)
                {
                    AddNotification(NotificationType.CANTEEN, h.FinishTime);
                }
            }

            DateTime nowDate = TimeHelper.GetServerTime();
            List<TimeDurationSpan> spans = ActivityUIHelper.GetSignTime();
            // signIndex is the position of the sign-in span containing the server time, or -1 when
            // none does; nowSignTime is that same span or null.
            int signIndex = spans.FindIndex(t => DateTimeHelper.IsBetween(nowDate, t.StartMinute, t.EndMinute));
            var signIndexList = LocalCache.Gamer.SignData.SignIndexList;
            TimeDurationSpan nowSignTime = spans.Find(t => DateTimeHelper.IsBetween(nowDate, t.StartMinute, t.EndMinute));

            // A reminder is queued only when the current span's index is in the player's signed
            // list. It points at the span starting where the current one ends, or else tomorrow's
            // first span. E.g. spans of 720–840 and 840–960 minutes: signed at 13:00 gives 14:00
            // today; signed at 15:00 finds no span starting at 960, giving 12:00 tomorrow.
            if (signIndexList.IndexOf(signIndex) >= 0)
            {
                DateTime today = nowDate.Date;
                TimeDurationSpan nextSpan = spans.Find(t => t.StartMinute == nowSignTime.EndMinute);
                var nextSendTime = today;
                if (nextSpan != null)
                    nextSendTime = today.AddMinutes(nextSpan.StartMinute);
                else
                    nextSendTime = nextSendTime.AddDays(1).AddMinutes(spans.Get(0).StartMinute);

                AddNotification(NotificationType.SIGN, nextSendTime);
            }

            List<NotifictionObject> list = new List<NotifictionObject>();

            // 先清除已过时的推送项
            foreach (var item in notifications)
            {
                var l = item.Value;
                // Each list is walked backwards so RemoveAt keeps the remaining indexes valid;
                // only entries later than now are collected, and past ones are dropped from
                // storage.
                for (int i = l.Count - 1; i >= 0; i--)
                {
                    var n = l[i];
                    if (n.time > TimeHelper.Now)
                    {
                        list.Add(n);
                    }
                    else
                        l.RemoveAt(i);
                }

                // Types re-added on every trip to the background have their lists emptied after
                // collection to keep them from growing.
                if (rebuiltTypes.Contains(item.Key))
                {
                    // Types not listed, such as RANKINGGAME, keep their future entries and are
                    // collected again on later trips until their time passes.
                    l.Clear();
                }
            }

            // Sort uses NotifictionObject.CompareTo, which orders items by ascending time.
            list.Sort();

            var time = TimeHelper.Now;
            var tar = DateTime.MinValue;
            foreach (var item in list)
            {
                if (item.time > time)
                {
                    // Starting tar at DateTime.MinValue lets the first item through; after that an
                    // item less than 30 minutes after the last sent one is skipped. E.g. 10:00,
                    // 10:20, 10:45: 10:00 is sent, 10:20 is skipped (20 min), 10:45 is sent (45
                    // min after 10:00).
                    if ((item.time - tar).TotalMinutes < 30)
                        continue;

                    // tar moves before the send, so an item whose send throws still holds back
                    // items in the next 30 minutes, and the empty catch lets the loop go on.
                    tar = item.time;
                    try
                    {
                        SendNotification(item);
                    }
                    catch
                    {
                    }
                }
            }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
        }
    }

    // 注册所有推送的设备
    public static void RegDevice(string gamerId)
    {
        // Asks the Java push class to register this device under the given gamer ID.
        AndroidJavaClass jc = new AndroidJavaClass(fullClassName);
        if (jc != null)
            jc.CallStatic("register", gamerId);
    }

    public static string GetAccessId()
    {
        // Returns whatever the Java push class's getAccessId gives back; "none" is the fallback
        // branch.
        AndroidJavaClass jc = new AndroidJavaClass(fullClassName);
        if (jc != null)
        {
            string accessId = jc.CallStatic<string>("getAccessId");
            return accessId;
        }
        return "none";
    }


    public static void AddNotification(NotificationType type, DateTime dateTime, object param = null)
    {
        NotifictionObject obj = new NotifictionObject();
        obj.type = type;
        obj.time = dateTime;
        obj.param = param;

        List<NotifictionObject> list = null;

        // Each type's list is created on first use; later calls append, and duplicate times are
        // kept.
        if (!notifications.ContainsKey(type))
        {
            list = new List<NotifictionObject>();
            notifications.Add(type, list);
        }
        else
        {
            list = notifications[type];
        }

        list.Add(obj);
    }

    /// <summary>
    /// 发送推送消息
    /// </summary>
    private static void SendNotification(NotifictionObject notificationObject)
    {
        DateTime date = notificationObject.time;
        string title = ("天命传说");
        string message = string.Empty;
        switch (notificationObject.type)
        {
            case NotificationType.CANTEEN:
                message = TranslationHelper.Translate("Msg_Notifiction1");
                break;
            case NotificationType.ENERGY:
                message = TranslationHelper.Translate("Msg_Notifiction2");
                break;
            case NotificationType.RANKINGGAME:
                message = TranslationHelper.Translate("Msg_Notifiction3");
                break;
            case NotificationType.SMITH:
                message = TranslationHelper.Translate("Msg_Notifiction4");
                break;
            case NotificationType.TECH:
                message = TranslationHelper.Translate("Msg_Notifiction5");
                break;
            case NotificationType.TREASURE:
                message = TranslationHelper.Translate("Msg_Notifiction6");
                break;
            case NotificationType.SIGN:
                message = TranslationHelper.Translate("Msg_Notifiction7");
                break;
            case NotificationType.LOGIN:
                message = TranslationHelper.Translate("Msg_Notifiction8");
                break;
        }

        Debug.LogWarning(date + " | " + message);
        // The delay is the whole seconds from now to the target, sent multiplied by 1000, so
        // fractions are dropped: a target 90.7 s ahead becomes 90000. The type's int value goes
        // first, the same value CleanNotification cancels by.
        long ms = (long)(date - TimeHelper.Now).TotalSeconds;
        AndroidJavaClass jc = new AndroidJavaClass(localNotificationClassName);
        if (jc != null)
            jc.CallStatic("SetNotification", (int)notificationObject.type, ms * 1000, title, message);
    }

    // 清除所有的推送
    public void CleanNotification()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass(localNotificationClassName);
            if (jc != null)
            {
                // CancelAll is followed by a CancelNotification call for each NotificationType
                // value; any exception from these Java calls is swallowed.
                jc.CallStatic("CancelAll");

                foreach (var item in Enum.GetValues(typeof(NotificationType)))
                {
                    jc.CallStatic("CancelNotification", (int)item);
                }
            }
        }
        catch { }
    }

    public void SetUnityClass(string className)
    {
        // Passes the class name through to the notification plugin's setUnityClass.
        AndroidJavaClass jc = new AndroidJavaClass(localNotificationClassName);
        if (jc != null)
            jc.CallStatic("setUnityClass", className);
    }
}

class NotifictionObject : IComparable
{
    public NotificationType type;
    public DateTime time;
    public object param;

    public int CompareTo(object obj)
    {
        // Returns 1 when obj's time is at or before this one's and -1 otherwise, never 0, so Sort
        // puts earlier times first with ties in no set order.
        if (((NotifictionObject)obj).time <= time)
            return 1;
        else
            return -1;
    }
}
