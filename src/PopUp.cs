/*
 * Closes a popup. onClose always runs, but Dialog.block_popup stops the animation, the audio
 * unpause for pause popups and the destruction.
 */
using System;
using UnityEngine;

public class PopUp : MonoBehaviour
{
	public Dialog.OnClose onClose;

	public bool is_high_order = true;

	public void Close()
	{
		if (this.onClose != null)
		{
			this.onClose();
		}
		if (Dialog.block_popup)
		{
			return;
		}
		base.GetComponent<Animator>().SetTrigger("Close");
		if (base.name.Contains("Pause"))
		{
			AudioListener.pause = false;
		}
		UnityEngine.Object.Destroy(base.gameObject, 0.25f);
	}
}
