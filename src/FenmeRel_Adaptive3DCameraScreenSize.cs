using UnityEngine;

/// <summary>
/// Edit-mode border adapive, for 3D camera. this script should put on Camera gameObj.
/// </summary>

// for edit mode
[ExecuteInEditMode]

public class FenmeRel_Adaptive3DCameraScreenSize : MonoBehaviour
{
	public	Camera mainCamera;		//auto get

	public float suitableWidth;
	public float suitableHeight;
	
	public float from_orthographicSize = 1.0f;

	public float scale = 1.0f;
		
	
	void Awake()
	{
		mainCamera = GetComponent<Camera>();
		if (mainCamera != null)
			UpdateCameraMatrix();
	}
	
	
	// Use this for initialization
	void Start ()
	{
		UpdateCameraMatrix();
	}
	
	
	void Update ()
	{
	}
	
	
	/// <summary>
	/// call Update when screen size changed.
	/// </summary>
	public void UpdateCameraMatrix()
	{


		// Zero for either target dimension skips the update and avoids a division by zero.
		if(mainCamera && suitableWidth !=0 && suitableHeight !=0)
		{
			float screenAspectRatio = suitableWidth/suitableHeight;
			
			// Only screens narrower than the target enlarge the ortho size, keeping the full width
			// visible. For a 16:9 target on a 4:3 screen, scale is 1.777/1.333 = 1.333.
			if (mainCamera.aspect < screenAspectRatio)
				scale = screenAspectRatio/mainCamera.aspect;
			else 
				scale = 1.0f;

			{	
				mainCamera.orthographicSize = from_orthographicSize * ( scale );
			}
		}
	}
}
