/*
 * Draws a full-screen white GUITexture at 20% alpha for 0.02 s, then calls an optional ReplayReady
 * callback. FinalFlash also plays a shutter sound and calls its callback 0.4 s later.
 */
using UnityEngine;
using System.Collections;

public class CameraFlash : MonoBehaviour
{
    public GUITexture _sprite;

    public GUIText _text;

    private RacingSoundBase _racingSound;

    Color flashMax = new Color( 1, 1, 1, 0.2f );

    void Start()
    {
        _racingSound = Game.Core.Common.SingletonBase<Game.Core.Data.DataContainerManager>.Instance.GetRacingSound();
        _sprite.color = Color.clear;

        // A pixel inset offset by half the screen centers the texture on its position and
        // stretches it over the whole screen.
        _sprite.pixelInset = new Rect( Screen.width * -0.5f , Screen.height * -0.5f , Screen.width , Screen.height );

    }

    void Update()
    {
        
    }

    public void SetText( string _text )
    {
        this._text.text = _text;
    }

    public void StartFlash( RacingMgr.ReplayReady _replay )
    {        
        StartCoroutine( Flash( _replay ) );
    }

    IEnumerator Flash( RacingMgr.ReplayReady _replay )
    {

        _sprite.color = flashMax;
        yield return new WaitForSeconds( 0.02f );
        _sprite.color = Color.clear;

        // The callback is optional here; FinalFlash passes null so that only the flash runs.
        if( _replay != null )
        {
            _replay();
        }
    }

    public void FinalFlash( RacingMgr.ReplayReady _replay )
    {
        StartCoroutine( co_FinalFlash( _replay ) );
    }

    private IEnumerator co_FinalFlash( RacingMgr.ReplayReady _replay )
    {
        if( _racingSound != null )
        {
            _racingSound.PlayShutterSound();
        }

        StartFlash(null);
        yield return new WaitForSeconds(0.4f);
        _replay();
    }
}
