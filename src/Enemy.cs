/*
 * Spawns enemies at random cells of spawnArea and gives each one the shared targeting. Each
 * callback passed to randomCell returns false only when the nest cannot stack on the cell's block,
 * and true once something was spawned. Nests and breeders also get a short-lived spawn effect.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * A very basic AI that spawns units and creates nests
 * from time to time.
 */
public class Enemy : MonoBehaviour {

	public BuildingBlock nest;
	public Hunter breeder;
	public Hunter raider;
	public CellArea spawnArea;
	public GameObject spawnEffect;
	public CoordinatedTargeting targeting;
	public List<Nest> nests = new List<Nest>();

	public void spawnNest() {
		spawnArea.randomCell(delegate(Cell cell) {
			if (!nest.couldStackOn(cell.block)) return false;
			GameObject building = nest.buildOn(cell).gameObject;
			Nest targeter = building.GetComponentInChildren<Nest>();
			if (targeter != null) targeter.followInstructionsOf(targeting);
			effect(building.transform);
			return true;
		});
	}

	public void spawnBreeder() {
		spawnArea.randomCell(delegate(Cell cell) {		
			Hunter breederEnemy = Object.Instantiate(breeder, cell.position, Quaternion.identity) as Hunter;
			breederEnemy.followInstructionsOf(targeting);
			effect(breederEnemy.transform);
			return true;
		});
	}

	public void spawnRaider() {
		spawnArea.randomCell(delegate(Cell cell) {		
			// Raiders appear 3 units above the cell along this object's up axis and get no spawn
			// effect.
			Hunter raiderEnemy = Object.Instantiate(raider, cell.position + 3 * transform.up, Quaternion.identity) as Hunter;
			raiderEnemy.followInstructionsOf(targeting);
			return true;
		});
	}
	
	void effect(Transform effectTransform) {
		// The effect instance is destroyed 2 seconds after it is created.
		Object.Destroy(Object.Instantiate(spawnEffect, effectTransform.position, effectTransform.rotation), 2);
	}
}
