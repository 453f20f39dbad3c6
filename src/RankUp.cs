/*
 * Grants the rank-up diamond reward on opening and shows the new rank.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankUp : MonoBehaviour
{
	public Text rank_reward;

	public SetNumber rank;

	private long price;

	private void Start()
	{
		this.price = 3L;
		long lvl = Database.GetLong("rorbotlevel", 0L);
		// The reward is a fixed 3 diamonds up to rorbotlevel 5; above that it is the rounded
		// RobotCapacity2 of three levels lower.
		if (lvl > 5L)
		{
			lvl -= 3L;
			lvl = ItemPrice.RobotCapacity2((int)lvl);
			lvl = ItemPrice.CashRound2(lvl);
			this.price = lvl;
			this.rank_reward.text = ItemPrice.Cash(lvl);
		}
		DiamondManager.AddDiamonds(this.price);
		this.rank.Set(PlayerRank.rank);
	}
}
