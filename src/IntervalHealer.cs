using System;
using UnityEngine;

/// <summary>
/// Heals a count back once an interval has passed since it dropped; the time it heals is saved, so
/// the wait goes on while the game is closed.
/// </summary>
[Serializable]
public class IntervalHealer
{
	private const string DateFormat = "yyyyMMddHHmmss";

	/// <summary>
	/// Seconds from the drop to the heal.
	/// </summary>
	public int Interval = 1800;
	public Func<int> GetCount;
	public Action<int> SetCount;

	/// <summary>
	/// "--:--" while the count is at least count; else the mm:ss left until it is healed to count.
	/// </summary>
	public string GetTimeRemaining(int count)
	{
		string date = Persistence.GetValue<string>(SaveKeys.IntervalHealDate, string.Empty);
		if (GetCount() >= count)
		{
			if (date != string.Empty)
			{
				SetHealDate(string.Empty);
			}
			return "--:--";
		}
		if (date == string.Empty)
		{
			date = DateTime.Now.AddSeconds(Interval).ToString(DateFormat);
			SetHealDate(date);
		}
		TimeSpan remaining = DateTime.ParseExact(date, DateFormat, null) - DateTime.Now;
		if (remaining.Ticks > 0)
		{
			return string.Format("{0:00}:{1:00}", (int)remaining.TotalMinutes, remaining.Seconds);
		}
		SetHealDate(string.Empty);
		SetCount(count);
		return "--:--";
	}

	private void SetHealDate(string date)
	{
		Persistence.SetValue(SaveKeys.IntervalHealDate, date);
		Persistence.Save();
	}
}
