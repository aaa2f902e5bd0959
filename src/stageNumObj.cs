/*
 * Shows the saved chapter and stage at Start as one or two digit sprites taken from numSet by
 * digit value.
 */
using UnityEngine;

public class stageNumObj : MonoBehaviour
{
    public Sprite[] numSet;
    public SpriteRenderer chapter10;
    public SpriteRenderer chapter1;
    public SpriteRenderer stage10;
    public SpriteRenderer stage1;

    int curStage;
    int curChapter;
    // Start is called before the first frame update
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, which shows as numSet[0].
        curStage = PlayerPrefs.GetInt("CurrentStage");
        curChapter = PlayerPrefs.GetInt("CurrentChapter");
        // For one digit, the tens renderer is hidden and the ones digit moves to x = -0.6 to fill
        // its place; chapter 3 shows numSet[3] alone.
        if (curChapter < 10) {
            chapter10.enabled = false;
            chapter1.gameObject.transform.localPosition = new Vector3(-0.6f, 0, 0);
            chapter1.sprite = numSet[curChapter];
        } else
        {
            // For chapter 12, the tens digit shows numSet[1] and the ones digit shows numSet[2].
            chapter10.sprite = numSet[curChapter / 10];
            chapter1.sprite = numSet[curChapter % 10];
        }
        if (curStage < 10) {
            stage10.enabled = false;
            // The stage does the same on the other side, at x = +0.6.
            stage1.gameObject.transform.localPosition = new Vector3(0.6f, 0, 0);
            stage1.sprite = numSet[curStage];
        }
        else
        {
            stage10.sprite = numSet[curStage / 10];
            stage1.sprite = numSet[curStage % 10];
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
