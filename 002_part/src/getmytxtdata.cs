/*
 * Lays out the same pairs-of-entries grid as the downloaded list, but reads them from an assigned
 * TextAsset.
 */
using UnityEngine;

/* txt version */

public class getmytxtdata : MonoBehaviour 
{
	public TextAsset asset;
	
	private string [] datarr;
	private GUISkin mUISkin;
	
	private float iconWidth;
	private float labelHeight;
 	

	void Start() 
	{
		mUISkin = Resources.Load("UserInterface/ButtonSkins") as GUISkin;
		datarr=asset.text.Split(';');
	}
	
	void OnGUI(){
		GUI.skin = mUISkin;
		
		int column=0;
		int row = 0;
		
		iconWidth = (Screen.width-2.0f*30.0f)/4.0f;
		labelHeight=iconWidth/2; //half of iconWidth
		
		for(int i =0;i<datarr.Length-1;i++){
			
			// Every 8 entries, which is 4 pairs, start a new row. Each row takes one icon height
			// plus a half-height caption band.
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
