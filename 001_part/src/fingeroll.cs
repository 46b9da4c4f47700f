using UnityEngine;

[System.Serializable]
public class fingeroll : MonoBehaviour 
{
	public float scaleFactor = 50;
	public float minZoom = .4f;
	public float maxZoom = 1.8f;

	void Update()
	{
		int validTouches = 0;
		
		// Go through all touches, and keep track of how many are actually touching the screen
		foreach( var touch in Input.touches ) {
			if( touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended ) {
				validTouches++;
			}
		}
		
		// One finger rotates the object
		if( Input.touchCount == 1 )
		{
			// deltaPosition is in pixels. With the ×5 factor, a 20 px swipe at 60 fps turns the
			// object about 1.7°, and a rightward swipe gives a negative angle.
			var touchDeltaPosition = Input.GetTouch(0).deltaPosition;
			// Then rotate our object depending on where the user swiped.
			transform.localRotation *= Quaternion.AngleAxis(-touchDeltaPosition.x * 5 * Time.deltaTime, Vector3.up); //rotate about Y axis
			
		}

		if(Input.touchCount == 2) {
 
        // Store both touches.
        Touch touchZero = Input.GetTouch(0);
        Touch touchOne = Input.GetTouch(1);
 
        // Scale depending on which finger is on the left of the screen.
        if(touchZero.position.x < touchOne.position.x) {   
        // Fingers moving apart sideways give a negative difference when the first finger is on the
        // left, so subtracting makes spreading enlarge the object. At the default scaleFactor of
        // 50, a 25 px difference changes each axis by 0.5.
        transform.localScale = new Vector3(transform.localScale.x -(touchZero.deltaPosition.x - touchOne.deltaPosition.x)/scaleFactor,transform.localScale.y -(touchZero.deltaPosition.x - touchOne.deltaPosition.x)/scaleFactor,transform.localScale.z -(touchZero.deltaPosition.x - touchOne.deltaPosition.x)/scaleFactor);                  
          
        }
 		// This mirrors the branch above for when the first finger is on the right. If both fingers
 		// share the same x, neither branch runs and the scale is unchanged.
 		if(touchZero.position.x > touchOne.position.x) {   
        transform.localScale = new Vector3(transform.localScale.x +(touchZero.deltaPosition.x - touchOne.deltaPosition.x)/scaleFactor,transform.localScale.y +(touchZero.deltaPosition.x - touchOne.deltaPosition.x)/scaleFactor,transform.localScale.z +(touchZero.deltaPosition.x - touchOne.deltaPosition.x)/scaleFactor);                  
          
        }
      

 		// Each axis is clamped on its own, so a scale that started non-uniform can come out
 		// non-uniform.
 		if(transform.localScale.x >maxZoom){
        transform.localScale =  new Vector3(maxZoom,transform.localScale.y,transform.localScale.z);                  
        }
        if(transform.localScale.y >maxZoom){
        transform.localScale =  new Vector3(transform.localScale.x,maxZoom,transform.localScale.z);                  
        }
        if(transform.localScale.z >maxZoom){
        transform.localScale =  new Vector3(transform.localScale.x,transform.localScale.y,maxZoom);                  
        }

        if(transform.localScale.x <minZoom){
        transform.localScale =  new Vector3(minZoom,transform.localScale.y,transform.localScale.z);                  
        }
        if(transform.localScale.y <minZoom){
        transform.localScale =  new Vector3(transform.localScale.x,minZoom,transform.localScale.z);                  
        }
        if(transform.localScale.z <minZoom){
        transform.localScale =  new Vector3(transform.localScale.x,transform.localScale.y,minZoom);                  
        }
}

}
}
