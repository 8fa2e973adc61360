/*
 * Grants at most one login present per calendar day and tracks a consecutive-day streak. The date
 * comes from TestDate when it is set. Otherwise it comes from the Date header of an HTTP response
 * fetched in a coroutine. ReceivedWebDate compares that date with the stored last login date,
 * updates the streak in Persistence and notifies Receiver by SendMessage with Method.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class DailyPresentService
{
    public string URL = "http://www.google.com/";
    public int ContinuousMaxDays = 7;

    public string TestDate;
    public int ContinuousLoginDays;
    public GameObject Receiver;
    public string Method;
    public bool PlayedOnce;

    public void GetDailyPresent()
    {
		if (TestDate.Length > 0)
		{
			ReceivedWebDate(DateTime.Parse(TestDate));
		}
		else
		{
			if (!PlayedOnce)
			{
				// The flag is set before the request goes out, so a failed request is not retried
				// while the flag stays true.
				PlayedOnce = true;
				GetDate();
			}
		}
    }

    private void GetDate()
	{
		Singleton<GameManager>.Instance.StartCoroutine(IE_GetDate());
	}

	IEnumerator IE_GetDate()
	{
		// designate wanted URL for connection request
		WWW www = new WWW(URL);

		yield return www;
		if(www.isDone)
		{
            if(www.responseHeaders.ContainsKey("DATE"))
            {
                ReceivedWebDate(DateTime.Parse(www.responseHeaders["DATE"]));
            }
		}
	}

    private void ReceivedWebDate(DateTime DateTime)
    {
        string LastLoginDate = Persistence.GetValue<string>(SaveKeys.LastLoginDate, string.Empty);
        string nowDate = DateTime.ToString("yyyy/MM/dd");
        ContinuousLoginDays = Persistence.GetValue(SaveKeys.ContinuousLoginDays, ContinuousLoginDays);

        if (LastLoginDate != nowDate)
        {
            Persistence.SetValue(SaveKeys.LastLoginDate, DateTime.ToString("yyyy/MM/dd"));

            // Past the longest streak, or after a missed day, the count starts again.
            if (ContinuousMaxDays < ContinuousLoginDays
                || (LastLoginDate.Length > 0 && LastLoginDate != DateTime.AddDays(-1).ToString("yyyy/MM/dd")))
            {
                ContinuousLoginDays = 1;
            }

            // Take ContinuousMaxDays 7 and a starting count of 0. The first day sends nothing and
            // stores 1. Later consecutive days send with 1 through 7 and store 2 through 8. On the
            // next day 7 < 8, so the count resets to 1 before sending.
            if (ContinuousLoginDays > 0)
            {
                Receiver.SendMessage(Method);
            }

            ContinuousLoginDays++;
            Persistence.SetValue(SaveKeys.ContinuousLoginDays, ContinuousLoginDays);
            Persistence.Save();
        }
    }

}
