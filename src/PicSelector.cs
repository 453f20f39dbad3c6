/*
 * Lets the player pick a profile picture from a grid of these selectors; the static ps holds the
 * one currently checked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PicSelector : MonoBehaviour
{
	public int pic_index;

	public static PicSelector ps;

	public GameObject check;

	private void Start()
	{
		base.GetComponent<Button>().onClick.AddListener(this.Select);
		base.GetComponent<Image>().sprite = Resources.Load<Sprite>("Pic/" + this.pic_index);
		// At start, only the selector that matches the saved index marks itself; the rest just
		// show their sprite.
		if (this.pic_index != PlayerProfile.pic_index)
		{
			return;
		}
		if (PicSelector.ps != null)
		{
			PicSelector.ps.Deselect();
		}
		PicSelector.ps = this;
		this.check.SetActive(true);
		PlayerProfile.pic_index = this.pic_index;
		Database.SetLong("pic_index", this.pic_index);
		// Refreshes every profile picture display in the scene.
		foreach (UpdateProfilePic updateProfilePic in UnityEngine.Object.FindObjectsOfType<UpdateProfilePic>())
		{
			updateProfilePic.UpdateImage();
		}
	}

	public void Deselect()
	{
		this.check.SetActive(false);
	}

	public void Select()
	{
		// Unchecks the previous choice so only one check shows.
		if (PicSelector.ps != null)
		{
			PicSelector.ps.Deselect();
		}
		PicSelector.ps = this;
		this.check.SetActive(true);
		PlayerProfile.pic_index = this.pic_index;
		Database.SetLong("pic_index", this.pic_index);
		foreach (UpdateProfilePic updateProfilePic in UnityEngine.Object.FindObjectsOfType<UpdateProfilePic>())
		{
			updateProfilePic.UpdateImage();
		}
		// Selecting by tap also closes the drawer, which the start-up path does not.
		UnityEngine.Object.FindObjectOfType<ProfileSetting>().CloseDrawe();
	}
}
