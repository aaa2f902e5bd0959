/*
 * Runs the in-game interface for one stage. Start loads progress, sound settings and the hint flag
 * from PlayerPrefs and sets up tutorial and background; Update mirrors GamePlayManager's gameStart
 * and endGame flags into button states and plays the end-of-game animations once. Pause and hint
 * popups freeze Time.timeScale and restore it when closed. The success handlers write the next
 * current and furthest chapter and stage back to PlayerPrefs, then close the loading image and
 * load either the "Game" scene, which reads them again on start, or "Main".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameUIManager : MonoBehaviour {

    public Button startBtn;
    public Button quicklyBtn;
    public Button stopBtn;
    public Button pauseBtn;
    public Button restartBtn;
    public Button hintOnBtn;
    public Button hintBtn;

    public GameObject bgmOnBtn;
    public GameObject bgmOffBtn;
    public GameObject soundOnBtn;
    public GameObject soundOffBtn;
    public GameObject failPannel;
    public Animator failFAni;
    public Animator failAAni;
    public Animator failIAni;
    public Animator failLAni;
    public Animator buttonAni;
    public Animator restartAni;
    public Animator pauseAni;

    public GameObject pausePopup;
    public GameObject hintPopup;
    public GameObject successPopup;
    public GameObject tutorialPopup;

    public GameObject noTouchPanel;

    private GamePlayManager gameManager;
    private LineManager lineManager;
    private TutorialManager tutorialManager;

    public bool bBgmOn = true;
    public bool bSoundOn = true;
    public bool bPausePopOn = false;
    public bool bSpeedUp = false;
    /// <summary>
    /// Local latch so the end-of-game block in Update runs once per ending; it is cleared once the
    /// play manager is back in the not-started state.
    /// </summary>
    private bool endGame = false;
    public string lastTime;
    private System.DateTime lastDateTime;

    public Sprite[] countTexSet;
    public Image firstTime;
    public Image secondTime;
    public Image thirdTime;
    public Image fourTime;

    /// <summary>
    /// Time scale captured when the pause or hint popup opens, so a sped-up game resumes at the
    /// same speed after pausePopupOff.
    /// </summary>
    private float gameSpeed;
    public int maxChapter = 12;
    public int maxStage = 10;

    /// <summary>
    /// Snapshots taken in Start; the handlers below write new values to PlayerPrefs but never
    /// update these fields, so every branch compares against the position at scene load.
    /// </summary>
    private int curStage;
    private int curChapter;
    private int finChapter;
    private int finStage;

    public loadingImgController loadingObj;

    public SpriteRenderer bgImage;
    public Sprite bgSpr1;
    public Sprite bgSpr2;
    public Sprite bgSpr3;

    public GameObject fingerObj;
	
	// Use this for initialization
	void Start () {
        loadingObj.open();
        lastTime = PlayerPrefs.GetString("SkipTime");
        // DateTime.Parse throws on a missing or malformed value, which would stop the rest of
        // Start; DataBase seeds this key on first launch.
        lastDateTime = System.DateTime.Parse(lastTime);

        // Both objects are looked up by name, so the scene must contain objects named exactly
        // "GameManager" and "LineManager" with those components.
        gameManager = GameObject.Find("GameManager").GetComponent<GamePlayManager>();
        lineManager = GameObject.Find("LineManager").GetComponent<LineManager>();
        tutorialManager = tutorialPopup.GetComponent<TutorialManager>();

        pausePopup.SetActive(false);
        successPopup.SetActive(false);

        loadingObj.gameObject.SetActive(true);
        loadingObj.open();

        // The game BGM is only started when a different clip is loaded, so reloading the Game
        // scene for the next stage does not restart the music.
        if (SoundManager.Instance.bgmOutput.clip != SoundManager.Instance.gameBgm)
            {
            SoundManager.Instance.playBGM(SoundManager.Instance.gameBgm);
        }

        // A stored 1 means on; 0, a missing key or any other value means off.
        if(PlayerPrefs.GetInt("BgmVolume") == 1)
        {
            bBgmOn = true;
        }
        else
        {
            bBgmOn = false;
        }

        if (PlayerPrefs.GetInt("EftVolume") == 1)
        {
            bSoundOn = true;
        }
        else
        {
            bSoundOn = false;
        }

        SoundManager.Instance.eftOutput.pitch = 1f;

        // Besides showing the matching buttons, this writes the flags back to PlayerPrefs and
        // reapplies both volumes.
        soundBtnSetting();

        //chapter, stage

        curStage = PlayerPrefs.GetInt("CurrentStage");
        curChapter = PlayerPrefs.GetInt("CurrentChapter");
        finChapter = PlayerPrefs.GetInt("FinalChapter");
        finStage = PlayerPrefs.GetInt("FinalStage");

        ////noTouchObj
        noTouchPanel.SetActive(false);

        ////hint
        if (PlayerPrefs.GetInt("Chapter" + curChapter + "St" + curStage + "Hint") == 0)
        {
            // Hint flag 0 means the hint for this stage has not been taken yet, so the plain hint
            // button shows; after getHintStart stores 1, hintOnBtn shows instead on every later
            // load.
            hintBtn.gameObject.SetActive(true);
            hintOnBtn.gameObject.SetActive(false);
        }
        else
        {
            hintBtn.gameObject.SetActive(false);
            hintOnBtn.gameObject.SetActive(true);
        }

        //finger
        fingerObj.SetActive(false);

        //tutorial
        tutorialSetting();

        //BgSetting
        if(curChapter > 8)
        {
            // Chapters above 8 use bgSpr3, chapters 5 to 8 bgSpr2 and the rest bgSpr1; for example
            // chapter 8 gets bgSpr2 and chapter 9 bgSpr3.
            bgImage.sprite = bgSpr3;
        }
        else if(curChapter > 4)
        {
            bgImage.sprite = bgSpr2;
        }
        else
        {
            bgImage.sprite = bgSpr1;
        }
    }


    // Update is called once per frame
    void Update () {
        //btn interactable
        if (!gameManager.gameStart && !gameManager.endGame)
        {
            // Not started and not ended: clear the end latch and allow pause and hints, but not
            // speed-up or stop.
            endGame = false;
            pauseBtn.interactable = true;
            quicklyBtn.interactable = false;
            stopBtn.interactable = false;
            hintOnBtn.interactable = true;
            hintBtn.interactable = true;

            // Start becomes usable as soon as any pointer manager holds a pointer, and is disabled
            // only after the last one is found empty; with no pointer managers neither branch runs
            // and startBtn keeps its state.
            for (int i = 0; i < lineManager.pointerManagerList.Count; i++)
            {
                if (lineManager.pointerManagerList[i].pointerList.Count > 0)
                {
                    startBtn.interactable = true;
                    break;
                }
                else if (i == lineManager.pointerManagerList.Count - 1)
                {
                    startBtn.interactable = false;
                }
            }
        }
        else if (gameManager.gameStart && !gameManager.endGame)
        {
            // While running, the speed-up and start buttons swap availability according to
            // bSpeedUp, which the two bSpeedUp setters below change.
            if (!bSpeedUp)
            {
                quicklyBtn.interactable = true;
                startBtn.interactable = false;
            }
            else if (bSpeedUp)
            {
                quicklyBtn.interactable = false;
                startBtn.interactable = true;
            }
            hintOnBtn.interactable = false;
            hintBtn.interactable = false;
            stopBtn.interactable = true;
        }

        //if endGame
        if (gameManager.endGame && !endGame)
        {
            // Setting the latch first stops this block from starting buttonDownAni again on later
            // frames while endGame stays true.
            endGame = true;
            stopBtn.interactable = false;
            pauseBtn.interactable = false;
            startBtn.interactable = false;
            quicklyBtn.interactable = false;
            StartCoroutine(buttonDownAni());
            bSpeedUp = false;
        }

        //android label on
        //click backbutton button
        if(Application.platform == RuntimePlatform.Android && pauseBtn.interactable == true)
        {
            // The Android back key is handled only while pause is interactable, which is false
            // after the game ends; it closes the topmost popup in the order tutorial, hint, pause,
            // or opens the pause popup if none is open.
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                if(tutorialPopup.activeSelf == true)
                {
                    tutorialPopupOff();
                }
                else if(hintPopup.activeSelf == true)
                {
                    hintPopupOff();
                }
                else if (bPausePopOn == true)
                {
                    pausePopupOff();
                }
                else
                {
                    pausePopupOn();
                }
            }
        }
    }

    public void failAniOn()
    {
        // Plays the fail letters one after another; buttonUpAni later raises their speed to 3, so
        // this resets it to 1 first.
        StartCoroutine(_failAniOn());
    }

    IEnumerator _failAniOn()
    {
        failFAni.speed = 1f;
        failAAni.speed = 1f;
        failIAni.speed = 1f;
        failLAni.speed = 1f;
        // Each animator starts "failAni" 0.1 seconds after the previous one; WaitForSeconds uses
        // scaled time, so the stagger stops while Time.timeScale is 0.
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_fail);

        failFAni.Play("failAni");

        yield return new WaitForSeconds(0.1f);

        failAAni.Play("failAni");

        yield return new WaitForSeconds(0.1f);

        failIAni.Play("failAni");

        yield return new WaitForSeconds(0.1f);

        failLAni.Play("failAni");

        yield return new WaitForSeconds(0.1f);


    }

    /// <summary>
    /// Hides pause and lowers the control bar, then after 0.4 seconds raises the restart button
    /// only when the stage was not cleared; restartBtn becomes interactable either way.
    /// </summary>
    IEnumerator buttonDownAni()
    {
        pauseAni.Play("pauseHideAni");
        buttonAni.Play("buttonDownAni");

        yield return new WaitForSeconds(0.4f);

        if (!gameManager.clear)
        {
            restartAni.Play("restartUpAni");
        }


        restartBtn.interactable = true;
    }

    public void buttonUp()
    {
        StartCoroutine(buttonUpAni());
    }

    /// <summary>
    /// Reverses buttonDownAni: fail animators run at triple speed, restart is disabled and lowered
    /// if it was shown, and after 0.4 seconds the control bar and pause button return.
    /// </summary>
    IEnumerator buttonUpAni()
    {
        failFAni.speed = 3f;
        failAAni.speed = 3f;
        failIAni.speed = 3f;
        failLAni.speed = 3f;

        restartBtn.interactable = false;
        if (!gameManager.clear)
        {
            restartAni.Play("restartDownAni");
        }

        yield return new WaitForSeconds(0.4f);

        buttonAni.Play("buttonUpAni");
        pauseAni.Play("pauseOnAni");
    }

    /// <summary>
    /// Stores the new effect setting and lets soundBtnSetting persist and apply it; bgmBtnChange
    /// does the same for music.
    /// </summary>
    public void soundBtnChange(bool value)
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        bSoundOn = value;

        soundBtnSetting();
    }

    public void bgmBtnChange(bool value)
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        bBgmOn = value;

        soundBtnSetting();
    }

    /// <summary>
    /// Keeps the on/off buttons, the "BgmVolume" and "EftVolume" prefs and SoundManager in step;
    /// each pref is written before its volume setter is called.
    /// </summary>
    void soundBtnSetting()
    {
        if (bBgmOn)
        {
            bgmOnBtn.SetActive(true);
            bgmOffBtn.SetActive(false);
            PlayerPrefs.SetInt("BgmVolume", 1);
            SoundManager.Instance.bgmVolumeSetting();
        }
        else
        {
            bgmOnBtn.SetActive(false);
            bgmOffBtn.SetActive(true);
            PlayerPrefs.SetInt("BgmVolume",0);
            SoundManager.Instance.bgmVolumeSetting();
        }

        if (bSoundOn)
        {
            soundOnBtn.SetActive(true);
            soundOffBtn.SetActive(false);
            PlayerPrefs.SetInt("EftVolume", 1);
            SoundManager.Instance.eftVolumeSetting();
        }
        else
        {
            soundOnBtn.SetActive(false);
            soundOffBtn.SetActive(true);
            PlayerPrefs.SetInt("EftVolume", 0);
            SoundManager.Instance.eftVolumeSetting();
        }
    }

    /// <summary>
    /// Resets the play manager first, then clears every drawn pointer so the stage starts empty.
    /// </summary>
    public void restartGame()
    {
        gameManager.reStartGame();
        lineManager.removePointerAll();
    }

    public void bSpeedUpTrue()
    {
        bSpeedUp = true;
    }

    public void bSpeedUpFalse()
    {
        bSpeedUp = false;
    }

    /// <summary>
    /// Dragging is switched off on every pointer manager so input does not continue under the
    /// popup, and the current time scale is saved before freezing so a sped-up game resumes at that
    /// speed.
    /// </summary>
    public void pausePopupOn()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        for (int i=0;i<lineManager.pointerManagerList.Count;i++)
        {
            lineManager.pointerManagerList[i].dragOn = false;
        }
        bPausePopOn = true;
        gameSpeed = Time.timeScale;
        Time.timeScale = 0f;
        pausePopup.SetActive(true);
    }
    /// <summary>
    /// Restores the time scale saved by pausePopupOn or hintPopupOn; called without either,
    /// gameSpeed still holds its last value, 0 if never set.
    /// </summary>
    public void pausePopupOff()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        bPausePopOn = false;
        Time.timeScale = gameSpeed;
        pausePopup.SetActive(false);
    }

    /// <summary>
    /// Decides what a cleared stage leads to. In the first three branches the player is back at the
    /// furthest stage, and the last two mark the stage clear; they then return to Main without the
    /// popup, while any other case shows the success popup.
    /// </summary>
    public void successPopupOn()
    {
        // Last chapter finished: PlayerMoveOn is 1 only when FinalStage is exactly maxStage, then
        // both positions become chapter maxChapter stage 11, one past the last stage; e.g. chapter
        // 12 stage 10 with FinalStage 10 stores 12/11.
        if(curChapter == maxChapter && curStage >= maxStage && PlayerPrefs.GetInt("FinalStage") >= maxStage)
        {
            if(PlayerPrefs.GetInt("FinalStage") == maxStage)
            {
                PlayerPrefs.SetInt("PlayerMoveOn", 1);
            }
            else
            {
                PlayerPrefs.SetInt("PlayerMoveOn", 0);
            }
            PlayerPrefs.SetInt("FinalChapter", maxChapter);
            PlayerPrefs.SetInt("CurrentChapter", maxChapter);
            PlayerPrefs.SetInt("CurrentStage", 11);
            PlayerPrefs.SetInt("FinalStage", 11);
            StartCoroutine(exitLoadingImgOn());

            return;
        }
        else if(finChapter == curChapter && finStage == curStage && finStage == maxStage && PlayerPrefs.GetInt("ChapterOn" + (finChapter+1)) == 0)
        {
            PlayerPrefs.SetInt("PlayerMoveOn", 1);
            PlayerPrefs.SetInt("CurrentStage", curStage + 1);
            PlayerPrefs.SetInt("FinalStage", finStage + 1);
            StartCoroutine(exitLoadingImgOn());
        }
        else if (finChapter == curChapter&& finStage == curStage && finStage == 11 && PlayerPrefs.GetInt("ChapterOn" + (finChapter + 1)) == 0)
        {
            // The clear-flag key is built from the stored CurrentChapter and CurrentStage, which
            // still equal the stage being played here.
            PlayerPrefs.SetInt("Chapter" + (PlayerPrefs.GetInt("CurrentChapter")) + "St" + (PlayerPrefs.GetInt("CurrentStage")), 1);
            StartCoroutine(exitLoadingImgOn());
        }
        else if(curStage == maxStage && PlayerPrefs.GetInt("ChapterOn" + (curChapter+1)) == 0)
        {
            PlayerPrefs.SetInt("Chapter" + (PlayerPrefs.GetInt("CurrentChapter")) + "St" + (PlayerPrefs.GetInt("CurrentStage")), 1);
            StartCoroutine(exitLoadingImgOn());
        }
        else
        {
            successPopup.SetActive(true);
        }
    }
    /// <summary>
    /// Raises the control bar again and resumes at normal speed 1, not at gameSpeed.
    /// </summary>
    public void successPopupOff()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        buttonUp();

        Time.timeScale = 1f;
        successPopup.SetActive(false);
    }

    public void successNext()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        successDataSave();
        StartCoroutine(nextLoadingImgOn());
    }

    /// <summary>
    /// Closes the loading image, resets effect pitch, and reloads "Game" after 0.8 scaled seconds;
    /// the new scene's Start reads the stage written by the caller.
    /// </summary>
    IEnumerator nextLoadingImgOn()
    {
        loadingObj.close();
        SoundManager.Instance.eftOutput.pitch = 1f;
        yield return new WaitForSeconds(0.8f);
        SceneManager.LoadScene("Game");
    }

    public void successExit()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        successDataSave();
        // successDataSave runs before the scene change so Main already sees the advanced progress.
        StartCoroutine(exitLoadingImgOn());
    }

    IEnumerator exitLoadingImgOn()
    {
        loadingObj.close();
        SoundManager.Instance.eftOutput.pitch = 1f;
        yield return new WaitForSeconds(0.8f);
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// Records the clear like successDataSave but keeps CurrentStage unchanged so "Game" reloads
    /// the same stage; e.g. at furthest stage 2-4, FinalStage becomes 5, Chapter2St4 becomes 1 and
    /// 2-4 is replayed.
    /// </summary>
    public void successRestart()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        if (finChapter == curChapter)
        {
            if (finStage == curStage)
            {
                PlayerPrefs.SetInt("PlayerMoveOn", 1);
                if(curStage != maxStage)
                {
                    PlayerPrefs.SetInt("FinalStage", finStage + 1);
                }
                else
                {
                    // Clearing the chapter's last stage unlocks the next chapter and moves the
                    // furthest position to its stage 1.
                    PlayerPrefs.SetInt("ChapterOn" + (curChapter + 1), 1);
                    PlayerPrefs.SetInt("FinalChapter", finChapter + 1);
                    PlayerPrefs.SetInt("FinalStage", 1);
                }
            }
            else
            {
                PlayerPrefs.SetInt("CurrentStage", curStage);
            }
            PlayerPrefs.SetInt("Chapter" + (PlayerPrefs.GetInt("CurrentChapter")) + "St" + (PlayerPrefs.GetInt("CurrentStage")), 1);
            StartCoroutine(nextLoadingImgOn());
        }
        else
        {
            PlayerPrefs.SetInt("CurrentStage", curStage);
            PlayerPrefs.SetInt("Chapter" + (PlayerPrefs.GetInt("CurrentChapter")) + "St" + (PlayerPrefs.GetInt("CurrentStage")), 1);
            StartCoroutine(nextLoadingImgOn());
        }
    }

    public void exit()
    {
        pausePopupOff();
        // pausePopupOff restores the saved gameSpeed, so the scale is then forced to 1;
        // Time.timeScale carries over into the Main scene.
        Time.timeScale = 1f;
        PlayerPrefs.SetInt("PlayerMoveOn", 0);
        StartCoroutine(exitLoadingImgOn());
    }
    
    public void successDataSave()
    {
        // Marks the stage just cleared, read from the stored position before any of it changes.
        PlayerPrefs.SetInt("Chapter" + (PlayerPrefs.GetInt("CurrentChapter")) + "St" + (PlayerPrefs.GetInt("CurrentStage")), 1);
        if (finChapter == curChapter)
        {
            // Clearing the furthest stage advances both current and furthest position; e.g. cur =
            // fin = 3-10 sets ChapterOn4 to 1, both positions to 4-1, and the flag at 735 then
            // sets Chapter4St1 to 1.
            if (finStage == curStage)
            {
                PlayerPrefs.SetInt("PlayerMoveOn", 1);
                if(curStage != maxStage)
                {
                    PlayerPrefs.SetInt("CurrentStage", curStage + 1);
                    PlayerPrefs.SetInt("FinalStage", finStage + 1);
                }
                else
                {
                    PlayerPrefs.SetInt("ChapterOn" + (curChapter + 1), 1);
                    PlayerPrefs.SetInt("CurrentChapter", curChapter + 1);
                    PlayerPrefs.SetInt("CurrentStage", 1);
                    PlayerPrefs.SetInt("FinalChapter", finChapter + 1);
                    PlayerPrefs.SetInt("FinalStage", 1);
                }
            }
            else
            {
                // Replaying an earlier stage of the furthest chapter advances only the current
                // stage.
                PlayerPrefs.SetInt("CurrentStage", curStage + 1);
            }
            PlayerPrefs.SetInt("Chapter" + (PlayerPrefs.GetInt("CurrentChapter")) + "St" + (PlayerPrefs.GetInt("CurrentStage")), 1);
        }
        else
        {
            // In an earlier chapter, only the current position moves, wrapping from stage maxStage
            // to stage 1 of the next chapter; the furthest position is left alone.
            if(curStage != maxStage)
            {
                PlayerPrefs.SetInt("CurrentStage", curStage + 1);
            }
            else
            {
                PlayerPrefs.SetInt("CurrentChapter", curChapter + 1);
                PlayerPrefs.SetInt("CurrentStage", 1);
            }
            PlayerPrefs.SetInt("Chapter" + (PlayerPrefs.GetInt("CurrentChapter")) + "St" + (PlayerPrefs.GetInt("CurrentStage")), 1);
        }
    }

    /// <summary>
    /// Marks a popup as open for the back-key logic but, unlike pause and hint, does not freeze
    /// time or play a sound.
    /// </summary>
    public void tutorialPopupOn()
    {
        bPausePopOn = true;
        tutorialPopup.SetActive(true);
    }

    public void tutorialPopupOff()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        bPausePopOn = false;
        tutorialPopup.SetActive(false);
    }

    /// <summary>
    /// Saves the current scale before freezing, the same way pausePopupOn does.
    /// </summary>
    public void hintPopupOn()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        bPausePopOn = true;
        gameSpeed = Time.timeScale;
        Time.timeScale = 0f;
        hintPopup.SetActive(true);
    }

    /// <summary>
    /// Resumes at normal speed 1, ignoring the saved gameSpeed.
    /// </summary>
    public void hintPopupOff()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        bPausePopOn = false;
        Time.timeScale = 1f;
        hintPopup.SetActive(false);
    }

    /// <summary>
    /// The popup closes first so time runs again, then the hint flag is saved so later loads of
    /// this stage show hintOnBtn, and finally the line manager shows the hint.
    /// </summary>
    public void getHintStart()
    {
        hintPopupOff();

        PlayerPrefs.SetInt("Chapter" + curChapter + "St" + curStage + "Hint", 1);
        hintBtn.gameObject.SetActive(false);
        hintOnBtn.gameObject.SetActive(true);

        lineManager.getHint();
    }

    /// <summary>
    /// Only the listed chapter and stage pairs open a tutorial; chapter 1 stage 1 also starts the
    /// looping finger prompt.
    /// </summary>
    void tutorialSetting()
    {
        if(curChapter == 1 && curStage == 1)
        {
            StartCoroutine(fingerOn());
            tutorialPopupOn();
            tutorialManager.ch1St1TutorialStart();
        }
        else if(curChapter == 1 && curStage == 3)
        {
            tutorialPopupOn();
            tutorialManager.ch1St3TutorialStart();
        }
        else if (curChapter == 1 && curStage == 5)
        {
            tutorialPopupOn();
            tutorialManager.ch1St5TutorialStart();
        }
        else if (curChapter == 1 && curStage == 9)
        {
            tutorialPopupOn();
            tutorialManager.ch1St9TutorialStart();
        }
        else if (curChapter == 2 && curStage == 2)
        {
            tutorialPopupOn();
            tutorialManager.ch2St2TutorialStart();
        }
        else if (curChapter == 3 && curStage == 1)
        {
            tutorialPopupOn();
            tutorialManager.ch3St1TutorialStart();
        }
        else if (curChapter == 3 && curStage == 7)
        {
            tutorialPopupOn();
            tutorialManager.ch3St7TutorialStart();
        }
        else if (curChapter == 4 && curStage == 1)
        {
            tutorialPopupOn();
            tutorialManager.ch4St1TutorialStart();
        }
        else if (curChapter == 5 && curStage == 1)
        {
            tutorialPopupOn();
            tutorialManager.ch5St1TutorialStart();
        }
        else if (curChapter == 6 && curStage == 1)
        {
            tutorialPopupOn();
            tutorialManager.ch6St1TutorialStart();
        }
        else if (curChapter == 7 && curStage == 1)
        {
            tutorialPopupOn();
            tutorialManager.ch7St1TutorialStart();
        }
        else if (curChapter == 9 && curStage == 1)
        {
            tutorialPopupOn();
            tutorialManager.ch9St1TutorialStart();
        }
        else if (curChapter == 11 && curStage == 1)
        {
            tutorialPopupOn();
            tutorialManager.ch11St1TutorialStart();
        }
        else
        {
            tutorialPopup.SetActive(false);
        }
    }

    /// <summary>
    /// Each frame it shows the finger while the stage is not started and some pointer exists, and
    /// hides it once play begins; after ending it stays as it was. It starts a new copy of itself
    /// after each frame, so it keeps running until the object is disabled or destroyed.
    /// </summary>
    IEnumerator fingerOn()
    {
        if (!gameManager.gameStart && !gameManager.endGame)
        {
            for (int i = 0; i < lineManager.pointerManagerList.Count; i++)
            {
                if (lineManager.pointerManagerList[i].pointerList.Count > 0)
                {
                    if(fingerObj != null)
                        fingerObj.SetActive(true);
                    break;
                }
                else if (i == lineManager.pointerManagerList.Count - 1)
                {
                    if (fingerObj != null)
                        fingerObj.SetActive(false);
                }
            }
        }
        else if (gameManager.gameStart && !gameManager.endGame)
        {
            if (fingerObj != null)
                fingerObj.SetActive(false);
        }
        yield return null;

        StartCoroutine(fingerOn());
    }
}
