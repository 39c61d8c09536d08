using UnityEngine;

/// <summary>
/// A ball of the match. Two balls of one type merge into a hebing ball; two hebing balls burst into
/// new balls; any other pair only knocks.
/// </summary>
public class liziSystem : MonoBehaviour {

    public int type;//球的类型, obj中的序号
    public bool isHebing;//合并球体
    public int hebingFen = 20;
    public int baozhaFen = 50;
    private bool isOver;

    void OnCollisionEnter2D(Collision2D coll) {
        liziSystem other = coll.gameObject.GetComponent<liziSystem>();
        // Both balls are told of one contact, so the first to hear it handles the pair.
        if (other == null || isOver || other.isOver) {
            return;
        }
        shooterSystem ss = GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("mao").GetComponent<shooterSystem>();
        Vector3 pos = (gameObject.transform.position + other.transform.position) / 2;
        if (isHebing && other.isHebing) {
            isOver = true;
            other.isOver = true;
            Destroy(gameObject);
            Destroy(other.gameObject);
            Instantiate(ss.kuosan, pos, new Quaternion());
            ss.baozha(pos);
            ss.addFenshu(baozhaFen);
            SoundManager.Instance.PlayEffect(SoundName.dahebing);
        } else if (!isHebing && !other.isHebing && type == other.type) {
            isOver = true;
            other.isOver = true;
            Destroy(gameObject);
            Destroy(other.gameObject);
            Instantiate(ss.liziObj[type], pos, new Quaternion());
            GameObject temp = Instantiate(ss.hebing, pos, new Quaternion());
            temp.transform.SetParent(GameObject.Find("qiu").transform);
            temp.GetComponent<liziSystem>().isHebing = true;
            // The merged ball keeps the pair's momentum.
            Vector2 v1 = gameObject.GetComponent<Rigidbody2D>().velocity;
            Vector2 v2 = other.GetComponent<Rigidbody2D>().velocity;
            temp.GetComponent<Rigidbody2D>().velocity = new Vector2((v1.x + v2.x) / 2, (v1.y + v2.y) / 2);
            ss.addFenshu(hebingFen);
            SoundManager.Instance.PlayEffect(SoundName.hebing);
        } else if (gameObject.GetInstanceID() < coll.gameObject.GetInstanceID()) {
            SoundManager.Instance.PlayEffect(SoundName.pengzhuang);
        }
    }
}
