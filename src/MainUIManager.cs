/*
 * Runs the chapter map screen. It loads progress from PlayerPrefs, then refreshes markers, lock
 * images, map position, stage buttons and the player in that order, and starts the post-clear walk
 * when PlayerMoveOn is 1. Touches work as press then release: a press on a stage button or lock
 * image stores it in hitObj and swaps its sprite, and only a release on that same object starts
 * the stage or shows a rewarded ad. A press on the background drags the map, and a release after
 * dragging more than 0.5 world units switches chapter. The refresh methods read CurrentChapter
 * from PlayerPrefs, not from the field, so that key must be written first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainUIManager : MonoBehaviour
{
    public enum STAGECLEAR
    {
        FALSE,
        TRUE,
        SKIP
    }

    public int currentChapter;
    public int currentStage;

    int maxChapter = 12;
    int maxStage = 10;

    public GameObject mapMarkerFace;
    public MapMarkerChange[] mapMarkerSet;
    public GameObject[] stageBgSet;
    public GameObject[] buttonSet;
    public GameObject[] lockImageSet;
    public GameObject stagePointer;
    public SpriteRenderer stagePointerRenderer;

    public GameObject lockImage;
    public GameObject lockBtn;
    public Sprite lockSprite;
    public Sprite unlockSprite;
    public Sprite lockedSprite;
    public GameObject nextUIBtn;
    public GameObject BeforeUIBtn;

    public MapPositionsetting mapController;

    public MainPlayerMove player;

    Vector3 touchPoint;
    Vector3 changePoint;

    bool dragOn;

    /// <summary>
    /// Set to 1 while the player's walk runs; drags and chapter changes are refused until
    /// MainPlayerMove sets it back to 0.
    /// </summary>
    public int bPlayerMove;

    public GameObject bgmOnBtn;
    public GameObject bgmOffBtn;
    public GameObject soundOnBtn;
    public GameObject soundOffBtn;
    public bool bBgmOn = true;
    public bool bSoundOn = true;

    public GameObject pausePopup;
    public bool bPausePopOn;

    /// <summary>
    /// Object pressed on the current touch, or null if the press hit nothing actionable; the
    /// release acts only when it hits this same object.
    /// </summary>
    GameObject hitObj;

    public Sprite stageBtn;
    public Sprite nextBtn;
    public Sprite stageBtnClick;
    public Sprite skipBtn;
    public Sprite skipBtnClick;

    public UnityAds rewardAds;

    public loadingImgController loadingObj;

    void Start()
    {
        // Time.timeScale persists across scene loads, so it is put back to 1 whenever the map
        // opens.
        Time.timeScale = 1.0f;

        currentChapter = PlayerPrefs.GetInt("CurrentChapter");
        currentStage = PlayerPrefs.GetInt("CurrentStage");
        bPlayerMove = PlayerPrefs.GetInt("PlayerMoveOn");

        // After a clear the walk must run on the furthest-reached chapter and stage, not on the
        // last one viewed; the chapter is saved too, as the settings below read it from there.
        if(bPlayerMove == 1)
        {
            currentChapter = PlayerPrefs.GetInt("FinalChapter");
            currentStage = PlayerPrefs.GetInt("FinalStage");
            PlayerPrefs.SetInt("CurrentChapter", currentChapter);
        }

        loadingObj.open();

        stagePointerRenderer = stagePointer.GetComponent<SpriteRenderer>();
        stagePointer.SetActive(false);
        mapMarkerSetting();
        mapBgSetting();
        buttonSetting();
        playerSetting();

        // The main music is restarted only if another clip is loaded or playback has stopped, so
        // arriving with it already playing leaves it running.
        if (SoundManager.Instance.bgmOutput.clip != SoundManager.Instance.mainBgm || SoundManager.Instance.bgmOutput.isPlaying == false)
        {
            SoundManager.Instance.playBGM(SoundManager.Instance.mainBgm);
        }

        // Any stored value other than 1, including an unset key that reads 0, turns the setting
        // off.
        if (PlayerPrefs.GetInt("BgmVolume") == 1)
            bBgmOn = true;
        else
            bBgmOn = false;

        if (PlayerPrefs.GetInt("EftVolume") == 1)
            bSoundOn = true;
        else
            bSoundOn = false;

        SoundManager.Instance.bgmOutput.pitch = 1;
        soundBtnSetting();
    }

    void Update()
    {
        // While the pause popup is open, all map touches are ignored.
        if(bPausePopOn == false)
        {
            if (Input.GetMouseButtonDown(0))
            {
                hitObj = null;
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // On a miss hit keeps its default value and hit.transform is null, which the
                // following check handles.
                Physics.Raycast(ray, out hit);

                if (hit.transform != null)
                {
                    if (hit.transform.tag == "StageBtn")
                    {
                        // Stage buttons react only in an unlocked chapter that is no later than
                        // the furthest one reached. The button's name is its stage number, and a
                        // saved state of 1 or 2 chooses the pressed sprite. Any other state leaves
                        // hitObj null, so the release does nothing.
                        if (currentChapter <= PlayerPrefs.GetInt("FinalChapter") && PlayerPrefs.GetInt("ChapterOn" + currentChapter) != 0)
                        {
                            if (PlayerPrefs.GetInt("Chapter" + currentChapter + "St" + hit.transform.name) == 1)
                            {
                                hitObj = hit.transform.gameObject;
                                hitObj.GetComponent<SpriteRenderer>().sprite = stageBtnClick;
                            }
                            else if (PlayerPrefs.GetInt("Chapter" + currentChapter + "St" + hit.transform.name) == 2)
                            {
                                hitObj = hit.transform.gameObject;
                                hitObj.GetComponent<SpriteRenderer>().sprite = skipBtnClick;
                            }
                        }
                    }
                    else if (hit.transform.tag == "lockImage")
                    {
                        hitObj = hit.transform.gameObject;
                        hitObj.GetComponent<SpriteRenderer>().sprite = unlockSprite;
                    }
                    else if (hit.transform.tag == "BackGround" && bPlayerMove == 0 && mapController.moveOn == false)
                    {
                        touchPoint = Input.mousePosition;
                        touchPoint.z = 0.0f;
                        touchPoint = Camera.main.ScreenToWorldPoint(touchPoint);

                        // Snapping to newPos ends any tween in progress, so the drag starts from
                        // the chapter's resting position.
                        this.mapController.transform.position = this.mapController.newPos;

                        dragOn = true;
                    }
                }
            }

            if (dragOn == true)
            {
                changePoint = Input.mousePosition;
                changePoint.z = 0.0f;
                // changePoint is the world-space offset of the finger from where the press began;
                // only its x moves the map.
                changePoint = Camera.main.ScreenToWorldPoint(changePoint) - touchPoint;

                // The range runs from chapter 1 at x 0 to chapter 12 at (12 - 1) * -8.4 = -92.4;
                // once the map leaves it, the drag stops where it is.
                if (this.mapController.transform.position.x <= 0.0f && this.mapController.transform.position.x >= -92.4f)
                {
                    this.mapController.transform.position = this.mapController.newPos + new Vector3(changePoint.x, 0, 0);
                }
                else
                {
                    dragOn = false;
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                dragOn = false;

                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                Physics.Raycast(ray, out hit);

                //특정 오브젝트에서만 클릭이 끊길경우 이벤트 실행하기
                if (hit.transform != null && hit.transform.gameObject == this.hitObj)
                {
                    if (hit.transform.tag == "StageBtn")
                    {
                        PlayerPrefs.SetInt("CurrentChapter", this.currentChapter);
                        // The stage number comes from the button's name, and int.Parse throws if
                        // that name is not a number.
                        PlayerPrefs.SetInt("CurrentStage", int.Parse(hit.transform.name));

                        StartCoroutine(gameStart());
                    }
                    else if (hit.transform.tag == "lockImage")
                    {
                        if (mapController.moveOn == false)
                            rewardAds.ShowRewardedAd();
                    }
                }
                else
                {
                    // Dragging right by more than 0.5 shows the previous chapter and dragging left
                    // shows the next. While the dragged map sits away from newPos,
                    // MapPositionsetting keeps moveOn true. It is cleared first, since
                    // mapPosSetting ignores a new target while moveOn is set.
                    if (changePoint.x > 0.5f && currentChapter != 1)
                    {
                        this.mapController.moveOn = false;
                        this.beforeMap();

                        changePoint = new Vector3(0, 0, 0);

                        buttonSetting();
                    }
                    else if (changePoint.x < -0.5f && currentChapter != this.maxChapter)
                    {
                        this.mapController.moveOn = false;
                        this.nextMap();

                        changePoint = new Vector3(0, 0, 0);

                        buttonSetting();
                    }
                    else
                    {
                        // After a short drag or a plain tap, MapPositionsetting.Update slides the
                        // map back to newPos by itself.
                        changePoint = new Vector3(0, 0, 0);
                        buttonSetting();
                        rewardAds.btnReset();
                    }
                }
            }
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // The Android back key closes the pause popup if it is open, and otherwise returns
                // to the Start scene.
                if (pausePopup.activeSelf == true)         
                    pousePopupOff();
                else
                    SceneManager.LoadScene("Start");
            }
        }

        // The stage pointer is drawn only while the map is at rest and not being dragged.
        if (dragOn == false && this.mapController.moveOn == false)
        {
            stagePointerRenderer.enabled = true;
        }
        else
        {
            stagePointerRenderer.enabled = false;
        }
    }

    public void nextMap()
    {
        // Does nothing on the last chapter or while the walk is running.
        if (currentChapter < maxChapter && bPlayerMove == 0)
        {
            currentChapter++;
            SoundManager.Instance.playEFT(SoundManager.Instance.eft_throwItem);

            PlayerPrefs.SetInt("CurrentChapter", currentChapter);
            // Entering the furthest chapter restores currentStage to FinalStage; other chapters
            // keep whatever value it already had.
            if(currentChapter == PlayerPrefs.GetInt("FinalChapter"))
            {
                currentStage = PlayerPrefs.GetInt("FinalStage");
            }

            this.mapMarkerSetting();
            this.mapBgSetting();
            this.playerSetting();
        }
    }

    public void beforeMap()
    {
        if (currentChapter > 1 && bPlayerMove == 0)
        {
            currentChapter--;
            SoundManager.Instance.playEFT(SoundManager.Instance.eft_throwItem);

            PlayerPrefs.SetInt("CurrentChapter", currentChapter);
            PlayerPrefs.SetInt("currentStage", 0);
            if (currentChapter == PlayerPrefs.GetInt("FinalChapter"))
            {
                currentStage = PlayerPrefs.GetInt("FinalStage");
            }

            this.mapMarkerSetting();
            this.mapBgSetting();
            this.playerSetting();
        }
    }

    IEnumerator gameStart()
    {
        loadingObj.close();

        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);

        yield return new WaitForSeconds(0.9f);

        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Chapter c owns marker index 2c - 2. With FinalChapter 3, markers 0 to 4 get the clear sprite
    /// and marker 4 also gets the face. The current chapter's marker then takes the player sprite,
    /// which wins because it is set after clearCheck in the same pass.
    /// </summary>
    void mapMarkerSetting()
    {
        int finalChapter = PlayerPrefs.GetInt("FinalChapter");
        // This local hides the field, so the chapter comes from PlayerPrefs.
        int currentChapter = PlayerPrefs.GetInt("CurrentChapter");

        // Next is hidden on the last chapter and Before on the first; both are shown on the
        // others.
        if (currentChapter == maxChapter)
        {
            nextUIBtn.SetActive(false);
        }
        else if (currentChapter == 1)
        {
            BeforeUIBtn.SetActive(false);
        }
        else
        {
            BeforeUIBtn.SetActive(true);
            nextUIBtn.SetActive(true);
        }

        for (int i = 0; i < this.mapMarkerSet.Length; i++)
        {
            if (finalChapter + (finalChapter - 2) == i)
            {
                mapMarkerFace.transform.position = this.mapMarkerSet[i].transform.position + new Vector3(-0.05f, 0.25f, -0.5f);
                this.mapMarkerSet[i].clearCheck(true);
            }
            else if (finalChapter + (finalChapter - 1) > i)
            {
                this.mapMarkerSet[i].clearCheck(true);
            }
            else
            {
                this.mapMarkerSet[i].clearCheck(false);
            }

            if (currentChapter + (currentChapter - 2) == i)
            {
                this.mapMarkerSet[i].playerPosOn();
            }
        }
    }

    void mapBgSetting()
    {
        // Chapters are 1-based while lockImageSet is 0-based, so it needs at least maxChapter
        // entries. An unset ChapterOn key reads 0, so a chapter shows its lock until the key is
        // written nonzero.
        for (int i = 1; i <= maxChapter; i++)
        {
            if(PlayerPrefs.GetInt("ChapterOn" + i) == 0)
            {
                lockImageSet[i-1].SetActive(true);
            }
            else
            {
                lockImageSet[i - 1].SetActive(false);
            }
        }

        // Sets the map's target position; the request is dropped if the map is still moving.
        mapController.mapPosSetting(this.currentChapter);
    }

    void buttonSetting()
    {
        for(int i = 0; i < buttonSet.Length; i++)
        {
            buttonSet[i].GetComponent<ButtonManager>().buttonSetting();
        }
    }

    /// <summary>
    /// Only the furthest chapter shows the player and pointer; every other chapter hides both and
    /// stops the next-button animation.
    /// </summary>
    void playerSetting()
    {
        if(PlayerPrefs.GetInt("CurrentChapter") == PlayerPrefs.GetInt("FinalChapter"))
        {
            if (PlayerPrefs.GetInt("FinalStage") != 11)
            {
                // The pointer is positioned only when it was inactive, so later refreshes in the
                // same chapter leave it where it is.
                if (stagePointer.activeSelf == false)
                {
                    stagePointer.SetActive(true);

                    ButtonManager currentButton =buttonSet[PlayerPrefs.GetInt("FinalChapter") - 1].GetComponent<ButtonManager>();
                    // The pointer sits one unit above the stop point of FinalStage; with
                    // FinalStage 3 it uses playerMovePoint[stopPoint[2]].
                    stagePointer.transform.position = currentButton.playerMovePoint[currentButton.stopPoint[PlayerPrefs.GetInt("FinalStage") - 1]] + new Vector3(0, 1, 0);

                    // Resetting objPos makes StagePointerIdle bob around the new height instead of
                    // the old one.
                    stagePointer.GetComponent<StagePointerIdle>().objPos = stagePointer.transform.position.y;
                }          
            }
            else
            {
                // When FinalStage is 11, no pointer is placed and the next-chapter button animates
                // instead.
                nextUIBtn.GetComponent<Animator>().Play("nextBtnAni");
            }

            this.player.gameObject.GetComponent<SpriteRenderer>().enabled = true;

            this.player.gameObject.transform.SetParent(buttonSet[PlayerPrefs.GetInt("FinalChapter")-1].transform);
            // This index is the stage number itself rather than a stop point; playerMoveStart then
            // walks the player or places it properly.
            this.player.gameObject.transform.localPosition = buttonSet[PlayerPrefs.GetInt("FinalChapter") - 1].GetComponent<ButtonManager>().playerMovePoint[PlayerPrefs.GetInt("FinalStage")];

            StartCoroutine(playerMoveStart(this.bPlayerMove));
        }
        else if(PlayerPrefs.GetInt("CurrentChapter") > PlayerPrefs.GetInt("FinalChapter"))
        {
            if (stagePointer.activeSelf == true)
                stagePointer.SetActive(false);

            this.player.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            nextUIBtn.GetComponent<Animator>().Play("noAni");
        }
        else
        {
            if (stagePointer.activeSelf == true)
                stagePointer.SetActive(false);

            this.player.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            nextUIBtn.GetComponent<Animator>().Play("noAni");
        }
    }

    /// <summary>
    /// Everything before the yield runs inside the StartCoroutine call, so the walk is set up or
    /// the player placed before playerSetting returns. With moveOn 0 the player goes straight to
    /// the stop point of FinalStage.
    /// </summary>
    IEnumerator playerMoveStart(int moveOn)
    {
        if(moveOn == 1)
        {
            player.moveSetting(buttonSet[PlayerPrefs.GetInt("FinalChapter") - 1].GetComponent<ButtonManager>());
        }
        else
        {
            ButtonManager currentButton = buttonSet[PlayerPrefs.GetInt("FinalChapter") - 1].GetComponent<ButtonManager>();
            player.gameObject.transform.localPosition = currentButton.playerMovePoint[currentButton.stopPoint[PlayerPrefs.GetInt("FinalStage") - 1]];
        }

        yield return null;
    }

    public void pousePopupOn()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);

        bPausePopOn = true;
        pausePopup.SetActive(true);
    }

    public void pousePopupOff()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);

        bPausePopOn = false;
        pausePopup.SetActive(false);
    }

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
    /// Each branch writes the key before calling SoundManager, which reads that key back to set the
    /// output volume.
    /// </summary>
    void soundBtnSetting()
    {
        if (bBgmOn == true)
        {
            bgmOnBtn.SetActive(true);
            bgmOffBtn.SetActive(false);

            PlayerPrefs.SetInt("BgmVolume", 1);
            SoundManager.Instance.bgmVolumeSetting();
        }
        else if (bBgmOn == false)
        {
            bgmOnBtn.SetActive(false);
            bgmOffBtn.SetActive(true);

            PlayerPrefs.SetInt("BgmVolume", 0);
            SoundManager.Instance.bgmVolumeSetting();
        }

        if (bSoundOn == true)
        {
            soundOnBtn.SetActive(true);
            soundOffBtn.SetActive(false);

            PlayerPrefs.SetInt("EftVolume", 1);
            SoundManager.Instance.eftVolumeSetting();
        }
        else if (bSoundOn == false)
        {
            soundOnBtn.SetActive(false);
            soundOffBtn.SetActive(true);

            PlayerPrefs.SetInt("EftVolume", 0);
            SoundManager.Instance.eftVolumeSetting();
        }
    }

    public void unlockChapter()
    {
        StartCoroutine(unlockChapterStart());
    }

    /// <summary>
    /// Marks the shown chapter unlocked. If it directly follows FinalChapter and FinalStage is 11,
    /// progress moves to stage 1 of this chapter and that stage is given state 1. PlayerMoveOn is
    /// then set to 1 and the full refresh runs, so playerSetting starts the walk.
    /// </summary>
    IEnumerator unlockChapterStart()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);

        PlayerPrefs.SetInt("ChapterOn" + currentChapter, 1);

        if (currentChapter-1 == PlayerPrefs.GetInt("FinalChapter") && PlayerPrefs.GetInt("FinalStage") == 11)
        {
            PlayerPrefs.SetInt("CurrentChapter", currentChapter);
            PlayerPrefs.SetInt("CurrentStage", 1);
            PlayerPrefs.SetInt("FinalChapter", currentChapter);
            PlayerPrefs.SetInt("FinalStage", 1);
            PlayerPrefs.SetInt("PlayerMoveOn", 1);
            PlayerPrefs.SetInt("Chapter" + PlayerPrefs.GetInt("CurrentChapter") + "St" + PlayerPrefs.GetInt("CurrentStage"), 1);

            this.currentChapter = PlayerPrefs.GetInt("CurrentChapter");
            this.currentStage = PlayerPrefs.GetInt("CurrentStage");

            bPlayerMove = PlayerPrefs.GetInt("PlayerMoveOn");

            if (bPlayerMove == 1)
            {
                currentChapter = PlayerPrefs.GetInt("FinalChapter");
                currentStage = PlayerPrefs.GetInt("FinalStage");
            }

            mapMarkerSetting();
            mapBgSetting();
            buttonSetting();
            playerSetting();
        }

        // The lock image is hidden in both cases, using the chapter currently shown.
        lockImageSet[currentChapter-1].SetActive(false);

        yield return null;
    }
}
