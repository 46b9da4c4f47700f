/*
 * Downloads a semicolon-separated list and draws it as a grid of buttons with captions below.
 * Entries come in pairs: button text, then caption. Any button loads the loading scene.
 */
using UnityEngine;
using System.Collections;

/* PHP version */


public class getmyphpdata : MonoBehaviour  
{
 	public const string URL = "http://www.photo-list.example/selfie/";
	private string dataURL = "selfiedb.php";

	private string [] datarr;
	private string datastring;
	private GUISkin mUISkin;

	private float iconWidth;
	private float labelHeight;

 
	/// <summary>
	/// Runs as a coroutine, so OnGUI draws nothing until the download ends and sets datarr.
	/// </summary>
	IEnumerator Start() 
	{
		mUISkin = Resources.Load("UserInterface/ButtonSkins") as GUISkin;
 		dataURL = URL+dataURL;
		WWW datawww= new WWW(dataURL);
		yield return datawww;
		// A failed download leaves the list empty rather than showing its error text as entries.
		datastring = string.IsNullOrEmpty(datawww.error) ? datawww.text : "";
		datawww.Dispose();
		datarr=datastring.Split(';');
	}

	void OnGUI(){
		GUI.skin = mUISkin;

		if (datarr == null) return;

		int column=0;
		int row = 0;
		
		iconWidth = (Screen.width-2.0f*30.0f)/4.0f;
		labelHeight=iconWidth/2; //half of iconWidth

		// Stopping one short keeps datarr[i+1] in range and skips an empty entry after a trailing
		// ';'. Every 8 entries start a new row of four buttons.
		for(int i =0;i<datarr.Length-1;i++){
		
			if(i%8==0){ 
				row++; 
				column=0; 
			}
			if(i%2==0)
			{ 
				if (GUI.Button(new Rect(iconWidth*column+30.0f,iconWidth*(row-1)+30.0f+labelHeight*row,iconWidth,iconWidth),datarr[i])){
					Application.LoadLevel("LoadingScene");
				}
					
				GUI.Label(new Rect(iconWidth*column+30.0f,iconWidth*row+30.0f+labelHeight*row,iconWidth,iconWidth), datarr[i+1]);
				
				column++;
			}
		}
	}
}
