/*
 * Loads the scene named like this object; it counts as completed if PlayerPrefs held "OK" for that
 * name at start.
 */
using System;
using UnityEngine;

public class Mission : MenuItem
{
	private bool isComplete;

	private void Start()
	{
		this.isComplete = "OK".Equals(PlayerPrefs.GetString(base.name));
	}

	public override void select()
	{
		Application.LoadLevel(base.name);
	}

	public override bool completed()
	{
		return this.isComplete;
	}
}
