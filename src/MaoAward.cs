using UnityEngine;

/// <summary>
/// A cat back from a trip counts down jishiTime, then hands over its award and is free again.
/// </summary>
public class MaoAward : MonoBehaviour {

    //奖励倒计时中
    public bool isJIshi;
    public bool isJiangli;
    public float jishiTime = 5f;
    public int award = 50;
    private float startTime;

    void FixedUpdate() {
        if (isJIshi && Time.time - startTime > jishiTime) {
            isJIshi = false;
            if (isJiangli) {
                isJiangli = false;
                GameObject.Find("jumao").GetComponent<MaoMoudle>().addFood(award);
                SoundManager.Instance.PlayEffect(SoundName.huode, 1);
            }
            gameObject.GetComponent<MaoMove>().isExe = 0;
            gameObject.GetComponent<MaoMove>().style = 0;
            GameObject.Find("bg_map").GetComponent<GameMain>().saveData();
        }
    }

    /// <summary>
    /// jiangli: an award waits for this cat; jishi: its countdown starts now.
    /// </summary>
    public void setAwardState(bool jiangli, bool jishi) {
        isJiangli = jiangli;
        isJIshi = jishi;
        startTime = Time.time;
    }
}
