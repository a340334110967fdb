using UnityEngine;

namespace Game.Core.Scene
{
	/// <summary>
	/// The render settings a race course scene brings with it (fog and lightmaps), applied when the course
	/// is loaded.
	/// </summary>
	public class SceneRenderSettingConfig : MonoBehaviour
	{
		public bool Fog;
		public Color FogColor;
		public FogMode FogMode;
		public float FogDensity;
		public float FogStartDistance;
		public float FogEndDistance;

		public LightmapsMode Mode;
		public LightmapTexture[] Textures = new LightmapTexture[0];
	}
}
