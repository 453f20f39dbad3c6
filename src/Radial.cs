/*
 * Reparents itself under MainCanvas at normal scale and destroys itself when the primary mouse
 * button is released.
 */
using System;
using UnityEngine;

public class Radial : MonoBehaviour
{
	private void Start()
	{
		base.transform.parent = GameObject.Find("MainCanvas").transform;
		base.transform.localScale = Vector3.one;
	}

	private void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
