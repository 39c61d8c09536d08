using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the food the player has, mirrored into Main_Jumao.mZhi.ziyuan, and the number of small
/// cats, and shows both on Main/Canvas.
/// </summary>
public class MaoMoudle : MonoBehaviour {

    public int food;
    public int maoSize;

    public void initMoudle() {
        food = 0;
        maoSize = 0;
    }

    public void addFood(int num) {
        food += num;
        gameObject.GetComponent<Main_Jumao>().mZhi.ziyuan = food;
        sysnShow();
    }

    public void reduceFood(int num) {
        food -= num;
        gameObject.GetComponent<Main_Jumao>().mZhi.ziyuan = food;
        sysnShow();
    }

    public void addMaoSize(int num) {
        maoSize += num;
        sysnShow();
    }

    public void deleteMaoSize(int num) {
        maoSize -= num;
        sysnShow();
    }

    public void sysnShow() {
        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("ziyuan").GetComponent<Text>().text = food.ToString();
        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("maoshu").GetComponent<Text>().text = maoSize.ToString();
    }
}
