/*
 * Base for level goals: each reports whether it is satisfied, along with a text, a description and
 * an icon.
 */
using UnityEngine;

public abstract class MissionCondition : MonoBehaviour
{
	public Texture2D icon;

	public abstract bool satisfied();

	public abstract string text();

	public abstract string description();

	public Texture2D texture()
	{
		return this.icon;
	}
}
