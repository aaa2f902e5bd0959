/*
 * Plays a two-part speech exchange between a sphinx and the player, turning the sphinx toward the
 * player first. Start reads which way the sphinx faces from the sign of its x scale and hides all
 * four message objects. talkStart may flip the sphinx, shift it one unit and mirror the messages,
 * then runs a timed coroutine that shows the sphinx's line followed by the player's. Once the
 * manager reports endGame, Update disables all four renderers every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SphinxEnemy : MonoBehaviour {

    bool rightObj;

    GamePlayManager gameManager;
    

    public GameObject sphinxMessage;
    public GameObject playerMessage;

    public GameObject sphinxMessageBox;
    public GameObject playerMessageBox;

	// Use this for initialization
	void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<GamePlayManager>();

        sphinxMessage.SetActive(false);
        playerMessage.SetActive(false);

        sphinxMessageBox.SetActive(false);
        playerMessageBox.SetActive(false);

        // A positive x scale leaves rightObj false; zero or negative sets it true.
        if (this.gameObject.transform.localScale.x >0)
        {
            rightObj = false;
        }
        else
        {
            rightObj = true;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Renderers are disabled rather than objects deactivated, so a talk coroutine still
        // running toggles active state without anything showing.
        if(gameManager.endGame)
        {
            sphinxMessage.GetComponent<SpriteRenderer>().enabled = false;
            playerMessage.GetComponent<SpriteRenderer>().enabled = false;

            sphinxMessageBox.GetComponent<SpriteRenderer>().enabled = false;
            playerMessageBox.GetComponent<SpriteRenderer>().enabled = false;
        }
	}
    public void talkStart(bool bRight)
    {
        // Only a mismatch flips the sphinx: a left-set one told bRight goes to scale -2 and moves
        // +1 on x, and a right-set one told not bRight goes to 2 and moves -1. rightObj keeps its
        // Start value, so each such call moves it another unit.
        if(!rightObj)
        {
            if(bRight)
            {
                this.gameObject.transform.localScale = new Vector3(-2, 2, 2);
                this.gameObject.transform.position += new Vector3(1, 0, 0);

                sphinxMessage.transform.localScale = new Vector3(-1, 1, 1);
                playerMessage.transform.localScale = new Vector3(-1, 1, 1);
            }
        }
        else if(rightObj)
        {
            if(bRight)
            {
                sphinxMessage.transform.localScale = new Vector3(-1, 1, 1);
                playerMessage.transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                this.gameObject.transform.localScale = new Vector3(2, 2, 2);
                this.gameObject.transform.position += new Vector3(-1, 0, 0);

                sphinxMessage.transform.localScale = new Vector3(1, 1, 1);
                playerMessage.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        StartCoroutine(_talkStart());
    }

    IEnumerator _talkStart()
    {
        // Timeline: the sphinx line shows from 0.5 s to 2 s and the player line from 2.5 s to 4 s;
        // a call made during a run starts a second coroutine alongside it.
        yield return new WaitForSeconds(0.5f);
        sphinxMessageBox.SetActive(true);
        sphinxMessage.SetActive(true);
        sphinxMessage.GetComponent<Animator>().Play("sphinx_talk");

        yield return new WaitForSeconds(1.5f);

        sphinxMessageBox.SetActive(false);
        sphinxMessage.SetActive(false);
        
        yield return new WaitForSeconds(0.5f);

        playerMessageBox.SetActive(true);
        playerMessage.SetActive(true);
        playerMessage.GetComponent<Animator>().Play("phantom_talk");

        yield return new WaitForSeconds(1.5f);
        playerMessageBox.SetActive(false);
        playerMessage.SetActive(false);
    }
}
