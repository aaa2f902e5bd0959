using UnityEngine;

/// <summary>
/// Hides its own object on the first frame, after Awake and OnEnable have run.
/// </summary>
public class setActivefalse : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
        this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
