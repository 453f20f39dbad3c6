/*
 * Profile drawer screen. Start fills in the name field, rank, rank bar and total earnings.
 * UpdateText copies the typed name into a static field, and OnDestroy saves that name and
 * refreshes the profile displays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProfileSetting : MonoBehaviour
{
	public Animator anim;

	public static string player_name;

	public GameObject hide;

	public Text rank;

	public Image img;

	public Text total_earning;

	public InputField player_name_input;

	private void Start()
	{
		this.player_name_input.text = PlayerProfile.player_name;
		this.rank.text = PlayerRank.rank.ToString();
		// Uses the same fill ratio as PlayerRank's bar, read from its static fields.
		this.img.fillAmount = (float)PlayerRank.current_amount / PlayerRank.target_amount;
		this.total_earning.text = ItemPrice.Cash(CoinManager.total_coins);
	}

	public void OpenDrawer()
	{
		this.anim.SetTrigger("Open");
	}

	public void CloseDrawe()
	{
		this.anim.SetTrigger("Close");
		this.hide.SetActive(false);
	}

	public void UpdateText()
	{
		ProfileSetting.player_name = this.player_name_input.text;
	}

	private void OnDestroy()
	{
		// A name that was never set, or one under three characters, leaves the saved name
		// unchanged.
		if (ProfileSetting.player_name == null)
		{
			return;
		}
		if (ProfileSetting.player_name.Length < 3)
		{
			return;
		}
		PlayerProfile.player_name = ProfileSetting.player_name;
		Database.Set("player_name", ProfileSetting.player_name);
		foreach (UpdateProfilePic updateProfilePic in UnityEngine.Object.FindObjectsOfType<UpdateProfilePic>())
		{
			updateProfilePic.UpdateImage();
		}
	}
}
