using UnityEngine;

public class cs_MainCreat : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs in Awake so the main manager exists before any Start in the scene uses
    /// cs_main.getInstance.
    /// </summary>
    void Awake()
    {
        cs_main.Create();



    }
}
