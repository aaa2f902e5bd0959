/*
 * Toggles a still switch between on and off sprites and pulses its scale each time it is toggled.
 * On Start it detaches from its parent, and if another GhostStiller sits at exactly the same
 * position it destroys itself, first flipping that other one when it was marked for reset.
 * stillOnOff ignores calls while bSetting is true, and the pulse is a chain of coroutines tracked
 * in coAnimation so that a new toggle can stop the running one.
 */
using System.Collections;
using UnityEngine;

public class GhostStillObj : MonoBehaviour {

    public Sprite stillOnSpr;
    public Sprite stillOffSpr;
    
    

    bool bSetting;

    public bool bStillOn;

    GameObject[] objArr;
    /// <summary>
    /// Pulse bounds on local scale x: growth reverses above 3, and the pulse ends once the scale
    /// drops below 2.
    /// </summary>
    private int maxSize = 3;
    private int minSize = 2;
    private float aniSpeed = 50;

    bool bReset;

    private Coroutine coAnimation;
	// Use this for initialization
	void Start () {
        // Detaching keeps the world position, which the duplicate check below compares exactly.
        this.gameObject.transform.parent = null;

        objArr =GameObject.FindGameObjectsWithTag("GhostStiller");

        for(int i=0;i<objArr.Length;i++)
        {
            if(objArr[i]!=this.gameObject)
            {
                if(objArr[i].transform.position==this.transform.position)
                {
                    if(objArr[i].GetComponent<GhostStillObj>().bReset)
                    {
                        objArr[i].GetComponent<GhostStillObj>().bReset = false;
                        objArr[i].GetComponent<GhostStillObj>().endGameSetting();
                    }
                    // Destroy takes effect at the end of the frame, so the sprite setup below
                    // still runs for this object.
                    Destroy(this.gameObject);
                }
            }
        }

        

        if(bStillOn)
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = stillOnSpr;
        }
        else
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = stillOffSpr;
        }
    }
	
	public void stillOnOff()
    {
        if(!bSetting)
        {
            bSetting = true;
            StartCoroutine(_stillOnOff());
        }
    }

    private void endGameSetting()
    {
        if (!bSetting)
        {
            bSetting = true;
            if(bStillOn)
            {
                bStillOn = false;
                this.gameObject.GetComponent<SpriteRenderer>().sprite = stillOffSpr;
            }
            else
            {
                bStillOn = true;
                this.gameObject.GetComponent<SpriteRenderer>().sprite = stillOnSpr;
            }
            bSetting = false;
        }

    }

    IEnumerator _stillOnOff()
    {
        // Two frames pass before the flip, and bSetting stays true the whole time, so stillOnOff
        // calls in between are dropped.
        yield return null;
        yield return null;

        if(coAnimation!=null)
        {
            StopCoroutine(coAnimation);
        }

        // The pulse restarts from scale 2, growing, and any running pulse is stopped first.
        this.gameObject.transform.localScale = new Vector3(minSize, minSize, minSize);
        aniSpeed = 50;

        coAnimation =StartCoroutine(aniStart());

        SoundManager.Instance.playEFT(SoundManager.Instance.eft_touchStiller);

        if(bStillOn)
        {
            bStillOn = false;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = stillOffSpr;
        }
        else
        {
            bStillOn = true;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = stillOnSpr;
        }
        bSetting = false;
    }

    public void stillOff()
    {
        // bReset lets a duplicate that spawns later at this position flip this object through
        // endGameSetting.
        bReset = true;
        bStillOn = false;
        StartCoroutine(spriteSetting());
    }
    public void stillOffSprSetting()
    {
        this.gameObject.GetComponent<SpriteRenderer>().sprite = stillOffSpr;
    }
    IEnumerator spriteSetting()
    {
        // After one second the sprite follows bStillOn, which stillOff has just forced to false
        // unless something changed it in the meantime.
        yield return new WaitForSeconds(1f);

        if(!bStillOn)
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = stillOffSpr;
        }
        else
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = stillOnSpr;
        }
    }

    /// <summary>
    /// Each step changes the scale by aniSpeed times deltaTime, every 0.03 s; with deltaTime 1/60 a
    /// step is about 0.83, so the scale goes 2, 2.83, 3.67, reverses to 2.83, 2.0, 1.17, then snaps
    /// to 2 and stops.
    /// </summary>
    IEnumerator aniStart()
    {
        if (this.gameObject.transform.localScale.x >maxSize)
        {
            aniSpeed = -aniSpeed;

        }
        else if(this.gameObject.transform.localScale.x <minSize)
        {
            this.gameObject.transform.localScale = new Vector3(minSize, minSize, minSize);
            aniSpeed =50;
            yield break;
        }

        var ani = aniSpeed * Time.deltaTime;
        this.gameObject.transform.localScale +=new Vector3(ani, ani, ani);
        yield return new WaitForSeconds(0.03f);
        // Each step starts the next one and stores it, so stopping coAnimation stops whichever
        // step is current.
        coAnimation =StartCoroutine(aniStart());
    }
}
