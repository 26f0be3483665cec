// Stand-in for the Standard Assets image effects (UnityStandardAssets.ImageEffects) and for
// VolumetricLines: components that keep the values the game sets; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Fisheye : MonoBehaviour
	{
		public float strengthY = 0.05f;
	}

	public class VignetteAndChromaticAberration : MonoBehaviour
	{
		public float axialAberration = 0.5f;
		public float blur;
	}
}

namespace VolumetricLines
{
	public class VolumetricLineBehavior : MonoBehaviour
	{
		public Color LineColor { get; set; }
		public float LineWidth { get; set; }
	}
}
