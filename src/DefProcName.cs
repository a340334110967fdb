namespace blackjackData
{
	/// <summary>
	/// Loader coroutines of cs_proc_manager.runScene.
	/// </summary>
	public class DefProcName
	{
		public const string LOAD_SCENE = "loadScene";
		public const string LOAD_SCENE_WITH_ASSETBUNDLE = "loadSceneWithAssetbundle";
	}
}
