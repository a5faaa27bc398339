/*
 * A menu label that, on Start, can spawn a base marker and a line connecting it to its parent's
 * centre. Each frame it shows or hides itself, its collider and those extras together, following
 * owner's active state and the item's availability. click activates the MenuItem and selects it.
 */
using UnityEngine;

[RequireComponent(typeof(MenuItem))]
public class FloatingLabel : MonoBehaviour {

	public MenuItem item;
	public Material lineMaterial;
	public Material successMaterial;
	private Transform center;
	public GameObject owner;
	public float baseRadius;
	public GameObject lineBase;
	public GameObject line;
	private GameObject baseInstance;
	private GameObject lineInstance;

	// Use this for initialization
	void Start () {
		if (center == null) {
			// center is private and starts unset, so it becomes the parent here.
			center = transform.parent;
		}
		
		if (lineBase != null) {
			Vector3 baseLineCenterDirection = (transform.position - center.position).normalized;
			// The base sits on the ray from center toward the label, baseRadius away: a label at
			// (3,0,4) from center with baseRadius 2 puts it at (1.2,0,1.6).
			Vector3 baseCenter = center.position + baseLineCenterDirection * baseRadius;
			baseInstance = Instantiate(lineBase, baseCenter, Quaternion.identity) as GameObject;
			baseInstance.transform.parent = transform.parent;
		}
		
		if (line != null) {
			lineInstance = Instantiate(line, center.position, Quaternion.identity) as GameObject;
			// The mesh runs from the label's local position to the parent origin; placing the
			// instance at center and parenting it keeps those coordinates aligned.
			lineInstance.GetComponent<MeshFilter>().mesh = Line.fromTo(transform.localPosition, Vector3.zero);
			lineInstance.transform.parent = transform.parent;
		}
		
		if (item.completed())
			GetComponent<MeshRenderer>().material = successMaterial;
	}
	
	// Update is called once per frame
	void Update () {
		// The collider is toggled along with the renderer, so a hidden label cannot receive
		// clicks.
		if (owner.activeSelf && item.available()) {
			renderer.enabled = true;
			collider.enabled = true;
			if (lineInstance)
				lineInstance.renderer.enabled = true;
			if (baseInstance)
				baseInstance.renderer.enabled = true;
		} else {
			renderer.enabled = false;
			collider.enabled = false;
			if (lineInstance)
				lineInstance.renderer.enabled = false;
			if (baseInstance)
				baseInstance.renderer.enabled = false;
		}
	}
	
	public void click() {
		item.gameObject.SetActive(true);
		item.select();
	}
}
