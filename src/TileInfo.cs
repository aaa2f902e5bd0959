/*
 * Holds a grid tile's settings: whether it is road and which of its four sides are open. Start
 * copies the side flags into hidden fields and tileReset copies them back, restoring sides changed
 * during play. Non-road tiles hide their sprite in Awake.
 */
using UnityEngine;

public class TileInfo : MonoBehaviour
{
    public bool bRoad = false;

    public bool bUP = false;
    public bool bDOWN = false;
    public bool bLEFT = false;
    public bool bRIGHT = false;

    [HideInInspector]
    public bool upStat;
    [HideInInspector]
    public bool downStat;
    [HideInInspector]
    public bool leftStat;
    [HideInInspector]
    public bool rightStat;

    // Use this for initialization
    void Awake () {
        if (!bRoad && gameObject.GetComponent<SpriteRenderer>() != null)
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }
	
    void Start () {
        startStatSet();
    }

    // Update is called once per frame
    void Update () {
		
	}

    void startStatSet()
    {
        upStat = bUP;
        downStat = bDOWN;
        leftStat = bLEFT;
        rightStat = bRIGHT;
    }

    /// <summary>
    /// The saved copies come from Start, so calling this before Start has run sets every side to
    /// false.
    /// </summary>
    public void tileReset()
    {
        bUP = upStat;
        bDOWN = downStat;
        bLEFT = leftStat;
        bRIGHT = rightStat;
    }
}
