/*
 * Shows a bridge in one of two sprite states and, once the scene has run a few frames, marks the
 * tile under it as a road open along one axis. Start flips the state once, then a coroutine waits
 * two frames and raycasts down to the tile; switches of the same colour call bridgeSetting to flip
 * it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BridgeObj : MonoBehaviour {

    public SwitchObj.OBJCOLOR bridgeColor;

    public Sprite bridgeOnSpr;
    public Sprite bridgeOffSpr;

    public bool bridgeOn;
    TileInfo tileRoadOn;

    public bool bHorizontal = true;

    // Use this for initialization
    void Start()
    {
        // Flips the inspector value at once, so a bridge set with bridgeOn true starts with it
        // false and shows bridgeOnSpr.
        bridgeSetting();
        StartCoroutine(tileSetting());
    }
    IEnumerator tileSetting()
    {
        yield return null;
        yield return null;
        RaycastHit hit;

        // Casts at most 3 units straight down; only a hit tagged Box gets the road flags, and
        // nothing in this class clears them later.
        if (Physics.Raycast(this.gameObject.transform.position, -Vector3.up, out hit, 3f))
        {
            if (hit.collider.tag == "Box")
            {
                tileRoadOn = hit.transform.gameObject.GetComponent<TileInfo>();
                tileRoadOn.bRoad = true;
                if (bHorizontal)
                {
                    tileRoadOn.leftStat = true;
                    tileRoadOn.rightStat = true;

                    tileRoadOn.bLEFT = true;
                    tileRoadOn.bRIGHT = true;
                }
                else if (!bHorizontal)
                {
                    tileRoadOn.upStat = true;
                    tileRoadOn.downStat = true;

                    tileRoadOn.bUP = true;
                    tileRoadOn.bDOWN = true;
                }
            }
        }
    }
 
    public void bridgeSetting()
    {
        // Each call flips bridgeOn: true becomes false with bridgeOnSpr at sorting order 0, and
        // false becomes true with bridgeOffSpr at order 1.
        if (bridgeOn)
        {
            bridgeOn = false;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = bridgeOnSpr;
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
        }
        else if (!bridgeOn)
        {
            bridgeOn = true;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = bridgeOffSpr;
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;
        }
    }
}
