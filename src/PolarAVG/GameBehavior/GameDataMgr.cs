namespace PolarAVG.GameBehavior {
	using System.Collections.Generic;
	using UnityEngine;
	using PolarAVG.FloeBehavior;
	using PolarAVG.FloatingPlateBehavior;
	using PolarAVG.PointBehavior;
	using PolarAVG.ScoreBoardBehavior;
	using PolarAVG.SplashBehavior;

	/// <summary>
	/// Shared state of one PolarAVG round: the floes, floating plates and landing targets by name,
	/// the jump offsets, and the round's reward, score, board and hint objects.
	/// Floes are named floe_1 to floe_12 in columns of three; each column lands on the target that
	/// SetTerimal gives its floes.
	/// </summary>
	public sealed class GameDataMgr {

		private const int FLOE_COLUMN = 3;

		private static GameDataMgr _instance = null;

		private Dictionary<string, Floe> _floeMap = new Dictionary<string, Floe>();

		private Dictionary<string, FloatingPlate> _floatingPlateMap = new Dictionary<string, FloatingPlate>();

		//---浮冰名稱 -> 跳離後的目標 (浮動平台或岸邊)
		private Dictionary<string, object> _terimalMap = new Dictionary<string, object>();

		private cs_BonusRewardPolarAVG _reward = null;

		private PolarAVG.ScoreMoveBehavior.ScoreMove _scoreMove = null;

		private ScoreBoard _scoreBoard = null;

		private Splash _splash = null;

		private Point _point = null;

		//---玩家站在目標上的高度與水平偏移 (玩家起點在左岸 (-520, -110) 上方 (-590, 150))
		public float playerJumpFloeOffset = 150.0f;
		public float playerJump2FloatingPlateOffsetHeight = 150.0f;
		public float playerJump2FloatingPlateOffsetDis = -20.0f;
		public float playerJump2ShorsideOffsetHeight = 260.0f;
		public float playerJump2ShorsideOffsetDis = -70.0f;

		//---浮冰跳到浮動平台時, 場景捲動少於兩者距離的量
		public float floe2floatingPlateOffset = 150.0f;

		//---浮冰是否隨場景捲動
		public Dictionary<string, bool> scrollEnableMap = new Dictionary<string, bool>();

		//---浮動平台是否隨場景捲動 (與跳上它的浮冰相同)
		public Dictionary<string, bool> FloatingPlateScrollEnableMap = new Dictionary<string, bool>();

		#region Singleton
		public static GameDataMgr Instance {
			get {
				if (_instance == null)
					_instance = new GameDataMgr();
				return _instance;
			}
		}

		private GameDataMgr() {
		}
		#endregion

		#region Round
		/// <summary>
		/// Called once before the scene objects are built; forgets the objects of an earlier scene.
		/// </summary>
		public void OnInit() {
			_floeMap.Clear();
			_floatingPlateMap.Clear();
			_terimalMap.Clear();
			scrollEnableMap.Clear();
			FloatingPlateScrollEnableMap.Clear();
		}

		public void Init(cs_BonusRewardPolarAVG reward, PolarAVG.ScoreMoveBehavior.ScoreMove scoreMove, ScoreBoard scoreBoard, Splash splash, Point point) {
			_reward = reward;
			_scoreMove = scoreMove;
			_scoreBoard = scoreBoard;
			_splash = splash;
			_point = point;
			_point.Hide();
		}

		/// <summary>
		/// The first column can be picked.
		/// </summary>
		public void Play() {
			for (int i = 1; i <= FLOE_COLUMN; ++i) {
				Floe floe = GetFloe(FloeName(i));
				if (floe == null)
					continue;
				floe.SetColliderAct(true);
				floe.SetFloeColorActive(true);
			}
			ShowPoint();
		}

		public void Reset() {
			foreach (Floe floe in _floeMap.Values) {
				floe.Reset();
			}
			HidePoint();
		}
		#endregion

		#region Maps
		public void SetFloeMap(string name, Floe floe) {
			_floeMap[name] = floe;
			scrollEnableMap[name] = floe.ScrollEnable;

			FloatingPlate plate = GetTerimal(name) as FloatingPlate;
			if (plate != null)
				FloatingPlateScrollEnableMap[plate.Name] = floe.ScrollEnable;
		}

		public Dictionary<string, Floe> GetFloeMap() {
			return _floeMap;
		}

		public Floe GetFloe(string name) {
			Floe floe;
			_floeMap.TryGetValue(name, out floe);
			return floe;
		}

		public void SetFloatingPlateMap(string name, FloatingPlate floatingPlate) {
			_floatingPlateMap[name] = floatingPlate;
		}

		public void SetTerimal(string floeName, object target) {
			_terimalMap[floeName] = target;
		}

		public object GetTerimal(string floeName) {
			object target;
			_terimalMap.TryGetValue(floeName, out target);
			return target;
		}

		/// <summary>
		/// The other floes of the floe's column, the cracked ones first.
		/// </summary>
		public string[] GetFloeNearby(string floeName) {
			int first = (FloeIndex(floeName) - 1) / FLOE_COLUMN * FLOE_COLUMN + 1;
			List<string> cracked = new List<string>();
			List<string> whole = new List<string>();
			for (int i = first; i < first + FLOE_COLUMN; ++i) {
				string name = FloeName(i);
				if (name == floeName)
					continue;
				Floe floe = GetFloe(name);
				if (floe != null && floe.Crack)
					cracked.Add(name);
				else
					whole.Add(name);
			}
			cracked.AddRange(whole);
			return cracked.ToArray();
		}

		/// <summary>
		/// { whether any other floe of the column cracks, how many do }.
		/// </summary>
		public object[] GetFloeNearbyShake(string floeName) {
			int crackNum = 0;
			foreach (string name in GetFloeNearby(floeName)) {
				Floe floe = GetFloe(name);
				if (floe != null && floe.Crack)
					crackNum++;
			}
			return new object[] { crackNum > 0, crackNum };
		}

		/// <summary>
		/// The floes that can be reached from the plate: the column after the floes landing on it.
		/// </summary>
		public string[] GetFloatingPlateFloeNearby(string plateName) {
			int last = 0;
			foreach (KeyValuePair<string, object> item in _terimalMap) {
				FloatingPlate plate = item.Value as FloatingPlate;
				if (plate != null && plate.Name == plateName)
					last = Mathf.Max(last, FloeIndex(item.Key));
			}

			string[] floes = new string[FLOE_COLUMN];
			for (int i = 0; i < FLOE_COLUMN; ++i) {
				floes[i] = FloeName(last + 1 + i);
			}
			return floes;
		}

		private static string FloeName(int index) {
			return string.Format("floe_{0}", index);
		}

		private static int FloeIndex(string floeName) {
			return int.Parse(floeName.Substring(floeName.LastIndexOf('_') + 1));
		}
		#endregion

		#region Reward, score, hint, sound
		public int GetBonusRewardScriptResult() {
			return _reward.GetScriptResult;
		}

		/// <summary>
		/// The next score of the round (each landing takes one).
		/// </summary>
		public int GetBonusRewardFloeScore() {
			return _reward.GetFloeRewardScore();
		}

		public void ScoreMove(GameObject anchor, int score) {
			_scoreMove.Play(anchor, score);
		}

		public void ScoreBoardShow() {
			_scoreBoard.SetScore(_reward.GetCumScore);
		}

		public void ShowPoint() {
			_point.Show();
		}

		public void HidePoint() {
			_point.Hide();
		}

		/// <summary>
		/// Plays effect sound bonus_{id} (MusicDef).
		/// </summary>
		public void MusicPlay(int id) {
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", id), false);
		}
		#endregion
	}
}
