using UnityEngine;

public class dingshiShanchu : MonoBehaviour
{   //计时开始时间
    private float time;
    // Use this for initialization
    void Start()
    {
        time = Time.time;
    }

    void FixedUpdate()
    {
        // The object destroys itself 1.5 s after Start, counted in fixed steps.
        if ((Time.time - time) > 1.5f)
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
