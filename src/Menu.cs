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
		GUILayout.Label("Missions", new GUILayoutOption[0]);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		this.missionList(this.europaIcon, this.europaMissions);
		this.missionList(this.ioIcon, this.ioMissions);
		this.missionList(this.callistoIcon, this.callistoMissions);
		this.missionList(this.ganymedeIcon, this.ganymedeMissions);
		GUILayout.EndHorizontal();
	}

	private void missionList(Texture2D icon, string[] missions)
	{
		GUILayout.BeginVertical(new GUILayoutOption[0]);
		GUILayout.Box(icon, new GUILayoutOption[]
		{
			GUILayout.Height((float)(Screen.height / 4)),
			GUILayout.Width((float)(Screen.width / 4))
		});
		// One column filling the space below the icon. A result of -1 means no mission was picked
		// this frame.
		int num = GUILayout.SelectionGrid(-1, missions, 1, new GUILayoutOption[]
		{
			GUILayout.Height((float)(Screen.height * 3 / 4 - 40)),
			GUILayout.Width((float)(Screen.width / 4))
		});
		if (num >= 0)
		{
			// Mission strings are loaded directly, so they must be scene names.
			Application.LoadLevel(missions[num]);
		}
		// Resets the time scale on every GUI pass, so the menu runs at normal speed.
		Time.timeScale = 1f;
		GUILayout.EndVertical();
	}
}
