/*
 * Shows the background child as a cover while isOpen is false and hides it while isOpen is true;
 * Start applies the inspector value, and setLockState stores a new one and reapplies it.
 */
using UnityEngine;

public class otherGameLock : MonoBehaviour {

    public bool isOpen = true;

    // Use this for initialization
    void Start () {

        oCLock();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void oCLock()
    {
        if (isOpen)
        {
            gameObject.transform.Find("background").gameObject.SetActive(false);

        }
        else
        {
            gameObject.transform.Find("background").gameObject.SetActive(true);
        }
    }

    public void setLockState(bool state)
    {

        isOpen = state;
        oCLock();
    }
}
