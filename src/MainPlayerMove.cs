/*
 * Walks the player sprite along a chapter's path of points after a stage clear. The walk runs from
 * the stop point of the previous stage to the stop point of the current stage. MainUIManager calls
 * moveSetting with the chapter's ButtonManager, which copies in its point, direction and stop
 * tables. moveStart then waits half a second, unparents the player and sets moveOn. Update steps
 * toward one point at a time and picks walk, down and up animations from the direction table. When
 * the walk ends it sets mainManager.bPlayerMove to 0 and reparents the player to the button set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainPlayerMove : MonoBehaviour
{
    public MainUIManager mainManager;

    public ButtonManager buttonSet;
    public Vector3[] movePointSet;
    public POSITION[] rotationSet;
    /// <summary>
    /// Index into movePointSet where each stage ends; entry s-1 belongs to stage s.
    /// </summary>
    public int[] stopPos;

    bool moveOn;
    Vector3 currentPos;

    private float speed = 1;

    int firstPosNum;
    int currentPosNum;
    int nextPosNum;

    /// <summary>
    /// Starts at 1, so an unassigned direction entry (0) matches no branch in the animation methods
    /// and plays nothing.
    /// </summary>
    public enum POSITION
    {
        RIGHT = 1,
        LEFT,
        UP,
        DOWN
    }

    // Start is called before the first frame update
    void Start()
    {
        mainManager = GameObject.Find("MainManager").GetComponent<MainUIManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if(moveOn)
        {
            currentPos = this.transform.position;

            // Runs while the target index has not passed nextPosNum; with stopPos {3, 7} and
            // currentStage 2 the target goes 3, 4, ..., 7 and the walk ends once it reaches 8.
            if (currentPosNum <= nextPosNum)
            {
                float step = speed * Time.deltaTime;

                transform.position = Vector3.MoveTowards(currentPos, movePointSet[currentPosNum], step);

                // Stage 1 has no previous stop and skips this; otherwise, while the target is
                // still the starting stop point, the player moves at half speed and the down
                // animation is played each frame.
                if (mainManager.currentStage - 1 != 0 && currentPosNum == stopPos[mainManager.currentStage - 2])
                {
                    speed = 0.5f;
                    downAni();
                }
                else if (currentPosNum < nextPosNum - 1 && currentPosNum > firstPosNum + 1)
                {
                    // Full speed returns only for targets strictly between firstPosNum + 1 and
                    // nextPosNum - 1; with 3 and 7 that is index 5 alone, so the slow speed
                    // carries over elsewhere.
                    speed = 1;
                }

                // MoveTowards returns the target exactly once it is within one step, so this exact
                // comparison does succeed.
                if (Vector3.Distance(movePointSet[currentPosNum], currentPos) == 0)
                {
                    // Arriving at index 0 happens only in stage 1. The point before the last stop
                    // plays the up animation unless currentStage is 11; in that case reaching the
                    // last stop plays wait_B instead.
                    if (currentPosNum == 0)
                    {
                        speed = 0.5f;
                        downAni();
                    }
                    else if (currentPosNum == nextPosNum - 1 && mainManager.currentStage != 11)
                    {
                        speed = 0.5f;
                        upAni();
                    }
                    else if (currentPosNum == nextPosNum && mainManager.currentStage == 11)
                    {
                        this.gameObject.GetComponent<Animator>().Play("wait_B");
                    }

                    currentPosNum++;

                    if (currentPosNum < nextPosNum)
                    {
                        if (currentPosNum > firstPosNum + 1)
                        {
                            // The walk clip restarts only when the direction changes between
                            // consecutive points, so a straight run keeps its current clip.
                            if (rotationSet[currentPosNum] != rotationSet[currentPosNum - 1])
                            {
                                walkAni();
                            }
                        }
                    }
                }
            }
            else
            {
                moveOn = false;
                mainManager.bPlayerMove = 0;
                this.gameObject.transform.SetParent(buttonSet.transform);
            }
        }
    }

    public void moveSetting(ButtonManager buttonSet)
    {
        // Clears the saved flag at once so reloading the map does not replay the same walk.
        PlayerPrefs.SetInt("PlayerMoveOn", 0);

        this.buttonSet = buttonSet;
        movePointSet = buttonSet.playerMovePoint;
        rotationSet = buttonSet.pos;
        stopPos = buttonSet.stopPoint;
        // currentStage 1 starts at index 0 and ends at stopPos[0]; currentStage 3 starts at
        // stopPos[1] and ends at stopPos[2].
        nextPosNum = stopPos[mainManager.currentStage - 1];

        if (mainManager.currentStage == 1)
        {
            firstPosNum = 0;
            currentPosNum = 0;

            this.transform.localPosition = movePointSet[0];
        }
        else
        {
            firstPosNum = stopPos[mainManager.currentStage - 2];
            currentPosNum = stopPos[mainManager.currentStage - 2];

            this.transform.localPosition = movePointSet[currentPosNum];
        }

        StartCoroutine(moveStart());
    }

    IEnumerator moveStart()
    {
        // During this delay the player stays parented to the button set; SetParent(null) then
        // keeps its world position so Update can take over.
        yield return new WaitForSeconds(0.5f);

        this.gameObject.transform.SetParent(null);
        moveOn = true;
    }

    void walkAni()
    {
        // Each animation method maps DOWN, UP, RIGHT and LEFT to the clip suffixes B, T, R and L,
        // using the direction of the current target point.
        if (rotationSet[currentPosNum] == POSITION.DOWN)
        {
            this.gameObject.GetComponent<Animator>().Play("walk_B");
        }
        else if(rotationSet[currentPosNum] == POSITION.UP)
        {
            this.gameObject.GetComponent<Animator>().Play("walk_T");
        }
        else if(rotationSet[currentPosNum] == POSITION.RIGHT)
        {
            this.gameObject.GetComponent<Animator>().Play("walk_R");
        }
        else if(rotationSet[currentPosNum] == POSITION.LEFT)
        {
            this.gameObject.GetComponent<Animator>().Play("walk_L");
        }
    }

    void downAni()
    {
        if (rotationSet[currentPosNum] == POSITION.DOWN)
        {
            this.gameObject.GetComponent<Animator>().Play("down_B");
        }
        else if (rotationSet[currentPosNum] == POSITION.UP)
        {
            this.gameObject.GetComponent<Animator>().Play("down_T");
        }
        else if (rotationSet[currentPosNum] == POSITION.RIGHT)
        {
            this.gameObject.GetComponent<Animator>().Play("down_R");
        }
        else if (rotationSet[currentPosNum] == POSITION.LEFT)
        {
            this.gameObject.GetComponent<Animator>().Play("down_L");
        }
    }

    void upAni()
    {
        if (rotationSet[currentPosNum] == POSITION.DOWN)
        {
            this.gameObject.GetComponent<Animator>().Play("up_B");
        }
        else if (rotationSet[currentPosNum] == POSITION.UP)
        {
            this.gameObject.GetComponent<Animator>().Play("up_T");
        }
        else if (rotationSet[currentPosNum] == POSITION.RIGHT)
        {
            this.gameObject.GetComponent<Animator>().Play("up_R");
        }
        else if (rotationSet[currentPosNum] == POSITION.LEFT)
        {
            this.gameObject.GetComponent<Animator>().Play("up_L");
        }
    }
}
