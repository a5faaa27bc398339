/*
 * Tags a game object with one of eight payload types.
 */
using System;
using UnityEngine;

public class Payload : MonoBehaviour
{
	public enum Type
	{
		Iron,
		Hydrocarbon,
		Steel,
		RareEarths,
		Superconductors,
		Silicates,
		PureSilicon,
		MegascaleCrystals
	}

	public Payload.Type type;
}
