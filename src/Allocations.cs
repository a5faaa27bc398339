/*
 * Polls, once per repeat period of a SystemDelay added at start, how many loaded Unity objects
 * exist in total and of six asset and scene types, and shows the latest counts as plain labels on
 * every GUI pass.
 */
using UnityEngine;

public class Allocations : MonoBehaviour {
  Delay delay;

  int all;
  int audioClips;
  int meshes;
  int materials;
  int gameObjects;
  int components;
  int textures;

  void Start() {
    // The delay component is created here rather than assigned, so each Allocations object brings
    // its own timer.
    delay = gameObject.AddComponent<SystemDelay>();
    delay.repeat(1, delegate() {
      // FindObjectsOfTypeAll also counts assets and inactive or hidden objects, so these figures
      // can exceed what is visible in the scene.
      all = Resources.FindObjectsOfTypeAll(typeof(Object)).Length;
      audioClips = Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length;
      meshes = Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length;
      materials = Resources.FindObjectsOfTypeAll(typeof(Material)).Length;
      gameObjects = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length;
      components = Resources.FindObjectsOfTypeAll(typeof(Component)).Length;
      textures = Resources.FindObjectsOfTypeAll(typeof(Texture)).Length;
    });
  }

  void OnGUI() {
    GUILayout.Label("All " + all);
    GUILayout.Label("AudioClips " + audioClips);
    GUILayout.Label("Meshes " + meshes);
    GUILayout.Label("Materials " + materials);
    GUILayout.Label("GameObjects " + gameObjects);
    GUILayout.Label("Components " + components);
    GUILayout.Label("Textures " + textures);
  }
}
