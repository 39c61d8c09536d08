/*
 * Runs a loading screen from FixedUpdate. Each fixed step moves a progress slider forward by
 * value, fading the sprite and canvas in while progress is low and out once it is full. Early in
 * the fade-out, type picks the scene to activate: 1 opens the Tanqiu root and sets it up according
 * to rukou, and 2 opens the Main root with its start animations. When the canvas is fully
 * transparent, GameMain.saveData runs and the loader destroys itself. initJiazai and setType set
 * up the starting state and must run before the fade-out begins.
 */
using UnityEngine;
using UnityEngine.UI;

public class jiazai : MonoBehaviour {

    public GameObject jindutiao;
    public Slider slider;
    /// <summary>
    /// 1 selects the contest setup (setBiSaiInfo(true), gameType 1) and 2 selects the outdoor setup
    /// (false, gameType 2). Any other value sets neither.
    /// </summary>
    public int rukou = 0;
    /// <summary>
    /// Progress added per fixed step. With Unity's default 0.02 s fixed timestep, 0.005 takes 200
    /// steps, about 4 s, to reach 1.
    /// </summary>
    public float value = 0.005f;
    public int type = 1;
	// Use this for initialization
	void Start () {
        jindutiao = transform.Find("Canvas").transform.Find("jiazaitiao").gameObject;
        slider = jindutiao.GetComponent<Slider>();
        SoundManager.Instance.PlayBGM(SoundName.jiazai);
        SoundManager.Instance.PlayEffect(SoundName.jiazaijinru);
        // The start object under Main Camera is hidden during loading and shown again only on the
        // type 2 path.
        GameObject.Find("Main Camera").transform.Find("start").gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void FixedUpdate() {
        // While progress is below 0.1, the sprite and canvas alpha each rise by 0.1 per step. At
        // 0.005 per step this phase lasts 20 steps.
        if(slider.value < 0.1f) {
            Color color = gameObject.GetComponent<SpriteRenderer>().color;
            color.a += 0.1f;
            gameObject.GetComponent<SpriteRenderer>().color = color;

            transform.Find("Canvas").GetComponent<CanvasGroup>().alpha += 0.1f;
        }
        // Slider.value is clamped to the slider's maximum, so with a maximum of 1 the check on the
        // next condition is reached.
        if (slider.value < 1) {
            slider.value += value;
        } 
        // Alpha falls by 0.05 per step. Starting from 1, it reaches 0.9 after 2 steps and 0 after
        // 20.
        if (slider.value >= 1) {
            Color color = gameObject.GetComponent<SpriteRenderer>().color;
            color.a -= 0.05f;
            gameObject.GetComponent<SpriteRenderer>().color = color;

            transform.Find("Canvas").GetComponent<CanvasGroup>().alpha -= 0.05f;
            if (transform.Find("Canvas").GetComponent<CanvasGroup>().alpha <= 0.9f) {
                // The inactive check makes the scene switch happen once. After activation the
                // condition is false, even though alpha stays at or below 0.9.
                if (type == 1 && !GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").gameObject.active) {
                    GameObject.Find("bg_map").GetComponent<GameMain>().initCloseAnima();
                    
                    //弹球系统开启
                    GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").gameObject.SetActive(true);
                    if (rukou == 1) {
                        //加载弹球比赛
                        GameObject.Find("bg_map").GetComponent<GameMain>().setBiSaiInfo(true);
                        GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").Find("mao").GetComponent<shooterSystem>().gameType = 1;
                    } else if(rukou == 2) {
                        //加载弹球户外
                        GameObject.Find("bg_map").GetComponent<GameMain>().setBiSaiInfo(false);
                        GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").Find("mao").GetComponent<shooterSystem>().gameType = 2;
                    }
                    GameObject.Find("bg_map").GetComponent<GameMain>().cloceMaojiao();
                    // shooterSystem.gameType is assigned above before initGameStyle runs.
                    GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").Find("mao").GetComponent<shooterSystem>().initGameStyle();
                    playWancheng();
                }
                // This path relies on initJiazai having deactivated Main. Otherwise the check
                // fails and the switch is skipped.
                if(type == 2 && !GameObject.Find("Main_t").transform.Find("Main").gameObject.active) {
                    //加载发展背景
                    
                    GameObject.Find("Main_t").transform.Find("Main").gameObject.SetActive(true);
                    GameObject.Find("Main Camera").transform.Find("start").gameObject.SetActive(true);
                    GameObject.Find("Main Camera").transform.Find("start").transform.Find("Canvass").transform.Find("GameObject").transform.Find("Image (1)").GetComponent<Animator>().Play("guangzhaozhuan1");
                    GameObject.Find("Main Camera").transform.Find("start").transform.Find("Canvass").transform.Find("GameObject").GetComponent<Animator>().Play("guangzhaozhuan2");
                    GameObject.Find("bg_map").GetComponent<GameMain>().initCloseAnima();
                    GameObject.Find("bg_map").GetComponent<GameMain>().qingsuan();
                    GameObject.Find("bg_map").GetComponent<GameMain>().openMaojiao();
                    SoundManager.Instance.PlayBGM(SoundName.cirmusic);
                    playWancheng();
                }
                
            }
            // CanvasGroup alpha is clamped at 0, so this condition is eventually met, and saving
            // happens just before the loader is destroyed.
            if (transform.Find("Canvas").GetComponent<CanvasGroup>().alpha <= 0) {
                
                GameObject.Find("bg_map").GetComponent<GameMain>().saveData();
                
                Destroy(gameObject);
                
            }
        }
    }
    /**
     * 播放加载完成音效
     */
    public void playWancheng() {
        SoundManager.Instance.PlayEffect(SoundName.jiazaiwancheng);
    }
    /// <summary>
    /// Changes which scene FixedUpdate activates. It takes effect only if called before alpha drops
    /// to 0.9.
    /// </summary>
    public void setType(int t) {
        type = t;
    }

    /// <summary>
    /// Deactivates the root that the current type will replace: type 1 hides Main and type 2 hides
    /// Tanqiu. Call it after setType, so that the matching inactive check in FixedUpdate passes.
    /// </summary>
    public void initJiazai() {
        if(type == 1) {
            GameObject.Find("Main_t").transform.Find("Main").gameObject.SetActive(false);
        }
        if(type == 2) {
            GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").gameObject.SetActive(false);
        }
        
    }
}
