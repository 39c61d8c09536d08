/*
 * Turns a held pointer press into repeated calls on the GameMain component of "bg_map". A press
 * fires once at once, then again whenever more than 0.1 s has passed, until the pointer is
 * released or leaves. The pointer handlers only set flags and the press time; Update does the
 * firing, and dianji picks the call by leixing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//功能：长按连续触发
public class deepButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerExitHandler {
    //按住时间
    private float delay = 0.2f;
    //按住标记
    private bool isDown = false;
    //最后按住时间
    private float lastIsDownTime;
    //首次按下标记
    private bool isStart = true;
    //类型
    public int leixing;
    //游戏管理类
    public GameMain GM;
    void start() {
        GM = GameObject.Find("bg_map").gameObject.GetComponent<GameMain>();
    }

    // Update is called once per frame
    void Update() {
        // GM is looked up by name whenever it is still null, so a button placed before "bg_map"
        // exists still finds it later.
        if (GM == null) {
            GM = GameObject.Find("bg_map").gameObject.GetComponent<GameMain>();
        }
        if (isDown) {   //按下判定
            if (isStart) {
                dianji();
                isStart = false;
            }
            // lastIsDownTime starts at the press time, so the first repeat comes about 0.1 s after
            // the immediate first call.
            if ((Time.time - lastIsDownTime) > 0.1f) {
                dianji();
                lastIsDownTime = Time.time;
            }
        }
    }

    private void dianji() {
        // leixing values 1 to 5 each map to one call; any other value does nothing.
        if (leixing == 1) {
            GM.chuzhengzuoshang();
        }
        if (leixing == 2) { 
            GM.chuzhengyouxia();
        }
        if (leixing == 3) {
            GM.chuzhengzuoxia();
        }
        if (leixing == 4) {
            GM.chuzhengyou();
        }
        if (leixing == 5) {
            GM.chuzhengzuo();
        }
    }



    #region IPointerDownHandler 接口实现
    public void OnPointerDown(PointerEventData eventData) {
        isDown = true;
        lastIsDownTime = Time.time;
        isStart = true;
    }
    #endregion

    #region IPointerUpHandler 接口实现
    public void OnPointerUp(PointerEventData eventData) {
        isDown = false;
        // Leaving the button counts as a release, so dragging off it stops the repeats.
        isStart = false;
    }
    #endregion

    #region IPointerExitHandler 接口实现
    public void OnPointerExit(PointerEventData eventData) {
        isDown = false;
        isStart = false;
    }
    #endregion
}
