/*
 * Runs one round of the ball-shooting mode. initGameStyle resets score, timers and UI and scatters
 * starting balls under a new "qiu" object. shoot spends one of three refilling charges and 5
 * points to launch a ball toward the "mubiao" marker. FixedUpdate counts down, shows the seconds,
 * refills charges and ends the round through jieSuan. Reaching mbfenshu starts a 15 s overtime
 * that ends in the success panel, while running out normal time plus jiazaishijian ends in the
 * failure panel.
 */
using UnityEngine;
using UnityEngine.UI;


//功能：系统逻辑
public class shooterSystem : MonoBehaviour {
    //初始化参数
    public GameObject[] obj;
    /// <summary>
    /// Extra seconds added to gameTime for the failure check and the non-overtime countdown; Start
    /// sets it to 1.
    /// </summary>
    public float jiazaishijian = 2;
    public GameObject[] liziObj;//爆炸粒子数组
    //游戏参数
    public GameObject kuosan;//扩散粒子
    public GameObject hebing;//合并球体
    /// <summary>
    /// Type 1 gets 180 s and calls addGameSize at settlement; type 2 gets 60 s, a starting score of
    /// 10, and jsbeishu multiplied by 10 at settlement.
    /// </summary>
    public int gameType;//游戏类型
    public int fenshu;//游戏分数
    public int beishu;//游戏倍数
    public int curQiu;//当前选择的球
    public float gameTime;//游戏倒计时
    public float startTime;//游戏开始时间
    /// <summary>
    /// Three charge meters in x, y and z: each is ready at 1 or more, drops to 0 when used and
    /// refills in huifuDanyao.
    /// </summary>
    public Vector3 shootXZ = new Vector3(0, 0, 0);//发射判断数组
    //状态变量
    public bool isJiesuan;//登记是否已经进行结算
    public bool isShoot;//是否继续发射
    public bool playKey = true;//游戏开始音乐标记
    //结算参数
    public int jsfenshu;//结算分数
    /// <summary>
    /// Percentage applied to the surplus score on success; initGameStyle sets it from
    /// GameMain.getJSbeishu() plus 100.
    /// </summary>
    public int jsbeishu;//结算倍数
    //目标分
    public int mbfenshu;
    //发射球
    public GameObject qiu;
    //游戏管理物体
    public GameObject GM;
    //分数物体
    private GameObject Fenshu;
    //bgmsourc
    public AudioSource sysMe;
    //音乐音量
    public float musicValue;
    //倒计时提示音标记
    public short overTimePlay = 3;
    /// <summary>
    /// True once the target score is reached; it switches which end check and which countdown
    /// apply.
    /// </summary>
    public bool chaoshi;

    /// <summary>
    /// True in the landscape layout, so hengping and shuping act only when actually switching.
    /// </summary>
    private bool suo = false;
	//定时回复子弹速度
	public float huifuNum = 0.015f;
    /// <summary>
    /// True while the first-time hint is shown; it blocks both end checks until openTishi2(19)
    /// clears it.
    /// </summary>
    private bool isXinshou=false; 

	//初始化函数
	void Start () {
        shootXZ = new Vector3(1, 1, 1);
        isShoot = true;
        musicValue = 1;
        jiazaishijian = 1;
        chaoshi = false;
        GameObject.Find("jiesuan").GetComponent<Animator>().enabled = false;
        // Needs "bg_map" and the "Tanqiu_t" hierarchy to exist already.
        initInstance();
        isXinshou = false;
    }

    public void initInstance() {
        GM = GameObject.Find("bg_map");
        Fenshu = GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("Canvas").transform.Find("fenshu").gameObject;
        playKey = true;
    }

    // GetKeyUp holds for one rendered frame only, which a FixedUpdate step can miss.
    void Update () {
        //按键发射
        if (Input.GetKeyUp(KeyCode.Z)) {
            shoot();
        }
    }

    /// <summary>
    /// 逻辑函数
    /// 1.新手提示
    /// 2.游戏结束判断
    /// 3.显示秒数
    /// 4.回复弹药
    /// </summary>
    public void FixedUpdate() {
        //逻辑控制
        if (GM.GetComponent<GameMain>().tishi[1] == 0) {
            // A zero in tishi[1] marks the hint as not yet shown; setting it to 1 and saving shows
            // it only once.
            isXinshou = true;
            GM.GetComponent<GameMain>().tishi[1] = 1;
            GameObject.Find("tishi").transform.Find("1").gameObject.SetActive(true);
            GameObject.Find("tishi").transform.Find("Image").gameObject.SetActive(true);
            GM.GetComponent<GameMain>().saveData();
        }
        //游戏结束判断
        if ((Time.time - startTime) >= (gameTime + jiazaishijian)){
            if (!isJiesuan && !chaoshi && !isXinshou) {
                isShoot = false;
                jieSuan(1);
            }
        }
        // In overtime, startTime was reset and gameTime set to 15, so success comes 15 s after the
        // target was reached.
        if ((Time.time - startTime) >= (gameTime )) {
            if (!isJiesuan && chaoshi && !isXinshou) {
                isShoot = false;
                jieSuan(0);
            }
        }
        //显示秒数
        if ((int)(jiazaishijian + gameTime - (Time.time - startTime)) <= 0) {
            GameObject.Find("time").GetComponent<Text>().text = 0.ToString();
        } else if (!chaoshi) {
            GameObject.Find("time").GetComponent<Text>().text = ((int)(jiazaishijian + gameTime - (Time.time - startTime))).ToString();
        }
        else {
            GameObject.Find("time").GetComponent<Text>().text = ((int)(gameTime - (Time.time - startTime))).ToString();
        }
        //达到目标分数，进入加时阶段
        if (fenshu >= mbfenshu && !chaoshi) {
            chaoshi = true;
            SoundManager.Instance.PlayEffect(SoundName.wanchengmubiao);
            // Restarting startTime makes the countdown and isFashe's cutoff both count from the
            // moment the target was reached.
            startTime = Time.time;
            gameTime = 15;
        }
        //游戏末尾提醒
        overGamePlay();
        //定时回复弹药量
        huifuDanyao();
    } 

    /// <summary>
    /// 游戏末尾提醒
    /// </summary>
    public void overGamePlay() {
        // Each beep requires the previous one, so they play in order at 2, 1 and 0 s left; this
        // count includes jiazaishijian even in overtime.
        if ((int)(jiazaishijian + gameTime - (Time.time - startTime)) == 2 && overTimePlay == 3) {
            overTimePlay = 2;
            SoundManager.Instance.PlayEffect(SoundName.daojishi);
        }
        if ((int)(jiazaishijian + gameTime - (Time.time - startTime)) == 1 && overTimePlay == 2) {
            overTimePlay = 1;
            SoundManager.Instance.PlayEffect(SoundName.daojishi);
        }
        if ((int)(jiazaishijian + gameTime - (Time.time - startTime)) == 0 && overTimePlay == 1) {
            overTimePlay = 0;
            SoundManager.Instance.PlayEffect(SoundName.daojishi);
        }
    }

    
    //设置游戏时间
    public void setTime(float time) {
        gameTime = time;
    }

	//初始化游戏
	public void initGameStyle() {
        initInstance();
        isShoot = true;
        isJiesuan = false;
        chaoshi = false;
        startTime = Time.time;
        // Type 2 overrides this starting score with 10 below.
        fenshu = 50;
        beishu = 1;
        suo = false;
        sysnXianshi();
        // Fresh container for every ball of the round; later code reaches it by name, and jieSuan
        // and backMain destroy it.
        qiu=new GameObject("qiu");
        qiu.transform.SetParent(GameObject.Find("Tanqiu").transform);
        //加载结算参数
		jsbeishu = GM.GetComponent<GameMain>().getJSbeishu() + 100;
		GameObject.Find("yinyue").GetComponent<Slider>().value=GameObject.Find("bg_map").GetComponent<AudioSource>().volume;
        GameObject.Find("jiesuan").GetComponent<Animator>().enabled = false;
        shootXZ = new Vector3(1, 1, 1);
        closeShezhi();
        overTimePlay = 3;
        // Any other gameType keeps whatever gameTime was already set.
        if (gameType == 1) {
            gameTime = 180;
            type1Init();
        }
        else if (gameType == 2) {
            type2Init();
			fenshu = 10;
			gameTime = 60;
		}
        // The integer Random.Range excludes its maximum, so 5 to 9 balls are made; the first
        // always uses obj[0], the rest a random index 0 to 3.
        int num = Random.Range(5, 10);
        int i1 = 0;
        for (int i = 0; i < num; i++) {
            GameObject temp = GameObject.Instantiate(obj[i1], new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 3f)), new Quaternion());
            temp.transform.SetParent(GameObject.Find("qiu").gameObject.transform);
            temp.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-5,5), Random.Range(-5, 5)),ForceMode2D.Force);
            temp.GetComponent<liziSystem>().type = i1;
            sysnXianshi();
            i1 = Random.Range(0, 4);
        }
    }
    
    /// <summary>
    /// 爆炸实现函数
    /// 1.生成多个球
    /// </summary>
    /// <param name="pos"></param>
    public void baozha(Vector3 pos) {
		// 9 to 17 balls are spawned within ±1.5 units of pos and pushed much harder than the
		// starting balls.
		int num = Random.Range(9, 18);
        int i1 = 0;
        for (int i = 0; i < num; i++) {
            GameObject temp = GameObject.Instantiate(obj[i1], new Vector3(pos.x + Random.Range(-1.5f, 1.5f), pos.y + Random.Range(-1.5f, 1.5f)), new Quaternion());
            temp.transform.SetParent(GameObject.Find("qiu").gameObject.transform);
            temp.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-100, 100), Random.Range(-100, 100)), ForceMode2D.Force);
            temp.GetComponent<liziSystem>().type = i1;
            sysnXianshi();
            i1 = Random.Range(0, 4);
        }
    }

    //类型1初始化
    public void type1Init() {
        SoundManager.Instance.PlayBGM(SoundName.tanqiubeijing, 1);
    }

    //类型二初始化
    public void type2Init() {
        SoundManager.Instance.PlayBGM(SoundName.tanqiubeijing2,1);
    }

    //添加分数
    public void addFenshu(int num) {
        // Points are scaled by beishu, e.g. num 3 with beishu 2 adds 6.
        fenshu += num*beishu;
        sysnXianshi();
    }

    //同步信息
    public void sysnXianshi() {
        GameObject.Find("fenshu").GetComponent<Text>().text = fenshu.ToString();
        GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("Canvas").Find("mubiao").GetComponent<Text>().text = mbfenshu.ToString();
    }

    /// <summary>
    /// 发射函数
    /// </summary>
    public void shoot() {
        // isFashe both checks and spends a charge, so it must run only once per shot.
        if (!isFashe()) {
            SoundManager.Instance.PlayEffect(SoundName.feifacaozuo);
            return;
        }
        if (!isShoot) {
            return;
        }
        Vector3 pos = gameObject.transform.position;
        GameObject temp = Instantiate(obj[curQiu],pos, new Quaternion());
        temp.transform.SetParent(GameObject.Find("qiu").gameObject.transform);
        Vector3 mubiao = gameObject.transform.Find("xian").gameObject.transform.Find("mubiao").transform.position;
        Vector3 forceV3 = mubiao - pos;
        // Atan2 with x first gives the angle from the +y axis; its sine and cosine form a unit
        // direction, so the force is always 100 whatever the distance. A target straight to the
        // right gives π/2 and a force of (100, 0).
        float j = Mathf.Atan2((mubiao.x - pos.x), (mubiao.y - pos.y));
        forceV3.y = Mathf.Cos(j);
        forceV3.x = Mathf.Sin(j);
        // Every shot costs 5 points.
        fenshu -= 5;
        temp.GetComponent<Rigidbody2D>().AddForce(new Vector2(forceV3.x * 100, forceV3.y * 100), ForceMode2D.Force);
        temp.GetComponent<liziSystem>().type = curQiu;
        sysnXianshi();
        SoundManager.Instance.PlayEffect(SoundName.fashe);
    }

    //定时回复弹药量
    public void huifuDanyao() {
        // Each meter grows by huifuNum while at or below 1.03; at 0.015 an empty meter is ready
        // again after 67 ticks.
        if (shootXZ.x <= 1.03f) {
            shootXZ.x += huifuNum;
        }
        if (shootXZ.y <= 1.03f) {
            shootXZ.y += huifuNum;
        }
        if (shootXZ.z <= 1.03f) {
            shootXZ.z += huifuNum;
        }
        sysnDanyao();
    }

	//判定函数
	public bool isFashe() {
        // Shooting is refused in the last 2 s of gameTime, and the clock icon is shown.
        if ((Time.time - startTime) >= gameTime - 2) {
            GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("Canvas").transform.Find("shoot").transform.Find("clock").gameObject.SetActive(true);
            return false; 
        }
        // Only the first ready meter, checked x, then y, then z, is spent per shot.
        if (shootXZ.x >= 1) {
			shootXZ.x = 0;
			return true;
		}
		if (shootXZ.y >= 1) {
			shootXZ.y = 0;
			return true;
		}
		if (shootXZ.z >= 1) {
			shootXZ.z = 0;
			return true;
		}
        // The meters are redrawn here only on refusal; after a successful shot, the next
        // huifuDanyao redraws them.
        sysnDanyao();
		return false;
	}

    public void sysnDanyao() {
        Fenshu.transform.Find("paodan1").GetComponent<Image>().fillAmount = shootXZ.x;
        Fenshu.transform.Find("paodan2").GetComponent<Image>().fillAmount = shootXZ.y;
        Fenshu.transform.Find("paodan3").GetComponent<Image>().fillAmount = shootXZ.z;
    }


	//游戏结算
	public void jieSuan(int type) {
        int jieSuanFenshu = 0;
        closeShezhi();
        GameObject jiesuanFenshu = GameObject.Find("jiesuanshuliang").gameObject;
        GameObject.Find("jiesuan").GetComponent<Animator>().enabled =true;
        GameObject.Find("jiesuan").GetComponent<Animator>().Play("Normal");
        int daojiShuliang = 0;
        // This multiplication happens before the branches, so it only affects the success result;
        // failure overrides jsbeishu with 60.
        if (gameType == 2) {
            jsbeishu *= 10;
        }
        if (type == 1) {
            GameObject.Find("jiesuan").transform.Find("mianban").transform.Find("chenggong").gameObject.SetActive(false);
            GameObject.Find("jiesuan").transform.Find("mianban").transform.Find("shibai").gameObject.SetActive(true);
            jsbeishu = 60;
            // Failure pays 60 percent of the target, e.g. mbfenshu 500 gives 300.
            jieSuanFenshu = (int)(mbfenshu * ((float)jsbeishu / 100));
        }
        isJiesuan = true;
        if (type == 0) {
            GameObject.Find("jiesuan").transform.Find("mianban").transform.Find("chenggong").gameObject.SetActive(true);
            GameObject.Find("jiesuan").transform.Find("mianban").transform.Find("shibai").gameObject.SetActive(false);
            // Success pays the target plus jsbeishu percent of the surplus, e.g. mbfenshu 500,
            // fenshu 620 and jsbeishu 150 give 500 + 120 × 1.5 = 680.
            jieSuanFenshu = (int)(mbfenshu + ((fenshu - mbfenshu) * ((float)jsbeishu / 100)));
        }
        jiesuanFenshu.transform.Find("zongfen").GetComponent<Text>().text = (fenshu - mbfenshu).ToString();
        jiesuanFenshu.transform.Find("baifenbi").GetComponent<Text>().text = jsbeishu.ToString();
        jiesuanFenshu.transform.Find("shuliang").GetComponent<Text>().text = mbfenshu.ToString();
        jiesuanFenshu.transform.Find("jiesuanfenshu").GetComponent<Text>().text = jieSuanFenshu.ToString();
        // The settlement value is handed to GameMain as getAward.
        GM.GetComponent<GameMain>().getAward = jieSuanFenshu;
        SoundManager.Instance.PlayBGM(SoundName.jiesuan);
        SoundManager.Instance.PlayEffect(SoundName.shengli);
        if (gameType == 1) {
            GM.GetComponent<GameMain>().addGameSize();
        }
        GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("Canvas").transform.Find("shoot").transform.Find("clock").gameObject.SetActive(false);
        Destroy(qiu);
    }

    //返回主界面
    public void backMain() {
        if (GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("Canvas").transform.Find("shezhiback").gameObject.active) {
            closeShezhi();
        }
        // Playing from time 0 and updating with zero delta puts the panel on its first frame
        // before its Animator is disabled.
        GameObject.Find("jiesuan").GetComponent<Animator>().Play("Normal", -1, 0);
        GameObject.Find("jiesuan").GetComponent<Animator>().Update(0f);
        GameObject.Find("jiesuan").GetComponent<Animator>().enabled = false;
        GameObject.Find("bg_map").GetComponent<GameMain>().jiazaijiemian(2,false);
        Destroy(qiu);
    }
    
    //设置游戏时间
    public void setGameTime(float time) {
        gameTime = time;
    }

    //打开设置
    public void openShezhi() {
        GameObject.Find("shezhi").GetComponent<Animator>().enabled =true;
        GameObject.Find("shezhi").GetComponent<Animator>().Play("shezhimianbanAnima");
        GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("Canvas").transform.Find("shezhiback").gameObject.SetActive(true);
        SoundManager.Instance.PlayEffect(SoundName.zhanting);
    }

    /// <summary>
    /// 关闭设置
    /// </summary>
    public void closeShezhi() {
        GameObject.Find("shezhi").GetComponent<Animator>().enabled = true;
        GameObject.Find("shezhi").GetComponent<Animator>().Play("shezhimianbandaobo");
        GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("Canvas").transform.Find("shezhiback").gameObject.SetActive(false);
    }

    //音量改变调用
    public void yinlianggaibian() {
        // One slider sets both the music and the effects volume.
        SoundManager.Instance.m_ASBGM.volume = GameObject.Find("yinyue").GetComponent<Slider>().value;
        SoundManager.Instance.m_ASEffect.volume = GameObject.Find("yinyue").GetComponent<Slider>().value;
    }
    
    //横屏模式启用
    public void hengping() {
        if (!suo) {
            GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("mao").transform.localPosition = new Vector3(-2.0f, 1.4f);
            // The −90° rotation here and the +90° in shuping cancel out, and suo keeps them
            // alternating.
            GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("mao").transform.Rotate(new Vector3(0, 0, -90f));
            GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("Canvas").GetComponent<Animator>().Play("genghuan2");
            suo = true;
        }
    }

    //竖屏模式启用
    public void shuping() {
        if (suo) {
            GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("mao").transform.localPosition = new Vector3(0.0f, -1.6f);
            GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("mao").transform.Rotate(new Vector3(0, 0, 90f));
            GameObject.Find("Tanqiu_t").transform.Find("Tanqiu").transform.Find("Canvas").GetComponent<Animator>().Play("genghuan1");
            suo = false;
        }
    }

    /// <summary>
    /// Hint steps are children of "tishi" named by number; each call hides step type and shows step
    /// type + 1, while 10 also opens and 12 also closes the settings panel.
    /// </summary>
    public void openTishi2(int type) {
        // Step 19 ends the hint sequence: the round clock restarts and the end checks are allowed
        // again.
        if (type == 19) {
            startTime = Time.time;
	        isXinshou = false;
			GameObject.Find("tishi").transform.Find("Image").gameObject.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.jiazaiwancheng);
		}	
		if (type == 10) {
            openShezhi();
        }
		if (type == 12) {
            closeShezhi();
        }
		GameObject.Find("tishi").transform.Find(type.ToString()).gameObject.SetActive(false);
		if (type != 19) {
			GameObject.Find("tishi").transform.Find((type+1).ToString()).gameObject.SetActive(true);
		}
        SoundManager.Instance.PlayEffect(SoundName.click);
    }
}
