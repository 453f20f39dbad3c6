/*
 * Drives a mining robot's animation speed and reports its dig time. Speed starts at 1 + 0.2 × id,
 * so id 5 gives 2, and doubles while the Mine's boost2 is above zero. Upgrade briefly runs both
 * animators at 5 × numOfRec for 0.2 s before Resume restores the base speed. span_time adds up
 * physics time until InitTransport passes it, with the capacity, to Storage and resets it.
 */
using System;
using UnityEngine;

public class RobotControll : MonoBehaviour
{
	public Animator anim;

	public Animator anim2;

	public int id;

	public ParticleSystem ps;

	private bool busy;

	private float base_speed;

	private Mine m;

	private long capacity;

	private float span_time;

	private bool boosted;

	private void Start()
	{
		this.m = UnityEngine.Object.FindObjectOfType<Mine>();
		this.capacity = ItemPrice.RobotCapacity(this.id);
		this.base_speed = 1f + this.id * 0.2f;
		this.anim2 = base.GetComponent<Animator>();
		// Skips setting the base speed when Upgrade has already run before Start.
		if (this.busy)
		{
			return;
		}
		this.anim.speed = this.base_speed;
		base.GetComponent<Animator>().speed = this.anim.speed;
	}

	public void StartWalk()
	{
		this.ps.Stop();
		this.anim.enabled = true;
		this.anim.SetTrigger("walk");
	}

	public void StopWalk()
	{
		this.anim.enabled = false;
	}

	private void FixedUpdate()
	{
		this.span_time += Time.fixedDeltaTime;
	}

	public void InitTransport()
	{
		Truck.init();
		DailyQuest.AddDigg(this.id);
		Storage.AddDigg(this.span_time, this.capacity);
		this.span_time = 0f;
	}

	public void PlayPartical()
	{
		this.ps.Play();
	}

	public void Upgrade(int numOfRec)
	{
		// A zero or negative count leaves the speed unchanged.
		if (numOfRec <= 0)
		{
			return;
		}
		this.busy = true;
		this.anim.speed = 5 * numOfRec;
		this.anim2 = base.GetComponent<Animator>();
		this.anim2.speed = this.anim.speed;
		base.Invoke("Resume", 0.2f);
	}

	private void Update()
	{
		// Upgrade's burst takes priority over the boost until Resume.
		if (this.busy)
		{
			return;
		}
		if (this.m.boost2 > 0f)
		{
			if (!this.boosted)
			{
				this.boosted = true;
				this.anim.speed = this.base_speed * 2f;
				this.anim2.speed = this.anim.speed;
			}
		}
		else if (this.boosted)
		{
			this.boosted = false;
			this.anim.speed = this.base_speed;
			this.anim2.speed = this.anim.speed;
		}
	}

	private void Resume()
	{
		this.anim.speed = this.base_speed;
		this.anim2.speed = this.anim.speed;
		// Update doubles the speed again while the mine boost still runs.
		this.boosted = false;
		this.busy = false;
	}
}
