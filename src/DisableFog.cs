using UnityEngine;

public class DisableFog : MonoBehaviour {

    //turn this on if the scene that has the component attached has fog. if no fog in scene, turn off this boolean
    public bool doWeHaveFogInScene;

	// Use this for initialization
	void Start () {
		
	}
	
	
	
	/// <summary>
	/// Fog is off only while this camera renders. Afterwards it is set back to the flag, so other
	/// cameras keep scene fog.
	/// </summary>
	void OnPreRender(){
		 RenderSettings.fog = false;
	}

	void OnPostRender(){
		RenderSettings.fog = doWeHaveFogInScene;
	}
}
