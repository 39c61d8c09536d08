/*
 * Drifts a sprite by a fixed random step each physics tick, starts fading it after a random 0.6 to
 * 1.5 s, and destroys it 3.5 s after Start.
 */
using UnityEngine;
/// <summary>
/// 漂移物体消失
/// </summary>
public class downXiaoshi : MonoBehaviour
{   //移动偏移
    private Vector3 poss;
    //总体时间
    private float overTime;
    //自动销毁时间
    private float xiaoshiTime;
    //随机时间
    private float suijiTime;
    // Use this for initialization
    void Start()
    {
        overTime = Time.time;
        xiaoshiTime = Time.time;
        // Each axis gets a step within ±0.01 units, applied on every FixedUpdate.
        poss = new Vector3(Random.Range(-0.01f, 0.01f), Random.Range(-0.01f, 0.01f));
        suijiTime = Random.Range(0.6f, 1.5f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        //逐渐消失判断
        if ((Time.time - xiaoshiTime) > suijiTime)
        {
            Color imageColor = gameObject.GetComponent<SpriteRenderer>().color;
            // Alpha drops 0.015 per tick, so a sprite starting fully opaque needs about 67 ticks
            // to become invisible.
            imageColor.a -= 0.015f;
            gameObject.GetComponent<SpriteRenderer>().color = imageColor;
        }
        //坐标偏移处理
        gameObject.transform.position = new Vector3(gameObject.transform.position.x + poss.x, gameObject.transform.position.y + poss.y, gameObject.transform.position.z);
        //自动销毁判断
        if ((Time.time - overTime) > 3.5f)
        {
            Destroy(gameObject);
        }
    }
}
