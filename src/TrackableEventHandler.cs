/*
 * Responds to AR target tracking. While the target is seen it shows its child renderers, fades in
 * a tinted model, emits particles and plays a sound, and after a hold period it loads the guitar
 * scene. okWait sits at 240 while idle; Update nudges it just below 240 once tracking is on, and
 * it then falls by 60 per second. Losing the target before okWait reaches 120 resets everything;
 * after that point the scene change still goes ahead.
 */
using UnityEngine;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class TrackableEventHandler : MonoBehaviour,
                                     ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES
 
    private TrackableBehaviour mTrackableBehaviour;

	public GameObject coke;
	public ParticleEmitter part;
	public bool onTrack = false;
	public GUITexture ar_ok;
	public GUITexture ar_ok_r;
	public GUITexture ar_center;
	public string guitarScene = "GuitarScene";
	
	/// <summary>
	/// 240 means not started. At 60 per second the full run takes about four seconds and passes 120
	/// after about two.
	/// </summary>
	private float okWait = 240.0f;
	/// <summary>
	/// Frames at scene start during which detections start nothing.
	/// </summary>
	private int openWait = 20;
	
	/// <summary>
	/// Alpha starts at 0 and is raised toward 0.6 while the countdown runs.
	/// </summary>
	public Color baseColor = new Color(0.5f,0.5f,0.5f,0);
	
	public AudioClip ResultSource;

    #endregion // PRIVATE_MEMBER_VARIABLES
 
 
    #region UNITY_MONOBEHAVIOUR_METHODS
    
    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }

        // Child renderers stay hidden until the target is actually found.
        OnTrackingLost();
		
		coke.renderer.material.SetColor("_TintColor", baseColor);
		part.emit = false;
		okWait = 240.0f;
    }
	void Update()
	{
		if (openWait <= 0) {
			// This single decrement only starts the countdown; the test for 240 or more keeps it
			// from running twice.
			if (onTrack == true && okWait >= 240.0f) {
				okWait--;
			}
		} else {
			openWait--;
		}
		
		if (okWait < 240.0f) {
			// Alpha rises by about 0.6 per second and is capped at 0.6, so full tint takes roughly
			// one second.
			baseColor.a += 0.59999996f * Time.deltaTime;
			if (baseColor.a > 0.6f) baseColor.a = 0.6f;
			coke.renderer.material.SetColor("_TintColor", baseColor);
			
			if (okWait > 0) {
				okWait -= 60.0f * Time.deltaTime;
				// At 120 or below, AlertWin.getOsVer picks the upright or reversed confirmation
				// image, as testGUI does, and the center marker is hidden.
				if (okWait <= 120.0f) {
					if (AlertWin.getOsVer() > 8) {
						ar_ok.enabled = true;
						ar_ok_r.enabled = false;
					} else {
						ar_ok.enabled = false;
						ar_ok_r.enabled = true;
					}
					ar_center.enabled = false;
				}
			} else {
				Application.LoadLevel(guitarScene);
			}
		}
		
	}

    #endregion // UNITY_MONOBEHAVIOUR_METHODS
	
	#region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {
            OnTrackingFound();
			// A detection during the opening wait only shows the renderers. onTrack stays false,
			// so a later state change is needed to start the countdown.
			if (openWait <= 0) {
				onTrack = true;
				baseColor.a = 0.0f;
				coke.renderer.material.SetColor("_TintColor", baseColor);
				part.emit = true;
				audio.PlayOneShot(ResultSource);
			}
        }
        else
        {
            OnTrackingLost();
			// Once okWait is 120 or below a loss no longer resets, so the countdown runs on to the
			// scene change.
			if (okWait > 120.0f) {
				okWait = 240.0f;
				onTrack = false;
				baseColor.a = 0.0f;
				part.emit = false;
				ar_ok.enabled = false;
				ar_ok_r.enabled = false;
				ar_center.enabled = true;
			}
        }
    }
	
	#endregion // PUBLIC_METHODS

 
    #region PRIVATE_METHODS

    private void OnTrackingFound()
    {
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();

        foreach (Renderer component in rendererComponents)
        {
            component.enabled = true;
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }


    private void OnTrackingLost()
    {
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();

        foreach (Renderer component in rendererComponents)
        {
            component.enabled = false;
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }
    #endregion // PRIVATE_METHODS
}
