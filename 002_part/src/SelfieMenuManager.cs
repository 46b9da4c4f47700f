/*
 * Draws three buttons along the bottom of the camera view. One switches between the back and front
 * Vuforia cameras, one saves a screenshot through ScreenshotManager, and one plays the audio of
 * each object whose DefaultTrackableEventHandler flag is set. ScreenshotManager's save events set
 * flags here.
 */
using UnityEngine;
using System.Collections;

public class SelfieMenuManager : MonoBehaviour {

	public Texture iconRotate; 
	public Texture iconCam; 
	public Texture iconMenu0; 
	public Texture iconMenu1;
	public Texture iconMenu2;
	
	private GUISkin mUISkin;
	private float iconWidth = 0; //icon square size
	
	
	private bool savedScreenshot = false;
	private bool savedExistingImage = false;
	
	private bool hideGUI = false;

	/// <summary>
	/// Starts true, so the first rotate press switches to the front camera.
	/// </summary>
	private bool  backCamera = true;


	void Start() 
	{
		// Handlers are added here and removed in OnDestroy.
		ScreenshotManager.ScreenshotFinishedSaving += ScreenshotSaved;
		ScreenshotManager.ImageFinishedSaving += ImageAssetSaved;
		hideGUI = false;
		mUISkin = Resources.Load("UserInterface/AM_Skins") as GUISkin;
	}

	void OnDestroy()
	{
		ScreenshotManager.ScreenshotFinishedSaving -= ScreenshotSaved;
		ScreenshotManager.ImageFinishedSaving -= ImageAssetSaved;
	}
	
	void OnGUI(){
		GUI.skin = mUISkin;
		// Each button is 0.8 of a fifth of the screen width: on a 1080-wide screen that is 172.8
		// pixels square, flush with the bottom edge.
		iconWidth 	= Screen.width/5;

		if ( !hideGUI )
		{
			// The rotate button starts 2.5 button widths in from the right, at x 648 on a
			// 1080-wide screen.
			if (GUI.Button(new Rect(Screen.width-(iconWidth*0.8f*2.5f),Screen.height-(iconWidth*0.8f),iconWidth*0.8f,iconWidth*0.8f),iconRotate)){

				if ( backCamera )
				{
					// The camera is stopped and de-initialised before Init with the new direction and
					// started again afterwards.
					Vuforia.CameraDevice.Instance.Stop();
					Vuforia.CameraDevice.Instance.Deinit();
					Vuforia.CameraDevice.Instance.Init(Vuforia.CameraDevice.CameraDirection.CAMERA_FRONT); 
					backCamera = false;
					Vuforia.CameraDevice.Instance.Start();
				}else{
					Vuforia.CameraDevice.Instance.Stop();		
					Vuforia.CameraDevice.Instance.Deinit();
					Vuforia.CameraDevice.Instance.Init(Vuforia.CameraDevice.CameraDirection.CAMERA_BACK); 
					backCamera = true;
					Vuforia.CameraDevice.Instance.Start();
				}
			}

			if (GUI.Button(new Rect(Screen.width/2-(iconWidth*0.8f/2),Screen.height-(iconWidth*0.8f),iconWidth*0.8f,iconWidth*0.8f),iconCam)){
				StartCoroutine(ScreenshotManager.Save("MyScreenshot", "ScreenshotApp", true));
				StartCoroutine(HideGUI());
			}
			
				// Starts 1.5 button widths from the left. Each flag is checked on its own, so
				// several clips can play together.
				if (GUI.Button(new Rect((iconWidth*0.8f)*1.5f,Screen.height-(iconWidth*0.8f),iconWidth*0.8f,iconWidth*0.8f),iconMenu2)){
				
				if(Vuforia.DefaultTrackableEventHandler.tm1){
					GameObject.Find("t11").GetComponent<AudioSource>().Play();

				}
				if(Vuforia.DefaultTrackableEventHandler.tm2){
					GameObject.Find("t21").GetComponent<AudioSource>().Play();
				} 
				if(Vuforia.DefaultTrackableEventHandler.tm3){
					GameObject.Find("t31").GetComponent<AudioSource>().Play();
				}
				if(Vuforia.DefaultTrackableEventHandler.tm4){
					GameObject.Find("t41").GetComponent<AudioSource>().Play();
				}
				if(Vuforia.DefaultTrackableEventHandler.tm5){
					GameObject.Find("t51").GetComponent<AudioSource>().Play();
				}
				if(Vuforia.DefaultTrackableEventHandler.tm6){
					GameObject.Find("t61").GetComponent<AudioSource>().Play();
				}
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Sets hideGUI before the first yield, so later OnGUI passes in this frame draw no buttons.
	/// The buttons return once WaitForEndOfFrame resumes.
	/// </summary>
	IEnumerator HideGUI()
	{
		hideGUI = true;
		
		yield return new WaitForEndOfFrame();
		
		hideGUI = false;
	}
	
	/// <summary>
	/// Handler for ScreenshotFinishedSaving: logs the reported path and records that the save
	/// finished.
	/// </summary>
	void ScreenshotSaved( string path ) 
	{
		Debug.Log("screenshot finished saving to " + path);
		savedScreenshot = true;
	}
	
	/// <summary>
	/// Handler for ImageFinishedSaving; only sets the flag and ignores the path.
	/// </summary>
	void ImageAssetSaved( string path ) 
	{
		savedExistingImage = true;
	}
}
