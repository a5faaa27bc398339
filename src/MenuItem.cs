/*
 * A menu entry is available when it has no required level or when PlayerPrefs holds "OK" under
 * that level's name.
 */
using System;
using UnityEngine;

public abstract class MenuItem : MonoBehaviour
{
	public string requiredLevel;

	public bool available()
	{
		return this.requiredLevel == null || this.requiredLevel.Length == 0 || "OK".Equals(PlayerPrefs.GetString(this.requiredLevel));
	}

	public abstract bool completed();

	public abstract void select();
}
