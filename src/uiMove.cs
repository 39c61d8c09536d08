/*
 * Slides a UI element toward terget each fixed step at speedUp units per second. It sets the alpha
 * of its Image and child Text from its distance to the origin, so items fade in as they move out
 * and fade out as close returns them to (0, 0). open chooses the destination from the object's
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
public class uiMove : MonoBehaviour
{
    public Vector3 terget = new Vector3(0, 0);
    public float speedUp = 100;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void FixedUpdate()
    {
        // At the default 100 units per second, reaching (240, 220) from the origin, about 326
        // units, takes about 3.3 s.
        this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, terget, Time.deltaTime * speedUp);
        // Alpha is |x| / 240, switching to |y| when x is below 0.002, which includes every
        // negative x: lanmao at (-240, 220) gets 220 / 240 ≈ 0.92, and heimao at (240, 220) gets
        // 1.
        float temp_num = gameObject.transform.localPosition.x;
        if (gameObject.transform.localPosition.x < 0.002f)
        {
            temp_num = gameObject.transform.localPosition.y;
        }

        Color color = gameObject.GetComponent<Image>().color;
        color.a = Mathf.Abs(temp_num) * (1 / 240.0f);
        gameObject.GetComponent<Image>().color = color;

        Color color1 = gameObject.transform.Find("Text").GetComponent<Text>().color;
        color1.a = color.a;
        gameObject.transform.Find("Text").GetComponent<Text>().color = color1;
    
    
    }
    
    /// <summary>
    /// Any name other than the five leaves terget unchanged.
    /// </summary>
    public void open()
    {
        if (gameObject.name == "lanmao")
        {

            terget = new Vector3(-240.0f, 220);
        }
        if (gameObject.name == "heimao")
        {

            terget = new Vector3(240.0f, 220);
        }
        if (gameObject.name == "hongmao")
        {

            terget = new Vector3(-240.0f, -220);
        }
        if (gameObject.name == "baimao")
        {

            terget = new Vector3(240.0f, -220);
        }
        if (gameObject.name == "chuzheng")
        {

            terget = new Vector3(0,250);
        }
    }
    public void close()
    {
        terget = new Vector3(0, 0);
    }
}
