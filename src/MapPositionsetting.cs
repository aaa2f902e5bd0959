/*
 * Holds the row of chapter maps and slides it horizontally so the chosen chapter sits at x 0.
 * Start lays the maps 8.4 units apart, and mapPosSetting sets the target newPos. Update moves
 * toward newPos at speed units per second, keeping moveOn set and both navigation buttons disabled
 * until it arrives.
 */
using UnityEngine;

public class MapPositionsetting : MonoBehaviour
{
    public GameObject[] map;
    Vector3 currentPos;

    public Vector3 newPos;

    public float speed = 15f;

    public bool moveOn;

    public UnityEngine.UI.Button nextBtn;
    public UnityEngine.UI.Button beforeBtn;

    // Start is called before the first frame update
    void Start()
    {
        for (int i=0; i<map.Length; i++)
        {
            map[i].transform.position = new Vector3(i * 8.4f, 0, 0);
        }

        // Chapter 3 puts the container at x -16.8, which brings the third map to the origin.
        this.gameObject.transform.position = new Vector3((PlayerPrefs.GetInt("CurrentChapter")-1)*-8.4f, 0 ,0);
    }

    // Update is called once per frame
    void Update()
    {
        currentPos = this.transform.position;

        // Any gap from newPos counts as moving, including one made by a drag that writes the
        // position directly.
        if (Vector3.Distance(currentPos, newPos) != 0)
        {
            moveOn = true;

            nextBtn.interactable = false;
            beforeBtn.interactable = false;

            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(currentPos, newPos, step);
        }
        else
        {
            nextBtn.interactable = true;
            beforeBtn.interactable = true;

            moveOn = false;
        }
    }

    public void mapPosSetting(int chapterNum)
    {
        // Requests made while the map is moving are dropped, so callers clear moveOn first when
        // they must retarget.
        if(this.moveOn == false)
            newPos = new Vector3((chapterNum - 1) * -8.4f, 0, 0);
    }
}
