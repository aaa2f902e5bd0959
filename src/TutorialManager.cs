/*
 * Plays looping, frame-by-frame tutorial animations, one per tutorial pair of fields. A public
 * start method shows that tutorial's container object and launches its coroutine. The coroutine
 * steps through the matching GameObject array, using frameSetting to leave one element active at a
 * time. It waits a fixed delay between frames, then starts a fresh copy of itself, so the
 * animation never ends on its own. Nothing in this class hides a container or stops a loop. A loop
 * stops through StopAllCoroutines, or when this manager's GameObject is deactivated or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Each tutorial has a container that its start method shows and an array of frame objects.
    /// Array order is playback order, because the coroutine indexes it from 0 upward.
    /// </summary>
    public GameObject ch1St1Tutorial;
    /// <summary>
    /// A frame array may be shorter than the indices its coroutine uses; frameSetting then hides
    /// every element for those steps, giving blank frames. Elements past the last index used are
    /// never shown. A null element makes every frameSetting call on that array throw.
    /// </summary>
    public GameObject[] ch1St1TutorialSet;
    public GameObject ch1St3Tutorial;
    public GameObject[] ch1St3TutorialSet;
    public GameObject ch1St5Tutorial;
    public GameObject[] ch1St5TutorialSet;
    public GameObject ch1St9Tutorial;
    public GameObject[] ch1St9TutorialSet;
    public GameObject ch2St2Tutorial;
    public GameObject[] ch2St2TutorialSet;
    public GameObject ch3St1Tutorial;
    public GameObject[] ch3St1TutorialSet;
    public GameObject ch3St7Tutorial;
    public GameObject[] ch3St7TutorialSet;
    public GameObject ch4St1Tutorial;
    public GameObject[] ch4St1TutorialSet;
    public GameObject ch5St1Tutorial;
    public GameObject[] ch5St1TutorialSet;
    public GameObject ch6St1Tutorial;
    public GameObject[] ch6St1TutorialSet;
    public GameObject ch7St1Tutorial;
    public GameObject[] ch7St1TutorialSet;
    public GameObject ch9St1Tutorial;
    public GameObject[] ch9St1TutorialSet;
    public GameObject ch11St1Tutorial;
    public GameObject[] ch11St1TutorialSet;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Shows the container before starting the loop. StartCoroutine runs up to the first yield at
    /// once, so frame 0 is set in the same frame the tutorial opens. Calling this again while the
    /// loop runs starts a second loop, and both then reset the visible frame on their own
    /// schedules.
    /// </summary>
    public void ch1St1TutorialStart() {
        ch1St1Tutorial.SetActive(true);
        StartCoroutine(_ch1St1TutorialStart());
    }
    /// <summary>
    /// Each start method below follows the same pattern and differs only in the container and
    /// coroutine it uses.
    /// </summary>
    public void ch1St3TutorialStart() {
        ch1St3Tutorial.SetActive(true);
        StartCoroutine(_ch1St3TutorialStart());
    }
    public void ch1St5TutorialStart() {
        ch1St5Tutorial.SetActive(true);
        StartCoroutine(_ch1St5TutorialStart());
    }
    public void ch1St9TutorialStart() {
        ch1St9Tutorial.SetActive(true);
        StartCoroutine(_ch1St9TutorialStart());
    }
    public void ch2St2TutorialStart() {
        ch2St2Tutorial.SetActive(true);
        StartCoroutine(_ch2St2TutorialStart());
    }
    public void ch3St1TutorialStart() {
        ch3St1Tutorial.SetActive(true);
        StartCoroutine(_ch3St1TutorialStart());
    }
    public void ch3St7TutorialStart() {
        ch3St7Tutorial.SetActive(true);
        StartCoroutine(_ch3St7TutorialStart());
    }
    public void ch4St1TutorialStart() {
        ch4St1Tutorial.SetActive(true);
        StartCoroutine(_ch4St1TutorialStart());
    }
    public void ch5St1TutorialStart() {
        ch5St1Tutorial.SetActive(true);
        StartCoroutine(_ch5St1TutorialStart());
    }
    public void ch6St1TutorialStart() {
        ch6St1Tutorial.SetActive(true);
        StartCoroutine(_ch6St1TutorialStart());
    }
    public void ch7St1TutorialStart() {
        ch7St1Tutorial.SetActive(true);
        StartCoroutine(_ch7St1TutorialStart());
    }
    public void ch9St1TutorialStart() {
        ch9St1Tutorial.SetActive(true);
        StartCoroutine(_ch9St1TutorialStart());
    }
    public void ch11St1TutorialStart() {
        ch11St1Tutorial.SetActive(true);
        StartCoroutine(_ch11St1TutorialStart());
    }

    /// <summary>
    /// Seven frames, 0 to 6: four are held 0.7 s, two 0.5 s and the last 3 s, so one cycle lasts
    /// 4×0.7 + 2×0.5 + 3 = 6.8 s.
    /// </summary>
    IEnumerator _ch1St3TutorialStart()
    {
        frameSetting(ch1St3TutorialSet, 0);
        // WaitForSeconds counts scaled time, so with Time.timeScale at 0 the animation stays on
        // its current frame.
        yield return new WaitForSeconds(0.7f);
        frameSetting(ch1St3TutorialSet, 1);
        yield return new WaitForSeconds(0.7f);
        frameSetting(ch1St3TutorialSet, 2);
        yield return new WaitForSeconds(0.7f);
        frameSetting(ch1St3TutorialSet, 3);
        yield return new WaitForSeconds(0.7f);
        frameSetting(ch1St3TutorialSet, 4);
        yield return new WaitForSeconds(0.5f);
        frameSetting(ch1St3TutorialSet, 5);
        yield return new WaitForSeconds(0.5f);
        frameSetting(ch1St3TutorialSet, 6);
        yield return new WaitForSeconds(3f);
        // Starts a new instance instead of looping in place. This one then ends, and the new one
        // sets frame 0 immediately, so there is no extra gap after the last hold. Every coroutine
        // below ends the same way.
        StartCoroutine(_ch1St3TutorialStart());
    }
    /// <summary>
    /// Eight frames at a steady 0.3 s, a 2.4 s cycle.
    /// </summary>
    IEnumerator _ch11St1TutorialStart()
    {
        frameSetting(ch11St1TutorialSet, 0);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch11St1TutorialSet, 1);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch11St1TutorialSet, 2);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch11St1TutorialSet, 3);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch11St1TutorialSet, 4);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch11St1TutorialSet, 5);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch11St1TutorialSet, 6);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch11St1TutorialSet, 7);
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(_ch11St1TutorialStart());
    }
    /// <summary>
    /// Twelve frames, 0 to 11, at 0.3 s each, so a cycle takes 3.6 s. The array needs twelve
    /// elements for every step to show something.
    /// </summary>
    IEnumerator _ch9St1TutorialStart()
    {
        frameSetting(ch9St1TutorialSet, 0);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch9St1TutorialSet, 1);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch9St1TutorialSet, 2);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch9St1TutorialSet, 3); 
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch9St1TutorialSet, 4);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch9St1TutorialSet, 5);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch9St1TutorialSet, 6);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch9St1TutorialSet, 7);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch9St1TutorialSet, 8);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch9St1TutorialSet, 9);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch9St1TutorialSet, 10);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch9St1TutorialSet, 11);
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(_ch9St1TutorialStart());
    }
    /// <summary>
    /// Thirteen frames at 0.4 s each, so 13 × 0.4 = 5.2 s per cycle.
    /// </summary>
    IEnumerator _ch7St1TutorialStart()
    {
        frameSetting(ch7St1TutorialSet, 0);
        yield return new WaitForSeconds(0.4f);
        frameSetting(ch7St1TutorialSet, 1);
        yield return new WaitForSeconds(0.4f);
        frameSetting(ch7St1TutorialSet, 2);
        yield return new WaitForSeconds(0.4f);
        frameSetting(ch7St1TutorialSet, 3);
        yield return new WaitForSeconds(0.4f);
        frameSetting(ch7St1TutorialSet, 4);
        yield return new WaitForSeconds(0.4f);
        frameSetting(ch7St1TutorialSet, 5);
        yield return new WaitForSeconds(0.4f);
        frameSetting(ch7St1TutorialSet, 6);
        yield return new WaitForSeconds(0.4f);
        frameSetting(ch7St1TutorialSet, 7);
        yield return new WaitForSeconds(0.4f);
        frameSetting(ch7St1TutorialSet, 8);
        yield return new WaitForSeconds(0.4f);
        frameSetting(ch7St1TutorialSet, 9);
        yield return new WaitForSeconds(0.4f);
        frameSetting(ch7St1TutorialSet, 10);
        yield return new WaitForSeconds(0.4f);
        frameSetting(ch7St1TutorialSet, 11);
        yield return new WaitForSeconds(0.4f);
        frameSetting(ch7St1TutorialSet, 12);
        yield return new WaitForSeconds(0.4f);
        StartCoroutine(_ch7St1TutorialStart());
    }
    /// <summary>
    /// Eight frames at 0.3 s each, 2.4 s per cycle.
    /// </summary>
    IEnumerator _ch6St1TutorialStart()
    {
        frameSetting(ch6St1TutorialSet, 0);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch6St1TutorialSet, 1);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch6St1TutorialSet, 2);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch6St1TutorialSet, 3);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch6St1TutorialSet, 4);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch6St1TutorialSet, 5);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch6St1TutorialSet, 6);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch6St1TutorialSet, 7);
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(_ch6St1TutorialStart());
    }
    /// <summary>
    /// Six frames, 0 to 5, at 0.3 s each: a 1.8 s cycle, the shortest in this class.
    /// </summary>
    IEnumerator _ch5St1TutorialStart()
    {
        frameSetting(ch5St1TutorialSet, 0);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch5St1TutorialSet, 1);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch5St1TutorialSet, 2);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch5St1TutorialSet, 3);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch5St1TutorialSet, 4);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch5St1TutorialSet, 5);
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(_ch5St1TutorialStart());
    }
    /// <summary>
    /// Eight frames at 0.3 s each, 2.4 s per cycle.
    /// </summary>
    IEnumerator _ch4St1TutorialStart()
    {
        frameSetting(ch4St1TutorialSet, 0);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch4St1TutorialSet, 1);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch4St1TutorialSet, 2);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch4St1TutorialSet, 3);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch4St1TutorialSet, 4);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch4St1TutorialSet, 5);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch4St1TutorialSet, 6);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch4St1TutorialSet, 7);
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(_ch4St1TutorialStart());
    }
    /// <summary>
    /// Five frames: frame 0 is held 1.8 s, frames 1 to 3 are held 0.3 s each, and frame 4 is held 4
    /// s, so 1.8 + 0.9 + 4 = 6.7 s per cycle.
    /// </summary>
    IEnumerator _ch3St7TutorialStart()
    {
        frameSetting(ch3St7TutorialSet, 0);
        yield return new WaitForSeconds(1.8f);
        frameSetting(ch3St7TutorialSet, 1);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch3St7TutorialSet, 2);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch3St7TutorialSet, 3);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch3St7TutorialSet, 4);
        yield return new WaitForSeconds(4f);
        StartCoroutine(_ch3St7TutorialStart());
    }
    /// <summary>
    /// Eight frames at 0.3 s each, 2.4 s per cycle.
    /// </summary>
    IEnumerator _ch3St1TutorialStart()
    {
        frameSetting(ch3St1TutorialSet, 0);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch3St1TutorialSet, 1);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch3St1TutorialSet, 2);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch3St1TutorialSet, 3);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch3St1TutorialSet, 4);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch3St1TutorialSet, 5);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch3St1TutorialSet, 6);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch3St1TutorialSet, 7);
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(_ch3St1TutorialStart());
    }
    /// <summary>
    /// Eight frames at 0.3 s each, 2.4 s per cycle.
    /// </summary>
    IEnumerator _ch2St2TutorialStart()
    {
        frameSetting(ch2St2TutorialSet, 0);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch2St2TutorialSet, 1);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch2St2TutorialSet, 2);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch2St2TutorialSet, 3);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch2St2TutorialSet, 4);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch2St2TutorialSet, 5);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch2St2TutorialSet, 6);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch2St2TutorialSet, 7);
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(_ch2St2TutorialStart());
    }
    /// <summary>
    /// Same shape as the ch3St7 loop but with a 1.7 s opening hold, so 1.7 + 0.9 + 4 = 6.6 s per
    /// cycle.
    /// </summary>
    IEnumerator _ch1St9TutorialStart()
    {
        frameSetting(ch1St9TutorialSet, 0);
        yield return new WaitForSeconds(1.7f);
        frameSetting(ch1St9TutorialSet, 1);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch1St9TutorialSet, 2);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch1St9TutorialSet, 3);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch1St9TutorialSet, 4);
        yield return new WaitForSeconds(4f);
        StartCoroutine(_ch1St9TutorialStart());
    }
    /// <summary>
    /// Eight frames at 0.3 s each, 2.4 s per cycle.
    /// </summary>
    IEnumerator _ch1St5TutorialStart()
    {
        frameSetting(ch1St5TutorialSet, 0);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch1St5TutorialSet, 1);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch1St5TutorialSet, 2);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch1St5TutorialSet, 3);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch1St5TutorialSet, 4);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch1St5TutorialSet, 5);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch1St5TutorialSet, 6);
        yield return new WaitForSeconds(0.3f);
        frameSetting(ch1St5TutorialSet, 7);
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(_ch1St5TutorialStart());
    }
    /// <summary>
    /// Seven frames with uneven holds: 0.2 s for frames 0 to 2, 0.8 s on frame 3, 0.2 s for frames
    /// 4 and 5, and 0.4 s on frame 6. One cycle is 0.6 + 0.8 + 0.4 + 0.4 = 2.2 s.
    /// </summary>
    IEnumerator _ch1St1TutorialStart()
    {
        frameSetting(ch1St1TutorialSet, 0);
        yield return new WaitForSeconds(0.2f);
        frameSetting(ch1St1TutorialSet, 1);
        yield return new WaitForSeconds(0.2f);
        frameSetting(ch1St1TutorialSet, 2);
        yield return new WaitForSeconds(0.2f);
        frameSetting(ch1St1TutorialSet, 3);
        yield return new WaitForSeconds(0.8f);
        frameSetting(ch1St1TutorialSet, 4);
        yield return new WaitForSeconds(0.2f);
        frameSetting(ch1St1TutorialSet, 5);
        yield return new WaitForSeconds(0.2f);
        frameSetting(ch1St1TutorialSet, 6);
        yield return new WaitForSeconds(0.4f);
        StartCoroutine(_ch1St1TutorialStart());
    }

    /// <summary>
    /// Leaves obj[num] as the only active element by visiting every element and switching each one
    /// on or off, so the previous frame never lingers. If num is negative or not less than
    /// obj.Length, no index matches and every element is hidden. A null array or a null element
    /// throws.
    /// </summary>
    void frameSetting(GameObject[] obj, int num) {
        for(int i =0;i<obj.Length; i++) {
            if(i == num) {
                obj[i].SetActive(true);
            } else {
                obj[i].SetActive(false);
            }
        }
    }
}
