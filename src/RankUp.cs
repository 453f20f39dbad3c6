using UnityEngine;
using UnityEngine.UI;

public class RankUp : MonoBehaviour
{
	public Text rank_reward;

	public SetNumber rank;

	private long price;

	private void Start()
	{
		// 3 gems up to robot level 5. Above that, derived from RobotCapacity2(level - 3). Granted
		// on every Start.
		this.price = 3L;
		long @long = Database.GetLong("rorbotlevel", 0L);
		if (@long > 5L)
		{
			@long -= 3L;
			@long = ItemPrice.RobotCapacity2((int)@long);
			@long = ItemPrice.CashRound2(@long);
			this.price = @long;
			this.rank_reward.text = ItemPrice.Cash(@long);
		}
		DiamondManager.AddDiamonds(this.price);
		this.rank.Set(PlayerRank.rank);
	}
}
