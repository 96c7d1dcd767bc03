/*
 * Shows the intro logos and then hands over to PageLoading through a chain of timed tweens. Awake
 * finds the two logo objects and the background and sets the logos' scale, and Start gives all
 * three their textures. appear starts a 0.2-second iTween value tween from transparent to white.
 * Its oncomplete calls completeAppear, which waits 1 second and tweens back to transparent over
 * 0.5 seconds. That tween's oncomplete calls completeDisappear, which moves to PageLoading.
 */
using UnityEngine;

public class PageLogo : PageManager
{
    GameObject mEvrerel;
    GameObject mYoung;

    GameObject mBg;

    void Awake()
    {        
        mEvrerel   = Util.FindComponent<GameObject>(gameObject, "01_Logo_Evrerel", false);
        mYoung  = Util.FindComponent<GameObject>(gameObject, "01_Logo_Young", false);

        mBg = FindComponent<GameObject>("01_Logo_bg");
        
        mEvrerel.transform.localScale = new Vector2(468, 124);
        mYoung.transform.localScale = new Vector2(463, 107);        
    }

    void Start()
    {
        EventManager.Change_Texture(mEvrerel,  "12_Lodingo/00_intro_logo_zalsaria");
        EventManager.Change_Texture(mYoung, "12_Lodingo/00_intro_logo_torsavia");

        EventManager.Change_Texture(mBg, "12_Lodingo/01_Intro_logo_bg");
    }

    void StartFadeInOut()
    {
        Color fFrom = new Color(1, 1, 1, 0);
        Color fTo = Color.white;

        // iTween calls the onupdate and oncomplete handlers by their method names on gameObject,
        // so renaming updateColor or completeAppear silently breaks the chain to PageLoading.
        iTween.ValueTo
        (
            gameObject,
            iTween.Hash
            (
                "from", fFrom,
                "to", fTo,
                "onupdate", "updateColor",
                "time", 0.2f ,
                "oncomplete", "completeAppear"
            )
        );
    }

    void completeAppear()
    {
        Color fFrom = Color.white;
        Color fTo = new Color(1, 1, 1, 0);

        iTween.ValueTo
        (
            gameObject,
            iTween.Hash
            (
                "from", fFrom,
                "to", fTo,
                "onupdate", "updateColor",
                "time", 0.5,
                "delay", 1.0f,
                "oncomplete", "completeDisappear"
            )
        );
    }

    void completeDisappear()
    {
        gm.MoveToPage("PageLoading");
    }

    void updateColor(Color newValue)
    {
    }

    public override void appear()
    {
        StartFadeInOut();
    }

    public override void success_Recv_Data()
    {
    }
}
