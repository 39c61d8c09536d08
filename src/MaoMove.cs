using UnityEngine;

/// <summary>
/// Walks a small cat to its target at a steady pace. A free cat (style 0, isExe 0) that got there
/// picks a new point within xianzhi of the big cat.
/// </summary>
public class MaoMove : MonoBehaviour {

    public int style;//0自由 1…5出征目的地
    public int isExe;//出征中为1
    public Vector3 terget;
    public float xianzhi = 1.5f;
    public float speed = 1f;

    void FixedUpdate() {
        Vector3 pos = gameObject.transform.position;
        Vector3 mubiao = new Vector3(terget.x, terget.y, pos.z);
        gameObject.transform.position = Vector3.MoveTowards(pos, mubiao, speed * Time.deltaTime);
        if (style == 0 && isExe == 0 && Vector3.Distance(gameObject.transform.position, mubiao) < 0.01f) {
            Vector3 jumao = GameObject.Find("jumao").transform.position;
            terget = new Vector3(jumao.x + Random.Range(-xianzhi, xianzhi), jumao.y + Random.Range(-xianzhi, xianzhi));
        }
    }

    public void setTerget(Vector3 t) {
        terget = t;
    }

    public void setXianzhi(float num) {
        xianzhi = num;
    }

    //升级效果
    public void shengjixiaoguo() {
        gameObject.GetComponent<Animator>().Play("shengji", -1, 0);
    }
}
