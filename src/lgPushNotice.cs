/*
 * Keeps a list of daily local notifications and schedules them through Unity's
 * NotificationServices when the app pauses or quits, cancelling them all when it resumes. Start
 * registers two entries, at 12:00 and six hours later, stored as seconds from the local Unix
 * epoch. AddOneNotice ignores duplicate ids. Scheduling turns the seconds back into a DateTime
 * with GetTime and pushes past times forward by whole days. HasPushNotice records whether the list
 * is currently scheduled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime;

public class lgPushNotice : MonoBehaviour 
{
    public bool HasPushNotice = false;
    public List<PushNoticeData_> NoticeList = new List<PushNoticeData_>();
    // Use this for initialization
    void Start()
    {
        

        DateTime s = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        int year = System.DateTime.Now.Year;
        int month = System.DateTime.Now.Month;
        int day = System.DateTime.Now.Day;
        DateTime time1 = new DateTime(year, month, day, 12, 0, 0);

        PushNoticeData_ data = new PushNoticeData_();
        data.NoticeId = 1;
        data.NoticeMsg = "每天12点可以领体力了。";
        // Seconds from the local Unix epoch to today's noon; GetTime reverses this conversion.
        data.NoticeTime = (int)(time1 - s).TotalSeconds;
        data.isRepeatDay = true;
        

        PushNoticeData_ data2 = new PushNoticeData_();
        data2.NoticeId = 2;
        data2.NoticeMsg = "每天18点可以领体力了。";
        // Exactly six hours after the first entry.
        data2.NoticeTime = data.NoticeTime + (6 * 60 * 60);
        data2.isRepeatDay = true;

        List<PushNoticeData_> NoticeList1 = new List<PushNoticeData_>();
        NoticeList1.Add(data);
        NoticeList1.Add(data2);

        this.StartPushNotice(NoticeList1);

    }

    public void StartPushNotice(List<PushNoticeData_> list)
    {
        foreach (PushNoticeData_ data in list) AddOneNotice(data);
    }

    public void UpdataOncePushNotice()
    {
        CleanNotification();
        PushNowNoticeList();
    }

    public void CleanNotification()
    {
        NotificationServices.CancelAllLocalNotifications();
        HasPushNotice = false;
    }
    /// <summary>
    /// The first entry with a given NoticeId wins; later entries with the same id are dropped.
    /// </summary>
    public void AddOneNotice(PushNoticeData_ data)
    {
       int i = 0;
       bool isDis = false;
       for (i = 0; i < NoticeList.Count; i++)
       {
            if (NoticeList[i].NoticeId == data.NoticeId)
            {
                isDis = true;
                break;
            }
       }
       
       if (!isDis)
            NoticeList.Add(data);
    }

    void PushNowNoticeList()
    {
        // GetTime returns a DateTime, so the DateTime overload is the one called.
        foreach (PushNoticeData_ data in NoticeList) NotificationMessage(data.NoticeMsg, GetTime(data.NoticeTime.ToString()), data.isRepeatDay);
        HasPushNotice = true;
    }

    /// <summary>
    /// Builds today at the given hour with zero minutes and seconds.
    /// </summary>
    public void NotificationMessage(string message, int hour, bool isRepeatDay)
    {
        int year = System.DateTime.Now.Year;
        int month = System.DateTime.Now.Month;
        int day = System.DateTime.Now.Day;
      
        DateTime time1 = new DateTime(year, month, day, hour, 0, 0);
        NotificationMessage(message, time1, isRepeatDay);
    }

    public void NotificationMessage(string message,DateTime date, bool isRepeatDay)
    {
        while (date <= System.DateTime.Now) date = date.AddDays(1);
        LocalNotification notice = new LocalNotification();
        notice.fireDate = date;
        notice.alertBody = message;
        notice.repeatInterval = isRepeatDay ? CalendarUnit.Day : CalendarUnit.None;
        NotificationServices.ScheduleLocalNotification(notice);
    }


    /// <summary>
    /// Notifications are scheduled only while the app is in the background; resuming cancels them
    /// all.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            
            PushNowNoticeList();
        }
        else
        {
            CleanNotification();
        }
    }

    public DateTime GetTime(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10^7, turning them into 100-ns TimeSpan
        // ticks: "3600" becomes one hour.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }

    void OnApplicationQuit()
    {
        // Skipped if the list was already scheduled, for example by a pause just before quitting,
        // so nothing is scheduled twice.
        if (!HasPushNotice)
        {
            UpdataOncePushNotice();
        }
    }




}
