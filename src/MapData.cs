/*
 * Holds inspector-assigned arrays of map and object GameObjects for chapters 1 to 12, and keeps
 * its own GameObject alive across scene loads.
 */
using UnityEngine;

public class MapData : MonoBehaviour {

    

    public GameObject[] chapter1Maps;
    public GameObject[] chapter1Objs;

    public GameObject[] chapter2Maps;
    public GameObject[] chapter2Objs;
    public GameObject[] chapter3Maps;
    public GameObject[] chapter3Objs;

    public GameObject[] chapter4Maps;
    public GameObject[] chapter4Objs;
    public GameObject[] chapter5Maps;
    public GameObject[] chapter5Objs;
    public GameObject[] chapter6Maps;
    public GameObject[] chapter6Objs;
    public GameObject[] chapter7Maps;
    public GameObject[] chapter7Objs;
    public GameObject[] chapter8Maps;
    public GameObject[] chapter8Objs;
    public GameObject[] chapter9Maps;
    public GameObject[] chapter9Objs;
    public GameObject[] chapter10Maps;
    public GameObject[] chapter10Objs;
    public GameObject[] chapter11Maps;
    public GameObject[] chapter11Objs;
    public GameObject[] chapter12Maps;
    public GameObject[] chapter12Objs;
    // Use this for initialization
    void Awake () {
        // DontDestroyOnLoad applies to root objects, and nothing here checks for an existing copy
        // when this scene loads again.
        DontDestroyOnLoad(this.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
