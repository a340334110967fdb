
/*
 * Names data containers as string constants and lists three of them in dataContainers. SIGN,
 * ACC_CONTAINER and GAMBLE_SOUND are defined but left out of that array.
 */
namespace Game.Data
{
	/// <summary>
	/// data container 集中管理 只有這裡可以動全局 靜態變數
	/// </summary>
	public static class dataContainerDefine
	{
        /// <summary>
        /// The array can name constants declared further down because const values are fixed at
        /// compile time.
        /// </summary>
        public static string[] dataContainers = new string[]
        {
            RACING, RACING_SOUND_ENGLISH, RACING_SOUND_TAIWAN
        };


		public const string SIGN 			= "SignContainer";
		public const string RACING 			= "RacingData";
		public const string ACC_CONTAINER	= "AccContainer";

		public const string GAMBLE_SOUND	= "GambleSound";
		public const string RACING_SOUND_ENGLISH	= "RacingSoundEnglish";
		public const string RACING_SOUND_TAIWAN		= "RacingSoundTaiwan";

	}


}
