/*
 * Loads the saved picture index and player name into static fields in Awake, before other scripts'
 * Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerProfile : MonoBehaviour
{
	public static long pic_index;

	public static string player_name;

	private void Awake()
	{
		pic_index = Database.GetLong("pic_index", 0L);
		player_name = Database.GetString("player_name", "MR Cool");
	}

	private void Update()
	{
	}
}
