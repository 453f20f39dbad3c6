/*
 * One shop entry per robot index. Start loads its picture, speed and diamond price, and switches
 * to a coin price for indexes up to SelectRobot.current_robot. Update dims the active buy button
 * to half alpha while the player can't afford it. Buy takes the price and hands the index to the
 * ors delegate, which falls back to the scene's AddRobot.buy and is cleared after each purchase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RobotBoard : MonoBehaviour
{
	public delegate void OnRobotSelect(int i);

	public int robo_index;

	public Text speed;

	public Text coast;

	public Text coast2;

	private long robot_coast;

	private long robot_coast2;

	private long robot_speed;

	public static RobotBoard.OnRobotSelect ors;

	public Image image;

	public SetNumber sn;

	public GameObject buy_with_coin;

	public GameObject buy_with_gem;

	private bool is_buy_with_coin;

	public static bool request_update;

	/// <summary>
	/// The last affordability shown; it starts true so Update dims the button on the first frame
	/// the price is out of reach.
	/// </summary>
	private bool state = true;

	private Image i1;

	private Image i2;

	private void Update()
	{
		if (this.is_buy_with_coin)
		{
			if (!this.state)
			{
				if (CoinManager.coins >= this.robot_coast)
				{
					this.state = true;
					this.i1.color = Color.white;
				}
			}
			else if (CoinManager.coins < this.robot_coast)
			{
				this.state = false;
				this.i1.color = new Color(1f, 1f, 1f, 0.5f);
			}
		}
		else if (!this.state)
		{
			if (DiamondManager.diamonds >= this.robot_coast2)
			{
				this.state = true;
				this.i2.color = Color.white;
			}
		}
		else if (DiamondManager.diamonds < this.robot_coast2)
		{
			this.state = false;
			this.i2.color = new Color(1f, 1f, 1f, 0.5f);
		}
	}

	private void Start()
	{
		this.i1 = this.buy_with_coin.GetComponent<Image>();
		this.i2 = this.buy_with_gem.GetComponent<Image>();
		this.image.sprite = Resources.Load<Sprite>("DP/Robo" + this.robo_index);
		this.sn.Set(this.robo_index);
		this.robot_coast2 = ItemPrice.CashRound(ItemPrice.RobotCapacity2(this.robo_index));
		this.robot_speed = ItemPrice.RobotCapacity(this.robo_index);
		this.speed.text = ItemPrice.Cash(this.robot_speed) + "/S";
		this.coast2.text = ItemPrice.Cash(this.robot_coast2);
		// Indexes above SelectRobot.current_robot stay on the diamond price.
		if (this.robo_index <= SelectRobot.current_robot)
		{
			ItemPrice.InitRobot(this.robo_index);
			this.robot_coast = ItemPrice.RobotCoast(this.robo_index);
			this.coast.text = ItemPrice.Cash(this.robot_coast);
			this.is_buy_with_coin = true;
			this.buy_with_coin.SetActive(true);
			this.buy_with_gem.SetActive(false);
		}
	}

	public void Buy()
	{
		// A caller may preset ors to send the purchase elsewhere; otherwise the scene's AddRobot
		// takes it, or NoSpace opens when there is none.
		if (RobotBoard.ors == null)
		{
			AddRobot addRobot = UnityEngine.Object.FindObjectOfType<AddRobot>();
			if (addRobot == null)
			{
				Dialog.Open("NoSpace");
				return;
			}
			RobotBoard.ors = addRobot.buy;
		}
		if (this.is_buy_with_coin)
		{
			if (CoinManager.GetCoins() < this.robot_coast)
			{
				Dialog.Open("NotEnoughCoins");
				return;
			}
			CoinManager.GrabCoins(this.robot_coast);
			RobotBoard.ors(this.robo_index);
			// Clearing ors makes the next Buy look up AddRobot again.
			RobotBoard.ors = null;
			RobotBoard.request_update = true;
		}
		else
		{
			if (DiamondManager.GetDiamonds() < this.robot_coast2)
			{
				Dialog.Open("NotEnoughDiamonds");
				return;
			}
			DiamondManager.GrabDiamonds(this.robot_coast2);
			RobotBoard.ors(this.robo_index);
			RobotBoard.ors = null;
		}
	}

	/// <summary>
	/// Refreshes the coin price and its label from ItemPrice.
	/// </summary>
	public void UpdateCoast()
	{
		this.robot_coast = ItemPrice.RobotCoast(this.robo_index);
		this.coast.text = ItemPrice.Cash(this.robot_coast);
	}
}
