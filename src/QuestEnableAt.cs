/*
 * Checks each frame until rorbotlevel reaches 3, then shows the quest object and destroys itself.
 */
using System;
using UnityEngine;

public class QuestEnableAt : MonoBehaviour
{
	public GameObject quest;

	private void Update()
	{
		if (Database.GetLong("rorbotlevel", 0L) >= 3L)
		{
			this.quest.SetActive(true);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
