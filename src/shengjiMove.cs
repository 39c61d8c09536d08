using UnityEngine;

/// <summary>
/// A merge particle: flies to mubiaodian, where the new cat appears, and vanishes there.
/// </summary>
public class shengjiMove : MonoBehaviour {

    public Vector2 mubiaodian;
    public float speed = 2f;

    void FixedUpdate() {
        Vector3 pos = gameObject.transform.position;
        Vector3 mubiao = new Vector3(mubiaodian.x, mubiaodian.y, pos.z);
        gameObject.transform.position = Vector3.MoveTowards(pos, mubiao, speed * Time.deltaTime);
        if (Vector3.Distance(gameObject.transform.position, mubiao) < 0.01f) {
            Destroy(gameObject);
        }
    }
}
