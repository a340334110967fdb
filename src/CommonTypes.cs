/*
 * Shared contracts for the rest of the game: delegate signatures for asset loading, GUID and path
 * mapping, and tween and network callbacks, plus enums, small layout structs and interfaces that
 * other classes implement. None of these types holds state or runs logic. Each one only fixes a
 * shape that callers and implementers must agree on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Has the same signature as LoadAssetDelegate, but the two are distinct delegate types, so a value
/// of one can't be assigned to the other without wrapping it in a new delegate.
/// </summary>
public delegate UnityEngine.Object AssetLoaderDelegate(string path, Type type);

public delegate void BasketBallEvent(int arg1);

public delegate void BonusGameEventHandler(GameObject sender, BonusGameEvent ev);

/// <summary>
/// Values are given explicitly, so reordering or inserting members doesn't change the integer that
/// each existing member converts to.
/// </summary>
public enum ClubApplySetting {
	Auto = 0,
	Manual = 1,
	Closed = 2,
}

/// <summary>
/// A struct holding an array: copying the struct copies only the array reference, so every copy
/// shares and can change the same start_frame elements.
/// </summary>
public struct ExtraReelLayout {
	public int[] start_frame;
}

public delegate string GUIDFromPathDelegate(string guid);

public delegate string GetAssetPathDelegate(UnityEngine.Object asset);

public delegate void GymForceBarEvent(float DelayTime);

public delegate void HOTweenCallbackFun(HOTweenAnimEvent e);

public static class HorseCtrlDefine {
	/// <summary>
	/// A slash-separated chain of child names from a root down to one node, in the form that
	/// Transform.Find accepts for nested children.
	/// </summary>
	public const string HORSE_HEAD_ROAD = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Neck1/Bip001 Neck2/Bip001 Neck3/Bip001 Head/hp_top";
}

public interface IBonusGameEventButton {
	void OnPress();
}

public interface IBonusGameEventListener {
	void OnHandleBonusGameEvent(GameObject sender, BonusGameEvent ev);
}

public interface IClassicMask {
	string getPathMainMask();
	string getSlotGameName();
	string getPathOtherMask();
	void setMaterial(GameObject go_tag, GameObject go_other, GameObject go_mat);
}

/// <summary>
/// Lets an item sit in a doubly linked list by exposing its neighbours; ISpriteAnimatable carries
/// the same prev/next pair without using this interface.
/// </summary>
public interface IEZLinkedListItem<T> {
	T prev { get; set; }
	T next { get; set; }
}

public interface IGetFinalDiffZ {
	Dictionary<int, float> GetFinalDiffZ(int _spacMax, int specMin, int rankingCount);
}

public interface IGetFinalLine {
	void GetFinalLineCut(int _horseID);
	void SetReplayCutHorse();
}

public interface IHOTweener {
	/// <summary>
	/// A default argument declared on an interface applies only when the call is made through an
	/// IHOTweener reference; an implementer's own default applies to calls made through the
	/// concrete type.
	/// </summary>
	void play(bool forward = true);
	void restart();
}

public interface ISpriteAggregator {
	/// <summary>
	/// Takes the three path, GUID and load delegates declared in this file, so the mapping and
	/// loading functions come from the caller.
	/// </summary>
	void Aggregate(PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid);
	Texture2D[] SourceTextures { get; }
	CSpriteFrame[] SpriteFrames { get; }
	Material GetPackedMaterial(out string errString);
	CSpriteFrame DefaultFrame { get; }
	void SetUVs(Rect uvs);
	GameObject gameObject { get; }
	bool DoNotTrimImages { get; }
}

public interface ISpriteAnimatable {
	bool StepAnim(float time);
	ISpriteAnimatable prev { get; set; }
	ISpriteAnimatable next { get; set; }
}

public interface ISpriteMesh {
	SpriteRoot sprite { get; set; }
	Texture texture { get; }
	Material material { get; }
	Vector3[] vertices { get; }
	Vector2[] uvs { get; }
	Vector2[] uvs2 { get; }
	bool UseUV2 { get; set; }
	void Init();
	void UpdateVerts();
	void UpdateUVs();
	void UpdateColors(Color color);
	void Hide(bool tf);
	bool IsHidden();
}

public interface ISpritePackable {
	GameObject gameObject { get; }
	TextureAnim[] States { get; set; }
	SpriteRoot.ANCHOR_METHOD Anchor { get; }
	Color Color { get; set; }
	bool SupportsArbitraryAnimations { get; }
}

public interface IUseCamera {
	void SetCamera();
	void SetCamera(Camera c);
	Camera RenderCamera { get; set; }
}

public interface Icoinbank_limitedActivity {
	void test();
}

public interface Icoinbank_normal {
	void test();
}

public delegate UnityEngine.Object LoadAssetDelegate(string path, Type type);

public delegate void MdpCreateFun();

public delegate void MdpFinishFun();

/// <summary>
/// As with ClubApplySetting, the explicit values keep each member's integer fixed if members are
/// reordered.
/// </summary>
public enum MsgUniqueType {
	NORMAL = 0,
	TOURNAMENT = 1,
	TOURNAMENT_STAR = 2,
	BLACK_JACK_CHANGE_TABLE = 3,
	REWORD_GATHERINFOTMATION = 4,
	NOMONEY = 5,
}

public delegate void MyCallBack(object structObj, int nStructSize, byte[] bytesAddData);

public enum NguiEventType {
	None = 0,
	onHover = 1,
	onPress = 2,
	onClick = 3,
	onDoubleClick = 4,
	onSelect = 5,
	onDrag = 6,
	onDrop = 7,
	onInput = 8,
	onSubmit = 9,
	onTooltip = 10,
	onSelectionChange = 11,
}

public enum NguiInteractionType {
	None = 0,
	Button = 1,
	Checkbox = 2,
	ImageButton = 3,
	Input = 4,
	PopupList = 5,
	PopupMenu = 6,
	ScrollBar = 7,
	Slider = 8,
}

public struct NineSquareLayout {
	public int[] start_frame;
	public int starCount;
	public int bellCount;
}

public delegate string PathFromGUIDDelegate(string path);

public struct PrizeInfo {
	public int pos_index;
	public int prize_index;
}

public delegate void ResponseFun(TcpNet.FlashResponseBase prt);

public delegate void RewardCallbackFun(GameObject obj, ArrayList args);

public enum RewardType {
	TOURNAMENT = 0,
}

public delegate void StartPurchaseFun();
