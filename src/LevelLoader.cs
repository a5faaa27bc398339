/*
 * Loads a scene by name; loadMenu loads the scene named Menu.
 */
using UnityEngine;

public class LevelLoader
{
	private bool loading;

	public void load(string level)
	{
		if (this.loading) {
			return;
		}
		Application.LoadLevel(level);
	}

	public void loadMenu()
	{
		this.load("Menu");
	}
}
