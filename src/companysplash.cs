/*
 * Runs the splash: Awake tweens go to z -1.7. FadeIn then half-darkens the camera after a
 * five-second delay, and done loads the scene named "game".
 */
using UnityEngine;

public class companysplash : MonoBehaviour
{

    public GameObject go;
    
    void Awake()
    {
        
        iTween.MoveTo(go, iTween.Hash("z", -1.7, "delay", 0, "onComplete", "FadeIn", "onCompleteTarget", this.gameObject));
    }

    void Start()
    {
    }
    
    void FadeIn()
    {        
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 0.5, "delay", 5, "onComplete", "done", "onCompleteTarget", this.gameObject));
    }
    void done()
    {
        Application.LoadLevel("game");
    }

    void menu()
    {
        
    }
}
