using UnityEngine;

namespace Game.Core.Scene
{
	/// <summary>
	/// One lightmap of a scene: Far is the colour map, Near the direction map.
	/// </summary>
	[System.Serializable]
	public class LightmapTexture
	{
		public Texture2D Far;
		public Texture2D Near;
	}
}
