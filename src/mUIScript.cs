/*
 * Drives a settings menu and several pop-up panels in one scene. Button handlers such as
 * openShezhi and closeShezhi set isopen and isRun. FixedUpdate then eases the y of the Content
 * transform toward one of the two heights stored in target until it is close enough, and clears
 * isRun. Opening the menu refreshes the tizhong, level and otherGame displays through
 * gengxinJiemian, which reads growUp and BigNum from the Main_Jumao on jumao and the level range
 * from GameMain. The store, hint board and about panels are shown and hidden by toggling objects
 * reached by path under Main_t and by starting named Animator states, each with a sound effect.
 */
using UnityEngine;
using DG.Tweening;

public class mUIScript : MonoBehaviour
{

    /// <summary>
    /// 0 means settled closed, 1 means opening or open, 2 means closing; FixedUpdate resets 2 to 0
    /// when the close finishes.
    /// </summary>
    public int      isopen;//菜单位置
    /// <summary>
    /// True while FixedUpdate is still easing; openShezhi and closeShezhi start no new move while
    /// it is set.
    /// </summary>
    public bool     isRun; //菜单运动
    /// <summary>
    /// Assigned in Start from GameObject.Find("Content"), which returns the first active object
    /// with that name in the scene. That need not be the Content child that the gengxin methods
    /// read through this object's transform.
    /// </summary>
    public Transform _openPoi;

    /// <summary>
    /// x holds the open height and y the closed height for the local y of Content; Start overwrites
    /// any inspector value with 1550 and 525.1.
    /// </summary>
    public Vector2 target = new Vector2(0, 0);

    public GameObject jumaoObj;
    public GameMain GMObj;

    /// <summary>
    /// openTishiban indexes this array as type minus one, so type 5 reads entry 4.
    /// </summary>
    public Sprite[] tishipai;


    void        Start()
    {

        _openPoi = GameObject.Find("Content").transform;
        jumaoObj = GameObject.Find("jumao");
        GMObj = GameObject.Find("bg_map").GetComponent<GameMain>();
        target.x = 1550f;
        target.y = 525.1f;
        GMObj.initCloseAnima();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each step moves the y of Content a fraction of the remaining gap. Lerp(target, current, t)
    /// multiplies the gap by t, and with a 0.02 s fixed step t = 30.01 × 0.02 ≈ 0.6. So the
    /// 1024.9-unit gap from 525.1 to 1550 shrinks to about 615, then about 369, and so on.
    /// </summary>
    void FixedUpdate()
    {
        if (isopen == 1 && isRun)
        {
            Vector3 tempV3 = _openPoi.localPosition;
            tempV3.y = Mathf.Lerp(target.x, _openPoi.localPosition.y, 30.01f * Time.deltaTime);
            _openPoi.localPosition = tempV3;
            // Opening stops within 0.1 units and leaves isopen at 1, so the next openShezhi click
            // closes the menu.
            if (Mathf.Abs(_openPoi.localPosition.y - target.x) < 0.1f)
            {
                isRun = false;
            }
        }
        if (isopen == 2 && isRun)
        {
            Vector3 tempV3 = _openPoi.localPosition;
            tempV3.y = Mathf.Lerp(target.y, _openPoi.localPosition.y, 30.01f * Time.deltaTime);
            _openPoi.localPosition = tempV3;
            // Closing uses a tighter 0.01 threshold and resets isopen to 0, which makes the menu
            // openable again.
            if (Mathf.Abs(_openPoi.localPosition.y - target.y) < 0.01f)
            {


                isopen = 0;

                isRun = false;
            }
        }
    }

    /// <summary>
    /// Toggles the menu: in any state but 1, with no move running, it starts opening; from a
    /// finished open it starts closing. The first branch sets isRun, so the second cannot also run
    /// in the same call. While a move is running neither branch runs and only the sound plays.
    /// </summary>
    public void openShezhi()
    {
        if (isopen != 1 && !isRun)
        {
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("shezhiback").gameObject.SetActive(true);

            isopen = 1;
            isRun = true;
            // Runs as the menu starts to open, so the displayed values are current when it slides
            // in.
            gengxinJiemian();


            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("dian2").gameObject.SetActive(false);
        }
        if (isopen == 1 && !isRun)
        {
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("shezhiback").gameObject.SetActive(false);
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("dian2").gameObject.SetActive(true);

            isopen = 2;
            isRun = true;
        }
        SoundManager.Instance.PlayEffect(SoundName.zhanting, 1);
    }
    /// <summary>
    /// Starts a close only when no move is running, but shows dian2 and plays the sound either way;
    /// unlike openShezhi it leaves shezhiback as it is.
    /// </summary>
    public void closeShezhi()
    {
        if (!isRun)
        {
            isopen = 2;
            isRun = true;
        }
        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("dian2").gameObject.SetActive(true);
        SoundManager.Instance.PlayEffect(SoundName.zhanting, 1);
    }
    /// <summary>
    /// type 1 to 5 picks tishipai[type - 1]; any other value keeps the sprite the board already had
    /// and still shows the board.
    /// </summary>
    public void openTishiban(int type)
    {
        // Looked up from Main rather than Main_t, so an active object named Main must exist.
        GameObject tishiban = GameObject.Find("Main").transform.Find("Canvas").transform.Find("tishiban_da").gameObject;
        if (type == 1)
        {
            tishiban.GetComponent<UnityEngine.UI.Image>().sprite = tishipai[0];
        }
        if (type == 2)
        {
            tishiban.GetComponent<UnityEngine.UI.Image>().sprite = tishipai[1];
        }
        if (type == 3)
        {
            tishiban.GetComponent<UnityEngine.UI.Image>().sprite = tishipai[2];
        }
        if (type == 4)
        {
            tishiban.GetComponent<UnityEngine.UI.Image>().sprite = tishipai[3];
        }
        if (type == 5)
        {
            tishiban.GetComponent<UnityEngine.UI.Image>().sprite = tishipai[4];
        }
        tishiban.SetActive(true);
        tishiban.GetComponent<Animator>().enabled = true;
        tishiban.GetComponent<Animator>().Play("tishiban_chuxian");
        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("tishiban_back").gameObject.SetActive(true);
        SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1);
    }
    public void closeTishiban()
    {
        GameObject tishiban = GameObject.Find("Main").transform.Find("Canvas").transform.Find("tishiban_da").gameObject;
        // The board is kept active so its Animator can play the closing state.
        tishiban.SetActive(true);
        tishiban.GetComponent<Animator>().enabled = true;
        tishiban.GetComponent<Animator>().Play("tishiban_guanbi");
        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("tishiban_back").gameObject.SetActive(false);
        SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1);
    }

    /// <summary>
    /// Order matters: gengxinTizhong writes the tizhong text before gengxinOtherGameClock parses it
    /// back, so the lock follows the current value rather than the previous one.
    /// </summary>
    public void gengxinJiemian()
    {

        gengxinTizhong();


        gengxinEX();

        gengxinOtherGameClock();



    }
    /// <summary>
    /// Unlocks otherGame when the tizhong value exceeds 5, which under the formula in
    /// gengxinTizhong means growUp / (BigNum - 100) &gt; 3. float.Parse throws if the text is not a
    /// number.
    /// </summary>
    public void gengxinOtherGameClock()
    {
        if (float.Parse(gameObject.transform.Find("Content").transform.Find("tizhong").GetComponent<UnityEngine.UI.Text>().text) > 5)
        {
            // isOpen is set directly, which does not call oCLock. So the background child is
            // hidden explicitly here, and in the else branch it keeps whatever visibility it had
            // until oCLock runs again.
            gameObject.transform.Find("Content").transform.Find("otherGame").GetComponent<otherGameLock>().isOpen = true;
            GameObject.Find("shezhi").transform.Find("Content").transform.Find("otherGame").transform.Find("background").gameObject.SetActive(false);
        }
        else
        {
            gameObject.transform.Find("Content").transform.Find("otherGame").GetComponent<otherGameLock>().isOpen = false;
        }
    }
    /// <summary>
    /// The x of getCurLevel is printed as the level, and its y and z act as the growUp values at
    /// which the slider reads 0 and 1. For example, y = 10, z = 30 and growUp = 20 give (20 - 10) /
    /// (30 - 10) = 0.5.
    /// </summary>
    public void gengxinEX()
    {
        Vector3 _tempV3;
        _tempV3 = GMObj.getCurLevel();
        gameObject.transform.Find("Content").transform.Find("level").gameObject.GetComponent<UnityEngine.UI.Text>().text = _tempV3.x + "级";
        // A zero span would divide by zero, so the slider is shown full instead. The int cast
        // truncates, so any span between -1 and 1, such as 0.5, also counts as zero.
        if ((int)(_tempV3.z - _tempV3.y) == 0)
        {
            gameObject.transform.Find("Content").transform.Find("level").transform.Find("exp").GetComponent<UnityEngine.UI.Slider>().value = 1;
        }
        else
        {
            gameObject.transform.Find("Content").transform.Find("level").transform.Find("exp").GetComponent<UnityEngine.UI.Slider>().value = (jumaoObj.GetComponent<Main_Jumao>().growUp - _tempV3.y) / (_tempV3.z - _tempV3.y);
        }

    }

    /// <summary>
    /// Shows 2 + growUp / (BigNum - 100) rounded to three decimals. growUp = 50 with BigNum = 200
    /// gives 2.5, and growUp = 1 with BigNum = 400 gives 2.00333…, shown as 2.003.
    /// </summary>
    public void gengxinTizhong()
    {
        float _num = GameObject.Find("jumao").GetComponent<Main_Jumao>().growUp;
        float BigNum = GameObject.Find("jumao").GetComponent<Main_Jumao>().BigNum;
        gameObject.transform.Find("Content").transform.Find("tizhong").gameObject.GetComponent<UnityEngine.UI.Text>().text = Mathf.Round((2 + _num / (BigNum - 100)) * 1000) / 1000 + "";
    }

    /// <summary>
    /// Applies one slider value to both the music and the effect volume, then calls saveData on
    /// GameMain.
    /// </summary>
    public void musicValue(float even)
    {

        SoundManager.Instance.m_ASBGM.volume = even;
        SoundManager.Instance.m_ASEffect.volume = even;
        GMObj.GetComponent<GameMain>().saveData();
    }
    /// <summary>
    /// Slides the four store buttons and chuzheng out through uiMove.open, shows jumaoshiyong and
    /// storeBack, and hides and disables jumaoButton. Objects under Main_t are reached by path
    /// because GameObject.Find only returns active objects.
    /// </summary>
    public void openStore()
    {
        GameObject.Find("store").transform.Find("lanmao").GetComponent<uiMove>().open();
        GameObject.Find("store").transform.Find("baimao").GetComponent<uiMove>().open();
        GameObject.Find("store").transform.Find("hongmao").GetComponent<uiMove>().open();
        GameObject.Find("store").transform.Find("heimao").GetComponent<uiMove>().open();
        GameObject.Find("chuzheng").GetComponent<uiMove>().open();

        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("store").transform.Find("jumaoshiyong").gameObject.SetActive(true);

        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jumaoButton").gameObject.SetActive(false);
        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jumaoButton").GetComponent<UnityEngine.UI.Button>().interactable = false;
        // From a growUp of 40 upward the jumaoshiyong label is replaced; below 40 it keeps its
        // current text.
        if (jumaoObj.GetComponent<Main_Jumao>().growUp >= 40)
        {
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("store").transform.Find("jumaoshiyong").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "你已经很胖了";
        }
        GameObject canvas = GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").gameObject;
        canvas.transform.Find("storeBack").gameObject.SetActive(true);
        SoundManager.Instance.PlayEffect(SoundName.jumaoclick, 1);

        // Called last, after the store objects have been activated.
        jumaoObj.GetComponent<Main_Jumao>().syncStoreShow();

    }



    /// <summary>
    /// Reverses openStore: uiMove.close sends each button back to the origin, where it fades out,
    /// and jumaoButton is shown and made clickable again. storeBack is found by name, which works
    /// only while it is active, as openStore leaves it.
    /// </summary>
    public void cloceStore()
    {

        GameObject.Find("store").transform.Find("lanmao").GetComponent<uiMove>().close();
        GameObject.Find("store").transform.Find("baimao").GetComponent<uiMove>().close();
        GameObject.Find("store").transform.Find("hongmao").GetComponent<uiMove>().close();
        GameObject.Find("store").transform.Find("heimao").GetComponent<uiMove>().close();
        GameObject.Find("chuzheng").GetComponent<uiMove>().close();


        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("store").transform.Find("jumaoshiyong").gameObject.SetActive(false);

        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jumaoButton").gameObject.SetActive(true);
        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jumaoButton").GetComponent<UnityEngine.UI.Button>().interactable = true;
        GameObject.Find("storeBack").SetActive(false);
        SoundManager.Instance.PlayEffect(SoundName.click, 1);

    }




    public void gengxingjiemian()
    {
    }

    public void getBaimao()
    {
        jumaoObj.GetComponent<Main_Jumao>().addBaimao();
    }

    public void getHeimao()
    {
        jumaoObj.GetComponent<Main_Jumao>().addHeimao();
        SoundManager.Instance.PlayEffect(SoundName.jiazaiwancheng, 1);
    }
    public void getLanmao()
    {
        jumaoObj.GetComponent<Main_Jumao>().addLanmao();
        SoundManager.Instance.PlayEffect(SoundName.jiazaiwancheng, 1);
    }
    public void getHongmao()
    {
        jumaoObj.GetComponent<Main_Jumao>().addHongmao();
        SoundManager.Instance.PlayEffect(SoundName.jiazaiwancheng, 1);
    }
    public void pinglun()
    {
        // Shows an interstitial through AdManager before playing the click sound.
        AdManager.Instance.ShowInter();
        clickAudio();
    }
    public void clocePinglun()
    {
        clickAudio();
    }
    public void clickAudio()
    {
        SoundManager.Instance.PlayEffect(SoundName.jiazaiwancheng, 1);
    }

    public void openGuanyuwomen()
    {

        // guanyuwomen is activated by path first; only then can the following GameObject.Find
        // calls locate it by name.
        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("guanyuwomen").gameObject.SetActive(true);
        GameObject.Find("guanyuwomen").GetComponent<Animator>().enabled = true;
        GameObject.Find("guanyuwomen").GetComponent<Animator>().Play("guanyuwomen");
        SoundManager.Instance.PlayEffect(SoundName.zhanting, 1);

        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("guangyuwomenguanbi").gameObject.SetActive(true);
    }

    public void closeGuanyuwomen()
    {

        // The panel is kept active so its Animator can run the guanyuwomen1 state, while
        // guangyuwomenguanbi is hidden.
        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("guanyuwomen").gameObject.SetActive(true);
        GameObject.Find("guanyuwomen").GetComponent<Animator>().enabled = true;
        GameObject.Find("guanyuwomen").GetComponent<Animator>().Play("guanyuwomen1");
        SoundManager.Instance.PlayEffect(SoundName.zhanting, 1);

        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("guangyuwomenguanbi").gameObject.SetActive(false);
    }
}
