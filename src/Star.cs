/*
 * Holds only the Transform of a single star object.
 */
using UnityEngine;
using Random=UnityEngine.Random;
 
struct Star
{
	public Transform transform;
}
