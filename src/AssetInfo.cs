/*
 * Holds the GameObject references that make up one id's asset set, filled through one of several
 * init overloads that each set a different subset. Fields an overload does not assign keep
 * whatever they held before, or null on a fresh instance, so the overload chosen decides which
 * getters return something. The longest overload first delegates to the eleven-argument one, then
 * fills the auto-properties and copies six of them into the cs_main singleton, so that call
 * affects shared state and not only this object.
 */
using UnityEngine;

public class AssetInfo
{
    /// <summary>
    /// _id is exposed through id and is set by every init overload.
    /// </summary>
    private int _id;
    private GameObject _ui;
    private GameObject _fever;
    private GameObject _vipAnim;
    private GameObject _marioSlot;
    private GameObject _background;
    private GameObject _plate;
    private GameObject _prize;
    private GameObject _bonusGame;
    private GameObject _slotAnim;
    private GameObject _musicPatch;
    private GameObject _horseRacingMod;
    private GameObject _horseRacingStyle;

    /// <summary>
    /// These auto-properties are written only by the longest init overload; the other overloads
    /// leave them untouched.
    /// </summary>
    public GameObject getFreeSpinGame { get; private set; }
    public GameObject getPaytable { get; private set; }
    public GameObject getSlotPanalSideBar { get; private set; }

    public GameObject getParticleCoin { get; private set; }
    public GameObject getParticleOtherCoin { get; private set; }

    public GameObject getPanelMessageBigWin { get; private set; }
    public GameObject getPanelMessageMegaWin { get; private set; }
    public GameObject getPanelMessageJackpot { get; private set; }
    public GameObject getPanelFreeSpinEnd { get; private set; }
    public int id { get { return this._id; } }
    public GameObject getUi { get { return this._ui; } }
    public GameObject getFever { get { return this._fever; } }
    public GameObject getVipAnim { get { return this._vipAnim; } }
    public GameObject getMarioSlot { get { return this._marioSlot; } }
    public GameObject getBackground { get { return this._background; } }
    public GameObject getPlate { get { return this._plate; } }
    public GameObject getPrize { get { return this._prize; } }
    public GameObject getBonusGame { get { return this._bonusGame; } }
    public GameObject getSlotAnim { get { return this._slotAnim; } }
    public GameObject getMusicPatch {get {return this._musicPatch;} }
    public GameObject getHorseRacingMod {get {return this._horseRacingMod;}}
    public GameObject getHorseRacingStyle {get {return this._horseRacingStyle;}}
    /// <summary>
    /// Sets the base eight references without fever, marioSlot or slotAnim; on a reused instance
    /// those three keep their earlier values.
    /// </summary>
    public void init(int id, GameObject ui, GameObject vipAnim, GameObject background, GameObject plate, GameObject prize, GameObject bonusGame,GameObject musicPatch)
    {
        this._id = id;
        this._ui = ui;
        this._vipAnim = vipAnim;
        this._background = background;
        this._plate = plate;
        this._prize = prize;
        this._bonusGame = bonusGame;
        this._musicPatch = musicPatch;
    }

    /// <summary>
    /// Same as the overload above, plus fever.
    /// </summary>
    public void init(int id, GameObject ui,GameObject fever ,GameObject vipAnim, GameObject background, GameObject plate, GameObject prize, GameObject bonusGame,GameObject musicPatch)
    {
        this._id = id;
        this._ui = ui;
        this._fever = fever;
        this._vipAnim = vipAnim;
        this._background = background;
        this._plate = plate;
        this._prize = prize;
        this._bonusGame = bonusGame;
        this._musicPatch = musicPatch;
    }
    /// <summary>
    /// Adds marioSlot and slotAnim to the fever set; the longest overload builds on this one.
    /// </summary>
    public void init(int id, GameObject marioSlot, GameObject ui, GameObject fever, GameObject vipAnim, GameObject background, GameObject plate, GameObject prize, GameObject bonusGame, GameObject musicPatch, GameObject slotAnim)
    {
        this._id = id;
        this._marioSlot = marioSlot;
        this._ui = ui;
        this._fever = fever;
        this._vipAnim = vipAnim;
        this._background = background;
        this._plate = plate;
        this._prize = prize;
        this._bonusGame = bonusGame;
        this._musicPatch = musicPatch;
        this._slotAnim = slotAnim;
    }
    /// <summary>
    /// Sets only id, the two horse-racing objects and musicPatch, leaving every slot-related
    /// reference as it was.
    /// </summary>
    public void init(int id,GameObject horseRacingMod,GameObject horseRacingStyle,GameObject musicPatch)
    {
        this._id = id;
        this._horseRacingMod = horseRacingMod;
        this._horseRacingStyle = horseRacingStyle;
        this._musicPatch = musicPatch;
    }

	/// <summary>
	/// freeSpinGameGame has no default, so a call needs at least twelve arguments to reach this
	/// overload; each trailing argument left out becomes null.
	/// </summary>
	public void init(int id,
					 GameObject marioSlot,
					 GameObject ui,
					 GameObject fever,
					 GameObject vipAnim,
					 GameObject background,
					 GameObject plate,
					 GameObject prize,
					 GameObject bonusGame,
					 GameObject musicPatch,
					 GameObject slotAnim,
				     GameObject freeSpinGameGame,
				     GameObject paytableAtlas = null, 
				     GameObject slotPanalSideBar = null,
				     GameObject particleCoin = null, 
				     GameObject particleOtherCoin = null, 
				     GameObject panelMessageBigWin = null, 
				     GameObject panelMessageMegaWin = null, 
				     GameObject panelMessageJackPot = null, 
				     GameObject panelFreeSpinEnd = null)
	{
		// Reuses the eleven-argument overload to assign the backing fields before the extra
		// properties are set.
		this.init(id,
				  marioSlot,
				  ui,
				  fever,
				  vipAnim,
				  background,
				  plate,
				  prize,
				  bonusGame,
				  musicPatch,
				  slotAnim);

		this.getFreeSpinGame = freeSpinGameGame;
		this.getPaytable = paytableAtlas;
		this.getSlotPanalSideBar = slotPanalSideBar;
		this.getParticleCoin = particleCoin;
		this.getParticleOtherCoin = particleOtherCoin;
		this.getPanelMessageBigWin = panelMessageBigWin;
		this.getPanelMessageMegaWin = panelMessageMegaWin;
		this.getPanelMessageJackpot = panelMessageJackPot;
		this.getPanelFreeSpinEnd = panelFreeSpinEnd;

		// Passes these six values, null for any omitted optional argument, to the cs_main
		// singleton on every call, so cs_main sees whatever the most recent call of this overload
		// supplied.
		cs_main.getInstance.ParticleCoin = this.getParticleCoin;
		cs_main.getInstance.ParticleOtherCoin = this.getParticleOtherCoin;
		cs_main.getInstance.PanelMessageBigWin = this.getPanelMessageBigWin;
		cs_main.getInstance.PanelMessageMegaWin = this.getPanelMessageMegaWin;
		cs_main.getInstance.PanelMessageJackpot = this.getPanelMessageJackpot;
		cs_main.getInstance.PanelFreeSpinEnd = this.getPanelFreeSpinEnd;
	}
}
