using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Game scene's manager: puts the saved stage on the board, starts the round, ends it in a
/// clear or a fail, and restarts it with a fresh copy of the stage's objects.
/// </summary>
public class GamePlayManager : MonoBehaviour {

    public bool gameStart;
    public bool endGame;
    public bool clear;

    public bool bChangeFinishSpr;
    // left, right, up, down
    public Sprite[] finishChangeSpr;

    public List<GhostMove> ghostList = new List<GhostMove>();
    public List<PlayerController> playerList = new List<PlayerController>();

    public GameObject ghostFinishEffect;
    public GameObject playerEffect;
    public GameObject smokeEffect;
    public GameObject failObj;

    // PlayerController.ITEMSLOT 순서: BONE, FIREGUN, FROG, PAPER, PARASOL, TANK
    public Sprite[] ItemIcon;

    private GameUIManager uiManager;
    private LineManager lineManager;

    private GameObject stageObj;
    private GameObject stageObjPrefab;
    private Coroutine clearRoutine;

    // Use this for initialization
    void Start () {
        uiManager = GameObject.Find("GameUI").GetComponent<GameUIManager>();
        lineManager = GameObject.Find("LineManager").GetComponent<LineManager>();
        failObj.SetActive(false);

        //맵 생성
        MapData mapData = GameObject.Find("mapData").GetComponent<MapData>();
        GameObject[][] maps = { mapData.chapter1Maps, mapData.chapter2Maps, mapData.chapter3Maps, mapData.chapter4Maps,
            mapData.chapter5Maps, mapData.chapter6Maps, mapData.chapter7Maps, mapData.chapter8Maps,
            mapData.chapter9Maps, mapData.chapter10Maps, mapData.chapter11Maps, mapData.chapter12Maps };
        GameObject[][] objs = { mapData.chapter1Objs, mapData.chapter2Objs, mapData.chapter3Objs, mapData.chapter4Objs,
            mapData.chapter5Objs, mapData.chapter6Objs, mapData.chapter7Objs, mapData.chapter8Objs,
            mapData.chapter9Objs, mapData.chapter10Objs, mapData.chapter11Objs, mapData.chapter12Objs };
        int chapter = PlayerPrefs.GetInt("CurrentChapter");
        int stage = PlayerPrefs.GetInt("CurrentStage");

        Instantiate(maps[chapter - 1][stage - 1]);
        stageObjPrefab = objs[chapter - 1][stage - 1];
        stageObj = Instantiate(stageObjPrefab);
    }

    // Update is called once per frame
    void Update () {
        // 모든 플레이어가 경로 끝에 도착하면 라운드 종료
        if (gameStart && !endGame && playerList.Count > 0)
        {
            for (int i = 0; i < playerList.Count; i++)
            {
                if (!playerList[i].bMoveEnd)
                {
                    return;
                }
            }

            lineManager.allStopEnemyRoutine();
            lineManager.allStopPlayer();
            if (gameClearCheck())
            {
                clearGameBtn();
            }
            else
            {
                for (int i = 0; i < playerList.Count; i++)
                {
                    playerList[i].failAniOn();
                }
                failPopUpOn();
            }
        }
    }

    //시작 버튼: 라운드 시작, 빠르게 진행 중이면 원래 속도로
    public void startBtnClick()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        if (!gameStart)
        {
            gameStart = true;
        }
        else
        {
            Time.timeScale = 1f;
            SoundManager.Instance.eftOutput.pitch = 1f;
        }
    }

    //빠르게 버튼
    public void quickBtnClick()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        Time.timeScale = 2f;
        SoundManager.Instance.eftOutput.pitch = 2f;
    }

    /// <summary>
    /// True when every ghost on the board was delivered to a finish of its colour.
    /// </summary>
    public bool gameClearCheck()
    {
        for (int i = 0; i < ghostList.Count; i++)
        {
            if (!ghostList[i].bFinish)
            {
                return false;
            }
        }
        return true;
    }

    public void clearGameBtn()
    {
        endGame = true;
        clear = true;
        bChangeFinishSpr = true;
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_clearGame);
        clearRoutine = StartCoroutine(clearEnding());
    }

    /// <summary>
    /// Once the delivered ghosts have walked out, they rise off the board; then the success popup.
    /// </summary>
    IEnumerator clearEnding()
    {
        for (int i = 0; i < ghostList.Count; i++)
        {
            while (ghostList[i].ghostStat == GhostMove.GHOSTSTAT.INTOFINISH || ghostList[i].ghostStat == GhostMove.GHOSTSTAT.CREAR)
            {
                yield return null;
            }
        }
        for (int i = 0; i < ghostList.Count; i++)
        {
            ghostList[i].flyPosition = ghostList[i].transform.position + new Vector3(0, 0, 5f);
            ghostList[i].ghostStat = GhostMove.GHOSTSTAT.FLY;
        }
        yield return new WaitForSeconds(1.5f);
        uiManager.successPopupOn();
    }

    public void failPopUpOn()
    {
        endGame = true;
        uiManager.failPannel.SetActive(true);
        uiManager.failAniOn();
    }

    public void failObjOn(Vector3 pos)
    {
        failObj.transform.position = pos;
        failObj.SetActive(true);
    }

    /// <summary>
    /// Back to before the round: the stage's objects are replaced with a fresh copy and the tiles
    /// and paths are reset.
    /// </summary>
    public void reStartGame()
    {
        bool ended = endGame;
        if (clearRoutine != null)
        {
            StopCoroutine(clearRoutine);
        }
        gameStart = false;
        endGame = false;
        clear = false;
        bChangeFinishSpr = false;
        Time.timeScale = 1f;
        SoundManager.Instance.eftOutput.pitch = 1f;
        failObj.SetActive(false);
        uiManager.failPannel.SetActive(false);

        ghostList.Clear();
        playerList.Clear();
        Destroy(stageObj);
        stageObj = Instantiate(stageObjPrefab);

        GameObject[] tiles = GameObject.FindGameObjectsWithTag("Box");
        for (int i = 0; i < tiles.Length; i++)
        {
            tiles[i].GetComponent<TileInfo>().tileReset();
        }
        lineManager.pointerReset();
        lineManager.allPointerSetActiveTrue();

        if (ended)
        {
            uiManager.buttonUp();
        }
    }
}
