using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Guanggao_Click : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

     /// <summary>
     /// Null is passed as the reward handler, so this call itself attaches nothing to do when the
     /// ad ends.
     /// </summary>
     public void Click()
  {
        //调用广告播放
        AdManager.Instance.ShowRewardAd(null);
  }

}
