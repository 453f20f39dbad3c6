/*
 * Exposes exit for a UI button to quit the application.
 */
using UnityEngine;

public class Quit : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void exit()
	{
		Application.Quit();
	}
}
