using UnityEngine;

/// <summary>
/// Orders the drawing of the small cats: lower on screen in front; below the big cat's ground line
/// in front of the big cat, above it behind.
/// </summary>
public class Layout : MonoBehaviour {

    // Main_Jumao indexes this by maoSize, which reaches 1000 before its cap refuses a new cat.
    public GameObject[] maoObj = new GameObject[1001];
    //巨猫脚下的地面线, 相对巨猫中心
    public float diPoi;

    void LateUpdate() {
        float dimian = gameObject.transform.position.y + diPoi;
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = (int)(-dimian * 100);
        for (int i = 0; i < maoObj.Length; i++) {
            if (maoObj[i] != null) {
                maoObj[i].GetComponent<SpriteRenderer>().sortingOrder = (int)(-maoObj[i].transform.position.y * 100);
            }
        }
    }
}
