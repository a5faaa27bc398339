/*
 * Generic callback that receives a hit value of any type and the world point of the hit.
 */
using UnityEngine;

public delegate void HitAction< T >( T hit, Vector3 point );
