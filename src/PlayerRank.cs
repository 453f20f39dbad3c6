/*
 * Tracks rank progress through static fields that other scripts read, reached via the me instance
 * and Raise. Each Add spawns a star that flies to the badge and adds points. When the points reach
 * the target, the excess carries over, the target and rank go up, and both are saved. The bar and
 * label refresh a second later, and a RankUp dialog opens after a countdown that pauses while any
 * dialog is open.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerRank : MonoBehaviour
{
	public Image img;

	public Text txt;

	public static long rank;

	public static long current_amount;

	public static long target_amount;

	public static PlayerRank me;

	public Animator anim;

	private float timer;

	private void Start()
	{
		PlayerRank.current_amount = Database.GetLong("current_rank_amount", 0L);
		PlayerRank.target_amount = ItemPrice.GetRankTarget();
		this.img.fillAmount = (float)PlayerRank.current_amount / PlayerRank.target_amount;
		// The stored rank is zero-based, so the shown rank adds one.
		PlayerRank.rank = Database.GetLong("current_rank", 0L) + 1L;
		this.txt.text = PlayerRank.rank.ToString();
		PlayerRank.me = this;
	}

	public static void Raise(Vector3 v, int id)
	{
		PlayerRank.me.Add(v, id);
	}

	public void Add(Vector3 v, int id)
	{
		GameObject gb = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Star"), v, Quaternion.identity, base.transform.parent);
		gb.GetComponent<LerpTo>().v = base.transform.position;
		int level = id;
		id--;
		float num = 1f;
		// Points are 1.5^(id-1), truncated: id 1 gives 1, id 3 gives 2.25 → 2, id 5 gives 5.0625 →
		// 5.
		while (id > 0)
		{
			num *= 1.5f;
			id--;
		}
		PlayerRank.current_amount += (int)num;
		Database.SetLong("current_rank_amount", PlayerRank.current_amount);
		if (PlayerRank.current_amount >= PlayerRank.target_amount)
		{
			PlayerRank.current_amount -= PlayerRank.target_amount;
			ItemPrice.UpgradeRankTarget();
			PlayerRank.target_amount = ItemPrice.GetRankTarget();
			PlayerRank.rank += 1L;
			Database.SetLong("current_rank_amount", PlayerRank.current_amount);
			Database.SetLong("current_rank", PlayerRank.rank - 1L);
			base.Invoke("pop", 1f);
			// A star whose level equals the saved rorbotlevel waits 3 s before the dialog; others
			// wait 2 s.
			if (level == Database.GetLong("rorbotlevel", 0L))
			{
				this.timer = 3f;
			}
			else
			{
				this.timer = 2f;
			}
		}
		base.Invoke("SetUp", 1f);
	}

	private void pop()
	{
		this.anim.SetTrigger("Pressed");
	}

	private void Update()
	{
		if (this.timer <= 0f)
		{
			return;
		}
		if (Dialog.isOpen)
		{
			return;
		}
		this.timer -= Time.deltaTime;
		if (this.timer <= 0f)
		{
			Dialog.Open("RankUp");
		}
	}

	private void SetUp()
	{
		this.img.fillAmount = (float)PlayerRank.current_amount / PlayerRank.target_amount;
		this.txt.text = PlayerRank.rank.ToString();
	}
}
