/*
 * Shows a chapter's stage buttons with sprites chosen from saved progress in PlayerPrefs, then
 * marks the player's furthest-reached stage in that chapter with the next-stage sprite.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour {

    public Sprite clearBtn;
    public Sprite unClearBtn;
    public Sprite skipBtn;
    public Sprite nextStageBtn;
    public GameObject[] Btn;
    public int chapterNum = 1;

    public Vector3[] playerMovePoint;
    public int[] stopPoint;

    public MainPlayerMove.POSITION[] pos;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {

	}

    public void buttonSetting()
    {
        int finChapter = PlayerPrefs.GetInt("FinalChapter");
        int finStage = PlayerPrefs.GetInt("FinalStage");

        for (int i = 0; i < Btn.Length; i++)
        {
            // The key is built from the 1-based stage, e.g. chapterNum 2 and i = 0 read
            // "Chapter2St1"; 0 picks unClearBtn, 1 clearBtn, 2 skipBtn, and any other value leaves
            // the sprite as it was.
            int clear = PlayerPrefs.GetInt("Chapter" + chapterNum + "St" + (i + 1));
            if (clear == 0 )
            {
                Btn[i].GetComponent<SpriteRenderer>().sprite = unClearBtn;
            }

            else if (clear == 1)
            {
                Btn[i].GetComponent<SpriteRenderer>().sprite = clearBtn;
            }

            else if (clear == 2)
            {
                Btn[i].GetComponent<SpriteRenderer>().sprite = skipBtn;
            }

            // FinalStage is 1-based while i is 0-based, so stage 3 maps to button 2; this check
            // runs after the flag check, so it overrides that sprite.
            if (chapterNum == finChapter && i == finStage-1)
            {
                Btn[i].GetComponent<SpriteRenderer>().sprite = nextStageBtn;
            }

        }
    }
}
