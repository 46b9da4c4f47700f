using UnityEngine;

public class CardScreenManager : MonoBehaviour {

	public Texture AMlogoBG;
	public Texture AMBtn1;

	private GUISkin mUISkin;
	private float iconWidth = 0; //icon square size


	public static string ABF_sID = "AR Photo Scan";

	public static string LScene = "U5-VirtualButtons";

	// Use this for initialization
	void Start () {
		
		mUISkin = Resources.Load("UserInterface/AM_Skins") as GUISkin;
	}

	void Awake(){
		// Awake runs before Start, so the saved ID replaces the default before any GUI pass.
		ABF_sID		= PlayerPrefs.GetString("ScanARID", ABF_sID);
	}

	void OnGUI () {
		GUI.skin = mUISkin;
		iconWidth 	= Screen.width/4;
		GUI.DrawTexture(new Rect(0,0, Screen.width,Screen.height),AMlogoBG, ScaleMode.StretchToFill,true,1);
		
		// Button is two icon widths wide and one tall, centred horizontally; with a 1080-wide
		// screen iconWidth is 270, so the button spans x 270 to 810.
		if (GUI.Button(new Rect(Screen.width/2-(iconWidth),Screen.height/2-(iconWidth*0.9f),iconWidth*2,iconWidth), AMBtn1)) {	
			PlayerPrefs.SetString("ScanARID",ABF_sID);
			// LoadingManager reads this static to decide which scene to load next.
			LScene = "U5-VirtualButtons";
			Application.LoadLevel("LoadingScene");	
		}

	}

}
