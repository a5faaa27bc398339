using UnityEngine;

public class CyclicFade : MonoBehaviour {

	Color originalColor;
	Color complementaryColor;
	float angle = 0;
	Renderer[] renderers;

	// Use this for initialization
	void Start () {
		// Only the colour of this object's own material is saved, and it is used later as the base
		// for every child renderer.
		originalColor = renderer.material.color;
		// With a squared sine as the weight, the colour swings between the original and white.
		complementaryColor = Color.white - originalColor;
		renderers = GetComponentsInChildren<Renderer>();
		// Starts disabled, so the pulse runs only when another script enables it.
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		angle += 0.02f;
		float intensity = Mathf.Sin(angle);
		setColor(originalColor + complementaryColor * intensity * intensity);
	}
	
	void OnDisable() {
		// Every renderer the pulse coloured gets the original colour back.
		setColor(originalColor);
		angle = 0;
	}
	 
	void setColor(Color color) {
		foreach (Renderer r in renderers) {
			r.material.color = color;
		}
	}
	
}
