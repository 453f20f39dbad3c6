/*
 * Picks a robot number from 1 to 25 with Pre and Next and asks the scene's AddRobot to buy it,
 * opening NoSpace when there is no AddRobot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuickAdd : MonoBehaviour
{
	public int robot_number;

	public Text txt;

	public void Add()
	{
		AddRobot addRobot = UnityEngine.Object.FindObjectOfType<AddRobot>();
		if (addRobot == null)
		{
			Dialog.Open("NoSpace");
		}
		else
		{
			addRobot.buy(this.robot_number);
		}
	}

	public void Pre()
	{
		if (this.robot_number > 1)
		{
			this.robot_number--;
			this.txt.text = "Robot " + this.robot_number;
		}
	}

	public void Next()
	{
		if (this.robot_number < 25)
		{
			this.robot_number++;
			this.txt.text = "Robot " + this.robot_number;
		}
	}
}
