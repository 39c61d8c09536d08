using UnityEngine;
/// <summary>
/// 实现自动销毁
/// 用来销毁爆炸物体
/// </summary>
public class zidongxiaoshi : MonoBehaviour
{   //时间标记
    private float startTime;
    //销毁时间
    public float time = 1.5f;
    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
        gameObject.GetComponent<Animator>().Play("baozha");
    }

    // Update is called once per frame
    void Update()
    {
        // The object removes itself after time seconds, which is 1.5 by default.
        if ((Time.time - startTime) > time)
            Destroy(gameObject);
    }
}
