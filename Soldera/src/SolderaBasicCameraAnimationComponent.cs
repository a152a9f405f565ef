/*
 * Drives the intro camera. Awake forces landscape auto-rotation, builds and registers a camera
 * animation from start and end positions and interest points evaluated at time zero, and disables
 * a secondary CameraMultiplePositions camera. After twelve seconds it either loads the comm room
 * scene, or, when loadNextScene is false, switches rendering to the secondary camera and points
 * the billboard character and intro camera at it.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class SolderaBasicCameraAnimationComponent : SolderaAnimationComponent
{
    public Vector3 startPosition;
    public Vector3 endPosition;
    public Vector3 startInterest;
    public Vector3 endInterest;
    private SolderaBasicCameraAnimation animator;

    private CameraMultiplePositions secondaryCameraScript;

    public bool loadNextScene = true;

    void Awake()
    {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;


        init(0.0f);

	  	// Awake dereferences the result, so a CameraMultiplePositions object must exist in the
	  	// scene; its script and camera stay disabled until LoadSecondaryCamera runs.
	  	secondaryCameraScript = GameObject.FindObjectOfType<CameraMultiplePositions>();
		secondaryCameraScript.enabled = false;
        secondaryCameraScript.GetComponent<Camera>().enabled = false;


        if(loadNextScene)
        {
            StartCoroutine(LoadMenu());
        }else
        {
	      StartCoroutine(LoadSecondaryCamera());
        }
    }

	public override void init (float time)
	{
		// The animator is created once and reused; later calls only run create again with the
		// current fields and register it again.
		if(this.animator == null) {
			this.animator = new SolderaBasicCameraAnimation(this.GetInstanceID(), this.transform);	
		}
		this.animator.create(this.startTime, this.endTime, this.startPosition, this.endPosition, this.startInterest, this.endInterest);

		this.animator.evaluate(time);
		SolderaAnimationController.registerAnimation(this.animator);
	}

    IEnumerator LoadMenu()
    {
        yield return new WaitForSeconds(12.0f);

        SceneManager.GetInstance().LoadScene(SceneType.SceneTypeCommRoom, false);
    }
    
    IEnumerator LoadSecondaryCamera()
    {
        yield return new WaitForSeconds(12.0f);

        Debug.Log ("LoadSecondaryCamera");
        secondaryCameraScript.enabled = true;
		secondaryCameraScript.GetComponent<Camera>().enabled = true;
		GameObject.FindObjectOfType<BillboardCharacter>().billboardCamera = secondaryCameraScript.GetComponent<Camera>();
		GameObject.FindObjectOfType<IntroCamera>().mainCamera = secondaryCameraScript.GetComponent<Camera>();
        
        // The main camera is turned off only after the secondary one has been enabled and handed
        // to the billboard and intro camera.
        this.GetComponent<Camera>().enabled = false;
    }
}
