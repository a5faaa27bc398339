/*
 * Drives toward the target while the cargo is empty and toward the nest once loaded, showing the
 * cargo mesh only while loaded.
 */
using UnityEngine;

public class Raider : Hunter {
    public Drive drive;
    public Target nest;
    public PayloadBuffer cargo;
    public MeshRenderer cargoMesh;

    void Start () {
		// OnDestroy undoes this increment, including when the cap check destroys the raider.
		Performances.enemies++;
		if(Performances.tooManyEnemies()) {
            Destroy(gameObject);
        }
	}

    void FixedUpdate () {
        if (cargo.isEmpty()) {
            cargoMesh.enabled = false;
            drive.approach (target);
        } else {
            cargoMesh.enabled = true;
            drive.approach (nest);
        }
    }

    void OnDestroy(){
    	Performances.enemies--;
    }
}
