/*
 * Spawns tinted, shrunken copies of the lizi prefab at this object's position, which is read as
 * screen coordinates and converted to world space by the main camera.
 */
using UnityEngine;

public class newLizi : MonoBehaviour {

    public GameObject lizi;
    /// <summary>
    /// Set only in Start, so once 0.3 s have passed since then, a copy is spawned on every fixed
    /// step.
    /// </summary>
    private float preTime;
    
    // Use this for initialization
	void Start () {
        preTime = Time.time;
    }
	
	// Update is called once per frame
	void Update () {
    }
    void FixedUpdate()
    {

        if(Time.time - preTime > 0.3f)
        {
            newLIZI();
        }
    }

    void newLIZI()
    {
        GameObject newLizi = Instantiate(lizi);
        Vector3 place = Camera.main.ScreenToWorldPoint(this.transform.position);
        newLizi.transform.position = new Vector3(place.x, place.y, 11);
        // Dividing by fl, between 1.5 and 3, leaves the copy at one third to two thirds of the
        // prefab scale; the two-argument Vector3 sets the z scale to 0.
        float fl = UnityEngine.Random.Range(1.5f,3f);
        Color temcolor = newLizi.GetComponent<SpriteRenderer>().color;
        // Green and blue vary between 0.6 and 1, while red and alpha stay as in the prefab.
        temcolor.g = UnityEngine.Random.Range(0.6f, 1f);
        temcolor.b = UnityEngine.Random.Range(0.6f, 1f);
        newLizi.GetComponent<SpriteRenderer>().color = temcolor;
        newLizi.transform.localScale = new Vector3(newLizi.transform.localScale.x / fl, newLizi.transform.localScale.y / fl);
    }
}
