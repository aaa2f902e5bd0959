/*
 * Places a marker above one pointer of a PointerManager and shows the arrow sprite for that
 * pointer's line direction. imageSetting picks the colour set of four sprites, and posSetting
 * positions the marker and reads from that set, so imageSetting must run first or myImage may be
 * empty. With too few pointers the marker hides itself.
 */
using UnityEngine;

public class DummyScript : MonoBehaviour {

    public PointerManager pointerManager;
    public SpriteRenderer mySprite;
    public Sprite[] black;
    public Sprite[] red;
    public Sprite[] blue;
    public Sprite[] purple;
    public Sprite[] myImage;


    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// 0 to 3 select black, red, blue or purple; any other value keeps the previously chosen set.
    /// </summary>
    public void imageSetting(int colorNum)
    {
        if (colorNum == 0)
        {
            myImage = black;
        }
        else if (colorNum == 1)
        {
            myImage = red;
        }
        else if (colorNum == 2)
        {
            myImage = blue;
        }
        else if (colorNum == 3)
        {
            myImage = purple;
        }

    }

    public void setActiveFalse()
    {
        if(gameObject.activeSelf == true)
            gameObject.SetActive(false);
    }

    public void posSetting(int posNum)
    {
        // Index of the last pointer; with zero or one pointer it is at most 0, so the marker
        // hides, as it does for any posNum of 0 or below.
        int pointerIndex = pointerManager.pointerList.Count - 1;
        
        if(pointerIndex <= 0 || posNum <= 0)
        {
            gameObject.SetActive(false);
            return ;
        }

        gameObject.SetActive(true);
        // posNum is clamped to the last pointer: with 5 pointers (last index 4), posNum 7 uses
        // pointer 4 while posNum 2 uses pointer 2; the marker sits 2 units above it and 0.15 back
        // on z.
        if (posNum >= pointerIndex)
        {
            gameObject.transform.position = pointerManager.pointerList[pointerIndex].transform.position + new Vector3(0f, 2f, -0.15f);
        }
        else
        {
            gameObject.transform.position = pointerManager.pointerList[posNum].transform.position + new Vector3(0f, 2f, -0.15f);
            pointerIndex = posNum;
        }

        // myImage is read as 0 LEFT, 1 RIGHT, 2 UP, 3 DOWN, so each set needs four sprites, and
        // lineStatList must have an entry at the same index as pointerList; any other state leaves
        // the sprite unchanged.
        if (pointerManager.lineStatList[pointerIndex] == PointerManager.LINESTAT.LEFT)
        {
            mySprite.sprite = myImage[0];
        }
        else if (pointerManager.lineStatList[pointerIndex] == PointerManager.LINESTAT.RIGHT)
        {
            mySprite.sprite = myImage[1];
        }
        else if (pointerManager.lineStatList[pointerIndex] == PointerManager.LINESTAT.UP)
        {
            mySprite.sprite = myImage[2];
        }
        else if (pointerManager.lineStatList[pointerIndex] == PointerManager.LINESTAT.DOWN)
        {
            mySprite.sprite = myImage[3];
        }
    }
}
