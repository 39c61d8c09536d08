/*
 * Maps a Slider's value to the rotation of maoObj's "xian" child. A/Left and D/Right nudge the
 * value by 0.01 per physics tick. Any change since the last tick turns "xian" about Z by 90° per
 * 0.5 of slider travel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 实现发射线
/// 玩法：按键来控制发射方向
/// </summary>
public class zhizhen : MonoBehaviour
{
    //滑动块
    public Slider slider;
    //过往位置
    public float oldValue;
    //对象物体
    public GameObject maoObj;

    void Start()
    {
        slider = gameObject.GetComponent<Slider>();
        slider.value = 0.5f;
        oldValue = slider.value;
    }

    // Update is called once per frame
    void Update()
    {

    }


    void FixedUpdate() {
        // The change is applied before the key input, so a key nudge rotates the line on the next
        // tick.
        if (slider.value != oldValue) {
            xia();
        }
        /////////shukong/////////
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) {
            slider.value -= 0.01f;
        }
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) {
            slider.value += 0.01f;
        }
    }

    public void xia() {
        var temp = Mathf.Abs(slider.value - oldValue);
        if ((slider.value - oldValue) < 0) {
            // A drop from 0.5 to 0.4 gives 0.1 / 0.5 × 90 = 18° of positive rotation; a rise turns
            // the same amount the other way.
            float a = (temp / 0.5f) * 90;
            maoObj.transform.Find("xian").gameObject.transform.Rotate(new Vector3(0, 0, a));
        }
        else {
            float a = (temp / 0.5f) * 90;
            maoObj.transform.Find("xian").gameObject.transform.Rotate(new Vector3(0, 0, a*(-1)));
        }
        // Later changes are measured from this value, so each change rotates the line only once.
        oldValue = slider.value;
    }

}
