/*
 * Plays "loadingClose" or "loadingOpen" on both loading Animators together, so the two always play
 * the same state.
 */
using UnityEngine;

public class loadingImgController : MonoBehaviour
{
    public Animator loadingR;
    public Animator loadingL;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void close() {
        loadingR.Play("loadingClose");
        loadingL.Play("loadingClose");
    }
    public void open()
    {
        loadingR.Play("loadingOpen");
        loadingL.Play("loadingOpen");
    }
}
