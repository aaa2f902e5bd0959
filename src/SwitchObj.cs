/*
 * Links coloured switches and bridges: clicking a switch that is on flips every switch and bridge
 * of the same colour, itself included. Start sets the sprite from switchOn, then one frame later
 * replaces both inspector arrays with all objects tagged Switch and Bridge.
 */
using System.Collections;
using UnityEngine;

public class SwitchObj : MonoBehaviour {

    public enum OBJCOLOR
    {
        ORANGE,
        RED,
        BLUE
    }

    public OBJCOLOR switchColor;
    
    public Sprite switchOffSpr;
    public Sprite switchOnSpr;

    public GameObject[] switchObjList;
    public GameObject[] bridgeObjList;

    public bool switchOn;

	// Use this for initialization
	IEnumerator Start () {
        if(switchOn)
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = switchOnSpr;
        }
        else
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = switchOffSpr;
        }
        // A switchClick before this point uses whatever the inspector arrays held.
        yield return null;
        switchObjList = GameObject.FindGameObjectsWithTag("Switch");
        bridgeObjList = GameObject.FindGameObjectsWithTag("Bridge");
	}
	
    public void switchClick()
    {

        // Only a switch that is on acts, and it flips itself off along with the rest; on switches
        // of that colour turn off and off ones turn on.
        if(switchOn)
        {
            SoundManager.Instance.playEFT(SoundManager.Instance.eft_buttonClick);
            for (int i = 0; i < switchObjList.Length; i++)
            {
                if (switchObjList[i].GetComponent<SwitchObj>().switchColor == switchColor)
                {
                    switchObjList[i].GetComponent<SwitchObj>().switchSetting();
                }
            }
            for (int i = 0; i < bridgeObjList.Length; i++)
            {
                // Every object tagged Bridge must carry a BridgeObj, and every object tagged
                // Switch a SwitchObj, since GetComponent is read without a check.
                if (bridgeObjList[i].GetComponent<BridgeObj>().bridgeColor == switchColor)
                {
                    bridgeObjList[i].GetComponent<BridgeObj>().bridgeSetting();
                }
            }
        }
        
    }
    public void switchSetting()
    {
        if(switchOn)
        {
            switchOn = false;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = switchOffSpr;
        }
        else
        {
            switchOn = true;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = switchOnSpr;
        }
    }
}
