using UnityEngine;

/// <summary>
/// Bobs the object vertically between lowIdle and maxIdle relative to objPos.
/// </summary>
public class StagePointerIdle : MonoBehaviour
{
    public float maxIdle;
    public float lowIdle;
    public float speed;
    float objSpeed;
    /// <summary>
    /// Public so that whoever moves the object can reset the centre of the bob.
    /// </summary>
    public float objPos;
    // Start is called before the first frame update
    void Start()
    {
        objSpeed = speed;
        objPos = this.gameObject.transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        this.gameObject.transform.position += new Vector3(0,objSpeed*Time.deltaTime,0);

        // It reverses only after crossing a bound, so the motion overshoots by up to one frame's
        // step.
        if(this.gameObject.transform.position.y - objPos > maxIdle)
        {
            objSpeed = -speed;
        }
        else if(this.gameObject.transform.position.y - objPos < lowIdle)
        {
            objSpeed = speed;
        }
    }
}
