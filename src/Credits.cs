/*
 * Plays an end-credits sequence. Start creates a tagged terrain object and starts a coroutine that
 * swaps the terrain and changes the caption every twelve seconds. OnGUI draws that caption at the
 * top of the screen, and it can leave for the menu through LevelLoader at any time; the coroutine
 * and OnGUI share only creditsText. loadTerrain keeps one Terrain component on the shared object
 * by destroying the previous one before adding the next. The last step hands the final terrain to
 * the construction layer and adds a LogoLevel that uses the same builder.
 */
using UnityEngine;
using System.Collections;

public class Credits : MonoBehaviour {

	public GUISkin creditsSkin;
	public Builder builder;
	public ConstructionLayer layer;

	private GameObject terrainObject;
	private Rect creditsPosition;
	private Rect quitButtonPosition;
	private string creditsText = "";
	private LevelLoader loader = new LevelLoader();
	
	void Start () {
		terrainObject = new GameObject("Terrain");
		// The tag lets other components locate this object with FindWithTag("Terrain").
		terrainObject.tag = "Terrain";
		// The builder is pointed at this layer before the coroutine runs, so the LogoLevel added
		// at the end builds on it.
		builder.constructionLayer = layer;
		terrainObject.transform.position = new Vector3(-50, -1, -50);
		// Both rectangles are computed once from the screen size at Start, so a later resolution
		// change does not move them.
		creditsPosition = new Rect(0, 0, Screen.width, 40);
		quitButtonPosition = new Rect(0, Screen.height - 40, Screen.width, 40);
		StartCoroutine(loadTerrains());
	}
	
	void OnGUI() {
		// GUI.skin is global to the GUI pass, so it is set again on every OnGUI call.
		GUI.skin = creditsSkin;
		GUI.Label(creditsPosition, creditsText);
		if (GUI.Button(quitButtonPosition, "Back to Jupiter")) {
			loader.loadMenu();
		}
	}
	
	IEnumerator loadTerrains()
	{
		// Used as seconds for WaitForSeconds, so each slide lasts 12 seconds.
		int frame = 12;
		
		Terrain terrain = loadTerrain("SerapisTerrain");
		creditsText = "Ganymede"; yield return new WaitForSeconds(frame);

		terrain = loadTerrain("MysiaSulciTerrain", terrain);
		creditsText = "Game Design : Alex Morgan"; yield return new WaitForSeconds(frame);

		terrain = loadTerrain("TerahCatenaTerrain", terrain);
		creditsText = "Original Inspiration and Crazy Names : Sam Rivers"; yield return new WaitForSeconds(frame);

		terrain = loadTerrain("NahHunteTerrain", terrain);
		creditsText = "\"Shouldn't Turrets Roll On Conveyors?\" : Jamie Rivers"; yield return new WaitForSeconds(frame);

		terrain = loadTerrain("TiamatSulcusTerrain", terrain);
		creditsText = "Software Development : Alex Morgan"; yield return new WaitForSeconds(frame);

		terrain = loadTerrain("ValhallaRimTerrain", terrain);
		creditsText = "Sound Effects : Alex Morgan"; yield return new WaitForSeconds(frame);
		
		terrain = loadTerrain("GipulCatenaTerrain", terrain);
		creditsText = "Level Design : Alex Morgan again"; yield return new WaitForSeconds(frame);
		
		terrain = loadTerrain("TindrCraterTerrain", terrain);
		creditsText = "Textures : still Alex Morgan"; yield return new WaitForSeconds(frame);
		
		terrain = loadTerrain("AsgardBasinTerrain", terrain);
		creditsText = "3D Models : Guess who? It's easy..."; yield return new WaitForSeconds(frame);

		terrain = loadTerrain("CallistoRoboticsTerrain", terrain);
		creditsText = "Testing : Chris Lane and Pat Doyle"; yield return new WaitForSeconds(frame);

		terrain = loadTerrain("DanubePlanumTerrain", terrain);
		creditsText = "Thanks a lot to NASA : the Galileans public domain textures are great!"; yield return new WaitForSeconds(frame);
		
		terrain = loadTerrain("EuboeaMontesTerrain", terrain);
		creditsText = "Thanks to Unity, such a cool tool"; yield return new WaitForSeconds(frame);
		
		terrain = loadTerrain("PrometheusCoreTerrain", terrain);
		creditsText = "Thanks to the extension object pattern and the isolation of identity"; yield return new WaitForSeconds(frame);
		
		terrain = loadTerrain("LokiPateraTerrain", terrain);
		// An empty caption also carries over to the next two slides, which do not change
		// creditsText.
		creditsText = ""; yield return new WaitForSeconds(frame);

		terrain = loadTerrain("IoRocketryTerrain", terrain); yield return new WaitForSeconds(frame);
		
		terrain = loadTerrain("IkaLabyrinthusTerrain", terrain); yield return new WaitForSeconds(frame);
		
		terrain = loadTerrain("NemoChasmaTerrain", terrain);
		creditsText = "Special Thanks To : Jo & Max"; yield return new WaitForSeconds(frame);

		terrain = loadTerrain("UlyssesMonsTerrain", terrain);
		creditsText = ""; yield return new WaitForSeconds(frame);

		terrain = loadTerrain("EuropaBridgeTerrain", terrain); yield return new WaitForSeconds(frame);

		// No wait follows this step, so the coroutine ends and this caption stays on screen.
		terrain = loadTerrain("TiamatSulcusTerrain", terrain);
		creditsText = "Thanks a lot for playing Ganymede! Hope you had fun";
		// The construction layer gets the last terrain loaded, and LogoLevel receives the builder
		// that already targets that layer.
		layer.terrain = terrain;
		var logo = gameObject.AddComponent<LogoLevel>();
		logo.b = builder;
	}
	
	Terrain loadTerrain(string terrainName, Terrain oldTerrain = null) {
		// Destroying the component removes only the Terrain, not terrainObject, so the replacement
		// is added to the same tagged object.
		if (oldTerrain != null) Destroy(oldTerrain);
		Terrain terrain = terrainObject.AddComponent<Terrain>();
		// The asset is looked up under a Terrains folder in Resources; Resources.Load returns null
		// if nothing matches.
		terrain.terrainData = (TerrainData)Resources.Load("Terrains/" + terrainName);
		return terrain;
	}
}
