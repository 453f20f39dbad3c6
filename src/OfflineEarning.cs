/*
 * Works out the coins earned while the game was away and pays them out once. Start subtracts the
 * saved minute stamp from the current minute count, then multiplies by the stored power and
 * divides by ten. Claim, from the button or Escape, pays that amount, saves the current minute as
 * the new stamp and loads the mining scene a second later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OfflineEarning : MonoBehaviour
{
	private long span_time;

	private long coin_count;

	public Text show_amount;

	public GameObject btn;

	private void Start()
	{
		// The span counts from the minute last saved: the first start, a claim, or Mine's record.
		long prev_min = Database.GetLong("total_minuts", 0L);
		long minuts = OfflineEarning.GetMinuts();
		this.span_time = minuts - prev_min;
		// E.g. 30 minutes away at power 4: 30 * 4 = 120, and 120 / 10 = 12 coins; the cast on the
		// next step drops any fraction.
		float earn = this.span_time * Database.GetFloat("power", 0f);
		earn /= 10f;
		this.coin_count = (long)earn;
		this.show_amount.text = "+" + ItemPrice.Cash(this.coin_count);
	}

	public static long GetMinuts()
	{
		TimeSpan timeSpan = DateTime.Now - new DateTime(2018, 1, 1);
		return (long)timeSpan.TotalMinutes;
	}

	public void Claim()
	{
		GameObject gb = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/MakeCoins"), base.transform.position, Quaternion.identity, base.transform);
		gb.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = ItemPrice.Cash(this.coin_count);
		CoinManager.AddCoins(this.coin_count);
		AudioManager.Fx("Coin");
		// Resets the stamp so the next offline span starts from now.
		Database.SetLong("total_minuts", OfflineEarning.GetMinuts());
		// Disabling stops Update, so Escape can't claim a second time, and hiding btn blocks the
		// button.
		base.enabled = false;
		UnityEngine.Object.Destroy(gb, 1f);
		base.Invoke("Next", 1f);
		this.btn.SetActive(false);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.Claim();
			AudioManager.Tap();
		}
	}

	private void Next()
	{
		Application.LoadLevel("Mining");
	}
}
