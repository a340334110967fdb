/*
 * Runs the opening camera. Start finds the scene object and child cameras, then a coroutine plays
 * the start camera's "painting" animation for 3 s, starts the race through RacingMgr, waits 5.1 s
 * more, opens the gate animator and enables movement. Update then glides the start camera toward
 * Camera_Pos for up to 20 s.
 */
using UnityEngine;


public class CameraEvent : MonoBehaviour
{
    string clipName;
    public RacingMgr mgr;

    GameObject _cameraStartObj;
    GameObject _camerRacingObj;
    Transform _cameraPos;
    bool _isCameraMove;
    Animator _doorAni;

    GameObject _racingObj;

    Vector3 _cameraDistance = Vector3.zero;

    /// <summary>
    /// Seconds of glide left. Update subtracts frame time and stops moving at zero.
    /// </summary>
    float _stopCameraMoveTime = 20f;
    /// <summary>
    /// Grows by 0.16 per second, so the Slerp factor rises and the turn speeds up over time.
    /// </summary>
    float turnCameraTime = 0.15f;
    public float AnimationTime
    {
        set { this.GetComponent<Animation>()[clipName].time = value; }

        get { return this.GetComponent<Animation>()[clipName].time; }
    }

    void Awake()
    {
    }


    void Start()
    {
        if (_racingObj == null)
        {
            // Searched only when no scene object was assigned. A missing object makes the
            // following GetComponent throw.
            _racingObj = GameObject.Find("scene_c01(Clone)");
        }

        FindSceneObj();

        _doorAni = _racingObj.GetComponent<Animator>();

        StartCoroutine(PlayAniAndStartGame());
    }

    void Update()
    {
        if (_isCameraMove)
        {


            if (_stopCameraMoveTime > 0)
            {

                CameraMove();
                _stopCameraMoveTime -= 1 * Time.deltaTime;
            }
        }
    }

    public System.Collections.IEnumerator PlayAniAndStartGame()
    {
        _cameraStartObj.SetActive(true);

        Animator _camerAnitor = _cameraStartObj.GetComponent<Animator>();

        _camerAnitor.SetBool("painting", true);
        yield return new WaitForSeconds(3f);

        _camerAnitor.enabled = false;
        mgr.StartGame();
        yield return new WaitForSeconds(5.1f);
        _doorAni.SetBool("Open", true);
        _isCameraMove = true;
    }



    void FindSceneObj()
    {

        _cameraStartObj = this.transform.Find("cameraStart").gameObject;

        _camerRacingObj = this.transform.Find("Camera_Pos/cameraracing").gameObject;

        _camerRacingObj.SetActive(false);
        _cameraStartObj.SetActive(false);

        // Replaces any RacingMgr assigned in the inspector with the first one found in the scene.
        mgr = GameObject.FindObjectOfType<RacingMgr>();

        _cameraPos = this.transform.Find("Camera_Pos");

    }


    void CameraMove()
    {
        turnCameraTime += 0.16f * Time.deltaTime;

        // _cameraDistance is the velocity SmoothDamp carries between frames; with a 3 s smooth
        // time it closes most of the gap in a few seconds.
        _cameraStartObj.transform.position = Vector3.SmoothDamp(_cameraStartObj.transform.position, _cameraPos.position, ref _cameraDistance, 3f);
        _cameraStartObj.transform.rotation = Quaternion.Slerp(_cameraStartObj.transform.rotation, _cameraPos.rotation, turnCameraTime * Time.deltaTime);
    }

    void GetClipName()
    {
        clipName = this.GetComponent<Animation>().clip.name;
    }

    public void CameraStartMove()
    {
    }

    public void StopCamera()
    {
        this.GetComponent<Animation>().Stop();
    }

    public void StartRace(RacingMgr _mgr)
    {
        mgr = _mgr;
        this.GetComponent<Animation>().Play();
    }

}
