/*
 * Switches a map marker between its clear, not-cleared and player-position sprites; MainUIManager
 * calls clearCheck on every marker, then playerPosOn on the current chapter's marker.
 */
using UnityEngine;

public class MapMarkerChange : MonoBehaviour
{
    public Sprite unClearSpr;
    public Sprite clearSpr;
    public Sprite playerPosSpr;

    public void clearCheck(bool bClear)
    {
        if(bClear == false)
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = unClearSpr;
        }
        else
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = clearSpr;
        }
    }

    public void playerPosOn()
    {
        this.gameObject.GetComponent<SpriteRenderer>().sprite = playerPosSpr;
    }
}
