using UnityEngine;

public class LoadingManager : MonoBehaviour
{
    public Texture Spinner;

    private bool mChangeLevel = true;

    /// <summary>
    /// frees assets that are no longer referenced from memory.
    /// </summary>
    void Awake()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    void Start()
    {
        // frees assets that are not referenced from memory, this call is resource-intensive.
        Resources.UnloadUnusedAssets();
        
        // collect all garbage
        System.GC.Collect();
        
        // Low priority keeps the spinner animating while the next scene loads in the background.
        Application.backgroundLoadingPriority = ThreadPriority.Low;

        mChangeLevel = true;
    }

    void Update()
    {
        // The flag makes the async load start only once, on the first Update after Start.
        if (mChangeLevel)
        {
            LoadImageTargetsScene();
            mChangeLevel = false;
        }
    }


    void OnGUI()
    {
		Matrix4x4 svMatrix = GUI.matrix;

		// Angle grows 4 degrees per frame, so the spinner turns once every 90 frames.
		float angle = Time.frameCount * 4; 
		Rect AMpos = new Rect(Screen.width / 2f - Spinner.width / 2f, Screen.height / 2f - Spinner.height / 2f, Spinner.width,Spinner.height); 
		
		// rotate around pivot
		GUIUtility.RotateAroundPivot(angle, AMpos.center);
		
		GUI.DrawTexture(AMpos,Spinner);
		// Restoring the saved matrix keeps the rotation from affecting later GUI drawing.
		GUI.matrix = svMatrix;
    }

    void LoadImageTargetsScene()
    {
        Application.LoadLevelAsync(CardScreenManager.LScene);
    }
}
