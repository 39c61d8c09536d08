/*
 * Plays an animation when the object is clicked, choosing the state from the object's name.
 */
using UnityEngine;

public class qiuButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The Animator stays disabled until the first click, so no state plays on load.
        gameObject.GetComponent<Animator>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Names "1" to "7" map to maoxianqiu and then maoxianqiu 1 through maoxianqiu 6, so name n
    /// plays suffix n - 1. Each click restarts the state at normalized time 0 on layer -1. Any
    /// other name plays no animation but still gets the click sound.
    /// </summary>
    public void OnPointerClick()
    {
        if(gameObject.name == "1")
        {

            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<Animator>().Play("maoxianqiu", -1, 0);
        }
        if (gameObject.name == "2")
        {
            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<Animator>().Play("maoxianqiu 1", -1, 0);
        }
        if (gameObject.name == "3")
        {
            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<Animator>().Play("maoxianqiu 2", -1, 0);
        }
        if (gameObject.name == "4")
        {
            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<Animator>().Play("maoxianqiu 3", -1, 0);
        }
        if (gameObject.name == "5")
        {
            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<Animator>().Play("maoxianqiu 4", -1, 0);
        }
        if (gameObject.name == "6")
        {
            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<Animator>().Play("maoxianqiu 5", -1, 0);
        }
        if (gameObject.name == "7")
        {
            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<Animator>().Play("maoxianqiu 6", -1, 0);
        }
        SoundManager.Instance.PlayEffect(SoundName.click,1);
    }
   
}
