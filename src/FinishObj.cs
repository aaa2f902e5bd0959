/*
 * Drives a finish marker from the manager's flags. Its collider stays off until the manager
 * reports the game has started, and its sprite is swapped once, when the manager raises
 * bChangeFinishSpr, using the manager's finishChangeSpr entry for this marker's direction.
 */
using UnityEngine;

public class FinishObj : MonoBehaviour {

    public enum FINISHDIRECTION
    {
        LEFT=1,
        RIGHT,
        UP,
        DOWN
    }

    public enum FINISHCOLOR
    {
        BLACK=1,
        RED,
        BLUE,
        PURPLE
    }
    public FINISHDIRECTION direction = FINISHDIRECTION.UP;
    public FINISHCOLOR finishColor = FINISHCOLOR.BLACK;

    Vector3 finishPosition;

    GamePlayManager gameManager;

    public SpriteRenderer imageObj;

    /// <summary>
    /// Local latch so the sprite swap runs once, even while the manager flag stays set on every
    /// later frame.
    /// </summary>
    bool bChangeFinishSpr;
	// Use this for initialization
	void Start () {
        // Needs a scene object named GameManager carrying a GamePlayManager, since Update reads it
        // every frame.
        gameManager = GameObject.Find("GameManager").GetComponent<GamePlayManager>();
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        // The collider is switched on while the game runs; nothing here turns it off again.
        if (gameManager.gameStart)
        {
            if(!this.gameObject.GetComponent<BoxCollider>().enabled)
            {
                this.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }

        if(gameManager.bChangeFinishSpr)
        {
            if(!bChangeFinishSpr)
            {
                bChangeFinishSpr = true;
                // LEFT, RIGHT, UP and DOWN map to indices 0 to 3, so finishChangeSpr needs four
                // entries; for example UP uses index 2.
                if (direction == FINISHDIRECTION.LEFT)
                {
                    imageObj.sprite = gameManager.finishChangeSpr[0];
                }
                else if (direction == FINISHDIRECTION.RIGHT)
                {
                    imageObj.sprite = gameManager.finishChangeSpr[1];
                }
                else if (direction == FINISHDIRECTION.UP)
                {
                    imageObj.sprite = gameManager.finishChangeSpr[2];
                }
                else if (direction == FINISHDIRECTION.DOWN)
                {
                    imageObj.sprite = gameManager.finishChangeSpr[3];
                }
            }
        }

	}
}
