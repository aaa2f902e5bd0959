/*
 * Coordinates the active PointerManagers in the scene: their selection and drag state, dummy
 * placement, player stop calls and stored hints. Awake loads Xml/hint from Resources; Start parses
 * it, waits four frames, then gathers the active pointerManager objects into pointerManagerList,
 * which most other methods loop over. Hints are keyed by the chapter and stage held in
 * PlayerPrefs: setHint writes the first non-empty step list into the document and saves it under
 * Application.dataPath, and getHint reads the parsed document to replay a hint on the pointer
 * whose player position matches.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class LineManager : MonoBehaviour {

    public GameObject[] pointerManager;
    public List<PointerManager> pointerManagerList=new List<PointerManager>();

    private XmlDocument doc;
    private XmlElement hint;

    TextAsset textXml;

    private void Awake()
    {
        textXml = (TextAsset)Resources.Load("Xml/hint", typeof(TextAsset));
    }
    // Use this for initialization
    IEnumerator Start () {
        doc = new XmlDocument();

        doc.LoadXml(textXml.ToString());

        // Root element named hint; setHint appends the per-stage nodes to it.
        hint = doc["hint"];

        yield return null;
        yield return null;
        yield return null;
        yield return null;


        // Objects inactive after the four-frame wait are never added, and until then the list is
        // empty, so the list-based methods do nothing.
        for (int i = 0; i < pointerManager.Length; i++)
        {
            if (pointerManager[i].activeSelf)
            {
                pointerManagerList.Add(pointerManager[i].GetComponent<PointerManager>());
            }
        }
	}
    #region 모든오브젝트 제어
    public void allPointerSetActiveTrue()
    {
        for (int i=0;i<pointerManagerList.Count;i++)
        {
            pointerManagerList[i].pointerSetActiveTrue();

        }
    }
    public void allPointerSetActiveFalse()
    {
        for (int i = 0; i < pointerManagerList.Count; i++)
        {
            pointerManagerList[i].pointerSetActiveFalse();
        }
    }
    /// <summary>
    /// The pointer equal to _pointerManager gets drag and the selected colour, and all others lose
    /// both; if none matches, this acts like allObjectDragOff.
    /// </summary>
    public void oneObjectDragOn(PointerManager _pointerManager)
    {
        for (int i=0;i<pointerManagerList.Count;i++)
        {
            if(pointerManagerList[i]==_pointerManager)
            {
                pointerManagerList[i].dragOn = true;
                pointerManagerList[i].selectColorChange();
            }
            else
            {
                pointerManagerList[i].dragOn = false;
                pointerManagerList[i].unSelectColorChange();
            }
        }
    }
    public void allObjectDragOff()
    {
        for(int i=0;i<pointerManagerList.Count;i++)
        {
            pointerManagerList[i].dragOn = false;

            pointerManagerList[i].unSelectColorChange();
        }
    }
    public void lastSelectedPointer(PointerManager _pointerManager,bool bLastPointer)
    {
        StartCoroutine(_lastSelectedPointer(_pointerManager, bLastPointer));
    }
    /// <summary>
    /// After one frame, only the given pointer is marked recently selected, with dragOn taken from
    /// bLastPointer; every other pointer loses drag, the selected colour and the recent flag.
    /// </summary>
    private IEnumerator _lastSelectedPointer(PointerManager _pointerManager ,bool bLastPointer)
    {
        yield return null;

        for (int i = 0; i < pointerManagerList.Count; i++)
        {
            if (pointerManagerList[i] == _pointerManager)
            {
                pointerManagerList[i].RecentlySelected = true;
                pointerManagerList[i].dragOn = bLastPointer;
                pointerManagerList[i].selectColorChange();
              
            }
            else
            {
                pointerManagerList[i].RecentlySelected = false;
                pointerManagerList[i].dragOn = false;

                pointerManagerList[i].unSelectColorChange();
            }
        }
    }
    public void notLastSelectedPointer(PointerManager _pointerManager)
    {
        StartCoroutine(_notLastSelectedPointer(_pointerManager));
    }
    /// <summary>
    /// Reverses the recent flags of the last-selected case: the given pointer keeps drag but is
    /// cleared, while every other pointer is flagged recently selected and loses drag.
    /// </summary>
    private IEnumerator _notLastSelectedPointer(PointerManager _pointerManager)
    {
        yield return null;

        for (int i = 0; i < pointerManagerList.Count; i++)
        {
            if (pointerManagerList[i] == _pointerManager)
            {
                pointerManagerList[i].RecentlySelected = false;
                pointerManagerList[i].dragOn = true;
                pointerManagerList[i].selectColorChange();

            }
            else
            {
                pointerManagerList[i].RecentlySelected = true;
                pointerManagerList[i].dragOn = false;

                pointerManagerList[i].unSelectColorChange();
            }
        }
    }
    #endregion


    public void pointerReset()
    {
        for (int i=0;i<pointerManagerList.Count;i++)
        {
            pointerManagerList[i].playerSettingStart();
        }
    }
    public void allStopPlayer()
    {
        for(int i=0;i<pointerManagerList.Count;i++)
        {
            pointerManagerList[i].player.GetComponent<PlayerController>().stopPlayer();
        }
    }
    
    public void allStopEnemyRoutine()
    {
        for (int i = 0; i < pointerManagerList.Count; i++)
        {
            pointerManagerList[i].player.GetComponent<PlayerController>().enemyRoutineStop();
        }
    }
    //더미 다른곳으로이동
    public void dummyMove(int posNum,PointerManager thisManager)
    {
        // Moves the dummy of every pointer except thisManager to posNum.
        for (int i = 0; i < pointerManagerList.Count; i++)
        {
            if (pointerManagerList[i] == thisManager)
            {
                continue;
            }
            else
            {
                pointerManagerList[i].dummyScript.posSetting(posNum);
            }
        }
    }

    public void startdummyActiveFalse()
    {
        for(int i=0;i<pointerManagerList.Count;i++)
        {
            
                pointerManagerList[i].dummyScript.setActiveFalse();
            
        }
    }
    //더미 다시 원래 위치로 복귀
    public void dummyActiveFalse()
    {
        // Dummies are hidden only when no pointer reports pointerReady; a single ready pointer
        // leaves all of them as they are.
        int readyCount = 0;
        for(int i=0;i<pointerManagerList.Count;i++)
        {
            if(pointerManagerList[i].pointerReady)
            {
                readyCount++;
            }
        }

        if(readyCount==0)
        {
            for(int i=0;i<pointerManagerList.Count;i++)
            {
                pointerManagerList[i].dummyScript.setActiveFalse();
            }
        }
    }

    /// <summary>
    /// Counts the pointers whose last pointer object was hit and returns that pointer only when the
    /// count is exactly one, otherwise null. For example, hits on the tails of two different
    /// pointers give a count of 2 and null, and a hit on a pointer object that is not the last
    /// counts nothing.
    /// </summary>
    public PointerManager twoPointerSelected(RaycastHit[] hits)
    {
        int hitCount = 0;
        PointerManager hitManager=null;
        for (int i = 0; i < pointerManagerList.Count; i++)
        {
            for(int j=0;j<hits.Length;j++)
            {
                if (hits[j].transform.tag=="Pointer"&&pointerManagerList[i].pointerList.Count>0)
                {
                    for(int k=0;k<pointerManagerList[i].pointerList.Count;k++)
                    {
                        if(hits[j].transform.gameObject== pointerManagerList[i].pointerList[k] && k== pointerManagerList[i].pointerList.Count-1)
                        {
                            hitCount++;
                            hitManager = pointerManagerList[i];
                        }
                    }
                    
                }
            }
        }
        if(hitCount==1)
        {
            return hitManager;
        }
        return null;
    }

    //힌트보존
    public void setHint()
    {
        List<PointerManager.LINESTAT> lineStatList = new List<PointerManager.LINESTAT>();
        // Replaced below by the first pointer holding steps; if none holds any, nothing is
        // written.
        PointerManager _pointerManager = new PointerManager();
        
        // GetInt returns 0 when nothing is saved; chapter 2, stage 5 gives the key Ch2St5Hint.
        int chapterNum = PlayerPrefs.GetInt("CurrentChapter");
        int stageNum = PlayerPrefs.GetInt("CurrentStage");
        var hintStr = "Ch" + chapterNum + "St" + stageNum + "Hint";
        string hintArr = null;

        // Scans the whole pointerManager array, inactive objects included, and takes the first one
        // with any recorded steps.
        for (int i = 0; i < pointerManager.Length; i++)
        {
            if (pointerManager[i].GetComponent<PointerManager>().lineStatList.Count>0)
            {
                lineStatList=pointerManager[i].GetComponent<PointerManager>().lineStatList;
                _pointerManager = pointerManager[i].GetComponent<PointerManager>();
                break;
            }
        }

        if (lineStatList.Count==0)
        {
            return;
        }

        // Each direction appends one digit, RIGHT 1, LEFT 2, UP 3 and DOWN 4, so RIGHT, RIGHT, UP
        // becomes "113".
        for (int i = 0; i < lineStatList.Count; i++)
        {
            if (lineStatList[i] == 0)
            {
                hintArr = "0";
            }
            else if (lineStatList[i] == PointerManager.LINESTAT.RIGHT)
            {
                hintArr += "1";
            }
            else if (lineStatList[i] == PointerManager.LINESTAT.LEFT)
            {
                hintArr += "2";
            }
            else if (lineStatList[i] == PointerManager.LINESTAT.UP)
            {
                hintArr += "3";
            }
            else if (lineStatList[i] == PointerManager.LINESTAT.DOWN)
            {
                hintArr += "4";
            }
        }

        var xmlFileName = Application.dataPath + "/Resources/Xml/hint.xml";

        // Any existing node for this stage is removed first, so each stage keeps a single hint
        // node.
        XmlNode selectedNode = doc.SelectSingleNode("hint/" + hintStr);

        if(selectedNode!=null)
        {
            selectedNode.ParentNode.RemoveChild(selectedNode);
        }

        XmlElement newElem = doc.CreateElement(hintStr);

        newElem.SetAttribute(hintStr + "Arr", hintArr);
        // The player position is stored so that getHint can pick the pointer whose player has the
        // same X and Z.
        newElem.SetAttribute(hintStr + "PlayerX", _pointerManager.playerPos.x.ToString());
        newElem.SetAttribute(hintStr + "PlayerZ", _pointerManager.playerPos.z.ToString());

        hint.AppendChild(newElem);
        // Saves the whole in-memory document, new node included, to Resources/Xml/hint.xml under
        // Application.dataPath.
        doc.Save(xmlFileName);
    }

    /// <summary>
    /// True when any listed pointer has a non-zero charLength.
    /// </summary>
    public bool hintOn()
    {
        for (int i = 0; i < pointerManagerList.Count; i++)
        {
            if (pointerManagerList[i].charLength != 0)
            {
                return true;
            }
        }
        return false;
    }

    public void removePointerAll()
    {
        for (int i = 0; i < pointerManagerList.Count; i++)
        {
            pointerManagerList[i].removeAllPointer();
        }
    }
    //힌트버튼클릭
    public void getHint()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);

        int chapterNum = PlayerPrefs.GetInt("CurrentChapter");
        int stageNum = PlayerPrefs.GetInt("CurrentStage");
        var hintStr = "Ch" + chapterNum + "St" + stageNum + "Hint";
        
        // Expects a node for the current stage; GetAttribute is called on the result directly.
        XmlElement hintElem = doc["hint"][hintStr];

        float posX = float.Parse(hintElem.GetAttribute(hintStr + "PlayerX"));
        float posZ = float.Parse(hintElem.GetAttribute(hintStr + "PlayerZ"));

        // An empty step string leaves every pointer untouched; the positions are parsed before
        // this check, so both attributes must hold numbers.
        if (hintElem.GetAttribute(hintStr+"Arr")=="")
        {
            return;
        }

        // Every pointer is cleared before the hint is drawn, so only the matching one shows a
        // path.
        for (int i=0;i<pointerManagerList.Count;i++)
        {
            pointerManagerList[i].unSelectColorChange();
            pointerManagerList[i].removeAllPointer();
            pointerManagerList[i].dragOn = false;
        }

        for(int i=0;i<pointerManagerList.Count;i++)
        {
            // Matches X and Z by exact float equality; the first match replays the digit string
            // and the rest are skipped.
            if(pointerManagerList[i].playerPos.x== posX && pointerManagerList[i].playerPos.z== posZ)
            {
                pointerManagerList[i].hintSetting(hintElem.GetAttribute(hintStr + "Arr"));
                break;
            }
        }
    }

}
