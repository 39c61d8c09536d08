/*
 * Runs the exit from the title screen. startGames plays a sound, activates Main_t and Tanqiu_t
 * under Main Camera, starts the title and light animations, destroys newlizi and newlizi2 and
 * records closeTime. While isClose is set, FixedUpdate lowers by 0.015 per step the alpha of the
 * background, button, both chibang images, the text and the start_image sprite, and this object's
 * audio volume. After 3 seconds it hides the start objects and clears isClose.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class startGame : MonoBehaviour
{
    public GameObject zi;
    public GameObject chibang1;
    public GameObject chibang2;
    public GameObject beijing;
    public GameObject button;
    public SpriteRenderer startimage;
    /// <summary>
    /// Time.time when startGames ran; FixedUpdate measures the 3-second wait from it.
    /// </summary>
    private float closeTime;
    private bool isClose;

    public Image bejing1;
    public Image button1;
    public Image chibang11;
    public Image chibang22;
    public Text zi1;

    // Use this for initialization
    void Start()
    {
        isClose = false;
        bejing1 = beijing.GetComponent<UnityEngine.UI.Image>();
        button1 = button.GetComponent<UnityEngine.UI.Image>();
        chibang11 = chibang1.GetComponent<UnityEngine.UI.Image>();
        chibang22 = chibang2.GetComponent<UnityEngine.UI.Image>();
        zi1 = zi.GetComponent<UnityEngine.UI.Text>();
        // Overwrites any inspector value with the start_image object found in the scene.
        startimage = GameObject.Find("start_image").gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void FixedUpdate()
    {
        if (isClose == true)
        {
            // The 3-second wait outlasts the fade: at a 0.02 s fixed step, alpha 1 falls to 0
            // after about 67 steps, roughly 1.3 s.
            if (Time.time - closeTime > 3)
            {
                GameObject.Find("startButtons").gameObject.SetActive(false);
                isClose = false;
                GameObject.Find("Canvass").transform.Find("biaoti").gameObject.SetActive(false);
                GameObject.Find("start_image").gameObject.SetActive(false);
                GameObject.Find("Canvass").transform.Find("zhuyao").gameObject.SetActive(false);
            }
            // Runs on the final step too, so one more decrement is applied as the objects are
            // hidden.
            startCloseStartWindow(); 
        }
    }
    public void startGames()
    {
        // A second click during the fade finds the particle spawners gone; the first one counts.
        if (isClose)
        {
            return;
        }
        GameObject.Find("startButtons").GetComponent<AudioSource>().Play();
        // Reached through Main Camera because GameObject.Find only returns active objects, and
        // these are switched on here.
        GameObject.Find("Main Camera").transform.Find("Main_t").gameObject.SetActive(true);
        GameObject.Find("Main Camera").transform.Find("Tanqiu_t").gameObject.SetActive(true);
        closeTime = Time.time;
        isClose = true;
        GameObject.Find("biaoti").GetComponent<Animator>().Play("biaotichuxian1");
        GameObject.Find("Canvass").transform.Find("GameObject").transform.Find("Image (1)").GetComponent<Animator>().Play("guangzhaozhuan1");
        GameObject.Find("Canvass").transform.Find("GameObject").GetComponent<Animator>().Play("guangzhaozhuan2");
        Destroy(GameObject.Find("newlizi").gameObject);
        Destroy(GameObject.Find("newlizi2").gameObject);
    }
    public void startCloseStartWindow()
    {
        Color temcolor = bejing1.color;
        temcolor.a -= 0.015f;
        bejing1.color = temcolor;

        temcolor = button1.color;
        temcolor.a -= 0.015f;
        button1.color = temcolor;

        temcolor = chibang11.color;
        temcolor.a -= 0.015f;
        chibang11.color = temcolor;

        temcolor = chibang22.color;
        temcolor.a -= 0.015f;
        chibang22.color = temcolor;

        temcolor = zi1.color;
        temcolor.a -= 0.015f;
        zi1.color = temcolor;

        temcolor = startimage.color;
        temcolor.a -= 0.015f;
        startimage.color = temcolor;

        // Volume falls at the same rate as alpha, so the sound and the images fade together.
        gameObject.GetComponent<AudioSource>().volume -= 0.015f;
    }
}
