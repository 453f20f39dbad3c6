/*
 * Shows a reward slot in one of three states. State 0 dims it with no marker, 1 dims it and shows
 * the available marker, and 2 uses the on colour with no marker. Any other value leaves it
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardItem : MonoBehaviour
{
	public Image background;

	public GameObject available;

	public Text reawrd_amount;

	public int state;

	public Color color_off;

	public Color color_on;

	private void Start()
	{
		this.ChangeState();
	}

	private void Update()
	{
	}

	public void ChangeState()
	{
		switch (this.state)
		{
		case 0:
			this.background.color = this.color_off;
			this.available.SetActive(false);
			break;
		case 1:
			this.background.color = this.color_off;
			this.available.SetActive(true);
			break;
		case 2:
			this.background.color = this.color_on;
			this.available.SetActive(false);
			break;
		}
	}
}
