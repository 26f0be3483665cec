/*
 * Shared tag, layer and file-name strings that other code uses by name, so they must match the
 * project's tag and layer setup.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
	public const string TAG_FRIEND = "Friend";
	public const string TAG_FOE = "Foe";
	public const string LAYER_ENTITIES = "Entities";
	public const string LAYER_BULLETS = "Bullets";

	public const string HIGH_SCORE_FILE_NAME = "score";
}
