/*
 * Limits the rate prompt with a saved quota. Check opens the prompt only when i is 5 or more and
 * the quota is at most 1, and raises the quota by one. Cancel lowers the quota, which is kept
 * between 0 and 2.
 */
using UnityEngine;

public class RateUs : MonoBehaviour
{
	public void Cancel()
	{
		this.AddQuota();
	}

	public void RateUsNow()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier + "&hl=en");
	}

	public void AddQuota()
	{
		long quota = Database.GetLong("quota_rate_us", 0L);
		quota -= 1L;
		quota = (long)Mathf.Clamp(quota, 0f, 2f);
		Database.SetLong("quota_rate_us", quota);
	}

	public static void Check(int i)
	{
		if (i < 5)
		{
			return;
		}
		long quota = Database.GetLong("quota_rate_us", 0L);
		if (quota > 1L)
		{
			return;
		}
		quota += 1L;
		Database.SetLong("quota_rate_us", quota);
		Dialog.Open("RateUs");
	}
}
