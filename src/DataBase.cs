/*
 * Creates a fresh save in PlayerPrefs the first time it runs and resets Time.timeScale to 1 on
 * every start. Every stage starts locked and hintless except chapter 1 stage 1, only chapter 1 is
 * open, and the current and furthest position is chapter 1 stage 1.
 */
using UnityEngine;

public class DataBase : MonoBehaviour {

    public int maxChapter = 12;
    public int maxStage = 10;

    void Start()
    {
        Time.timeScale = 1f;

        // "FirstStart" is the only guard, so an existing save is never overwritten; deleting that
        // key alone would reset all progress on the next start.
        if (!PlayerPrefs.HasKey("FirstStart"))
        {
            PlayerPrefs.SetInt("FirstStart", 1);
            for (int i = 0; i < maxChapter; i++)
            {
                for (int j = 0; j < maxStage; j++)
                {
                    PlayerPrefs.SetInt("Chapter" + (i + 1) + "St" + (j + 1) + "Hint", 0);
                    if (i == 0 && j == 0)
                    {
                        PlayerPrefs.SetInt("Chapter" + (i + 1) + "St" + (j + 1), 1);
                        continue;
                    }

                    PlayerPrefs.SetInt("Chapter" + (i + 1) + "St" + (j + 1), 0);
                }
                if (i == 0)
                {
                    PlayerPrefs.SetInt("ChapterOn" + (i+1), 1);
                    continue;
                }

                PlayerPrefs.SetInt("ChapterOn" + (i+1), 0);
            }

            PlayerPrefs.SetInt("CurrentChapter", 1);
            PlayerPrefs.SetInt("CurrentStage", 1);
            PlayerPrefs.SetInt("FinalChapter", 1);
            PlayerPrefs.SetInt("FinalStage", 1);
            PlayerPrefs.SetInt("PlayerMoveOn", 1);

            // GameUIManager parses this with DateTime.Parse at start, so the stored value must
            // stay in a format the device culture can parse.
            PlayerPrefs.SetString("SkipTime", "5/30/2000 12:03:14 PM");
        }
	}
}
