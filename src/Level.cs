/*
 * Runs one level. Each physics step it marks the level lost when any failure condition holds, or
 * won when all victory conditions hold. Each GUI pass it draws a status list in the bottom-left
 * corner, then either a corner menu button or a central window chosen by the menu, victory and
 * failure flags. While a window is open, the player's Finger sleeps and PlayerEye is disabled. A
 * win stores "OK" in PlayerPrefs under the level object's name, which Mission and MenuItem read
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level : MonoBehaviour
{
	public Scenario scenario;

	public List<MissionCondition> failureConditions = new List<MissionCondition>();

	public List<MissionCondition> victoryConditions = new List<MissionCondition>();

	public List<GUIContent> levelDescriptions = new List<GUIContent>();

	public Texture2D menuIcon;

	public Texture2D menuIconBackground;

	/// <summary>
	/// Starts true, so the level opens on its intro window with touch input asleep.
	/// </summary>
	private bool menuOpen = true;

	private bool victory;

	private bool failure;

	/// <summary>
	/// Shared by all three windows for their Restart and Quit buttons.
	/// </summary>
	private LevelLoader loader = new LevelLoader();

	/// <summary>
	/// Scroll offset of the intro window, kept across GUI passes so the scroll position persists.
	/// </summary>
	private Vector2 viewPosition;

	public GameObject player;

	public GUISkin skin;

	public bool showCredits;

	private Finger finger;

	private PlayerEye eyeMovement;

	private void Start()
	{
		this.finger = this.player.GetComponent<Finger>();
		this.eyeMovement = this.player.GetComponent<PlayerEye>();
	}

	private void FixedUpdate()
	{
		// Once won or lost, the result is fixed and the conditions are no longer checked.
		if (this.gameOver()) {
			return;
		}
		// Failure is checked before victory, so if both hold in the same step both flags get set,
		// and menuPane then shows the success window because it tests victory first.
		if (this.failureConditions.Any((MissionCondition condition) => condition.satisfied())) {
			this.loose();
		}
		// All is true on an empty list, so a level with no victory conditions is won on its first
		// physics step.
		if (this.victoryConditions.All((MissionCondition condition) => condition.satisfied())) {
			this.win();
		}
	}

	private void win()
	{
		this.victory = true;
		this.menuOpen = true;
		// The key is the level object's name; menu items compare this value with "OK" to mark the
		// mission done and to unlock items that require it.
		PlayerPrefs.SetString(base.name, "OK");
		PlayerPrefs.Save();
	}

	private void loose()
	{
		this.failure = true;
		this.menuOpen = true;
	}

	private bool gameOver()
	{
		return this.victory || this.failure;
	}

	private void OnGUI()
	{
		GUI.skin = this.skin;
		this.statusPane();
		this.menuPane();
	}

	private void conditionsPane()
	{
		foreach (MissionCondition condition in this.failureConditions)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(condition.description());
			GUILayout.FlexibleSpace();
			GUILayout.Label(new GUIContent(condition.text(), condition.texture()));
			GUILayout.EndHorizontal();
		}
		foreach (MissionCondition condition in this.victoryConditions)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(condition.description());
			GUILayout.FlexibleSpace();
			GUILayout.Label(new GUIContent(condition.text(), condition.texture()));
			GUILayout.EndHorizontal();
		}
		GUILayout.FlexibleSpace();
	}

	private void statusPane()
	{
		// One 48-pixel row per line, anchored to the bottom edge: with a scenario, two failure
		// conditions and one victory condition, the area is 4 × 48 = 192 pixels tall.
		int height = ((scenario ? 1 : 0) + this.failureConditions.Count + this.victoryConditions.Count) * 48;
		GUILayout.BeginArea(new Rect(0f, Screen.height - height, 300f, height));
		if (scenario)
		{
			GUILayout.Label(scenario.description());
		}
		foreach (MissionCondition condition in this.failureConditions)
		{
			GUILayout.Label(new GUIContent(condition.text(), condition.texture()));
		}
		foreach (MissionCondition condition in this.victoryConditions)
		{
			GUILayout.Label(new GUIContent(condition.text(), condition.texture()));
		}
		GUILayout.EndArea();
	}

	private void menuPane()
	{
		if (this.menuOpen)
		{
			// Repeats on every GUI pass while a window is open, keeping touch input asleep and the
			// eye frozen so play stops behind the window.
			this.finger.sleep();
			this.eyeMovement.enabled = false;
			if (this.victory)
			{
				this.victoryPane();
				return;
			}
			if (this.failure)
			{
				this.failurePane();
				return;
			}
			// Neither won nor lost: shows the intro window titled with the level's name.
			this.centralWindow(base.name, this.windowContents);
			return;
		}
		else
		{
			this.finger.awake();
			this.eyeMovement.enabled = true;
			GUI.Box(bottomRight(), this.menuIconBackground);
			// The button returns true only on the pass in which it is clicked, and that reopens
			// the window.
			this.menuOpen = GUI.Button(bottomRight(), this.menuIcon);
			return;
		}
	}

	private void victoryPane()
	{
		this.centralWindow("Success", this.successWindow);
	}

	private void failurePane()
	{
		this.centralWindow("Failure", this.failureWindow);
	}

	private void centralWindow(string title, GUI.WindowFunction window)
	{
		// The window fills the screen less a 50-pixel margin per side, capped at 960; on a 1280 ×
		// 720 screen it is 960 × 620, placed at (160, 50).
		int width = Mathf.Min(Screen.width - 100, 960);
		int height = Mathf.Min(Screen.height - 100, 960);
		int left = (Screen.width - width) / 2;
		int top = (Screen.height - height) / 2;
		Rect screenRect = new Rect(left, top, width, height);
		GUILayout.Window(0, screenRect, window, title);
	}

	private void successWindow(int id)
	{
		GUILayout.Space(Screen.height / 6);
		this.conditionsPane();
		string[] contents = new string[]
		{
			"Keep Building",
			"Quit"
		};
		// SelectionGrid with -1 highlights nothing and returns the index clicked on this pass, or
		// -1 when nothing was clicked.
		switch (GUILayout.SelectionGrid(-1, contents, 2, GUILayout.Height(80f)))
		{
		case 0:
			// Keep Building only closes the window; the victory flag stays set, so conditions are
			// not rechecked and the corner button reopens the success window.
			this.menuOpen = false;
			break;
		case 1:
			// With showCredits set, Quit goes to the scene named Mimas instead of the menu.
			if (this.showCredits) {
				this.loader.load("Mimas");
			} else {
				this.loader.loadMenu();
			}
			break;
		}
	}

	private void failureWindow(int id)
	{
		GUILayout.Space(Screen.height / 6);
		this.conditionsPane();
		string[] contents = new string[]
		{
			"Restart",
			"Quit"
		};
		switch (GUILayout.SelectionGrid(-1, contents, 2, GUILayout.Height(80f)))
		{
		case 0:
			this.loader.load(base.name);
			break;
		case 1:
			this.loader.loadMenu();
			break;
		}
	}

	private void windowContents(int id)
	{
		int height = Screen.height;
		GUILayout.Space(height / 6);
		this.viewPosition = GUILayout.BeginScrollView(this.viewPosition, GUILayout.Height(height / 2));
		// Adds the Finger's drag value to the scroll offset, so touch drags move the view.
		this.viewPosition += this.finger.drag();
		foreach (GUIContent description in this.levelDescriptions)
		{
			GUILayout.Label(description, GUILayout.Height(256f));
		}
		// An empty 40-pixel box separates the descriptions from the condition list.
		GUILayout.Box(string.Empty, GUILayout.Height(40f));
		this.conditionsPane();
		GUILayout.EndScrollView();
		GUILayout.FlexibleSpace();
		string[] contents = new string[]
		{
			"Restart",
			"Quit",
			"OK"
		};
		switch (GUILayout.SelectionGrid(-1, contents, 3, GUILayout.Height(80f)))
		{
		case 0:
			// Restart loads the scene named like the level object.
			this.loader.load(base.name);
			break;
		case 1:
			this.loader.loadMenu();
			break;
		case 2:
			this.menuOpen = false;
			break;
		}
	}

	private static Rect bottomRight()
	{
		// A 150-pixel square in the bottom-right corner; the box draws the background, and the
		// icon button sits on top of it.
		return new Rect(Screen.width - 150, Screen.height - 150, 150f, 150f);
	}
}
