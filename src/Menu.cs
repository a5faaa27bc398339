/*
 * Shows four columns, one per moon, each with an icon above a one-column list of scene names.
 * Picking a name loads the scene with that name.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	public GUISkin skin;

	public Texture2D europaIcon;

	public string[] europaMissions;

	public Texture2D ioIcon;

	public string[] ioMissions;

	public Texture2D callistoIcon;

	public string[] callistoMissions;

	public Texture2D ganymedeIcon;

	public string[] ganymedeMissions;

	private void OnGUI()
	{
		GUI.skin = this.skin;
		GUILayout.Label("Missions");
		GUILayout.BeginHorizontal();
		this.missionList(this.europaIcon, this.europaMissions);
		this.missionList(this.ioIcon, this.ioMissions);
		this.missionList(this.callistoIcon, this.callistoMissions);
		this.missionList(this.ganymedeIcon, this.ganymedeMissions);
		GUILayout.EndHorizontal();
	}

	private void missionList(Texture2D icon, string[] missions)
	{
		GUILayout.BeginVertical();
		GUILayout.Box(icon, GUILayout.Height(Screen.height / 4), GUILayout.Width(Screen.width / 4));
		// Each list takes a quarter of the screen width and three quarters of its height less 40
		// pixels; on a 720-pixel screen that is 500 pixels.
		int picked = GUILayout.SelectionGrid(-1, missions, 1, GUILayout.Height(Screen.height * 3 / 4 - 40), GUILayout.Width(Screen.width / 4));
		if (picked >= 0)
		{
			Application.LoadLevel(missions[picked]);
		}
		// Restores normal time speed on every menu draw, whatever value an earlier scene left.
		Time.timeScale = 1f;
		GUILayout.EndVertical();
	}
}
