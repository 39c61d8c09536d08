/*
 * Runs the main scene. It caches scene references and hides canvas panels at start, and walks a
 * one-time tutorial chain once loading has finished. It sends entries from five lists out to fixed
 * map points and brings each back when its per-destination timer expires. It also counts daily
 * free and paid entries into the loading screen and reads per-level values from the JSON config.
 * FixedUpdate polls roughly every 0.12 seconds for expired timers and day changes, and every state
 * change ends in saveData. loadData must run before the tutorial can appear, because it sets
 * isLoad.
 */
using System.Collections;
using LitJson;
using UnityEngine;

public class GameMain : MonoBehaviour {

    public GameObject jiazaiObj;
	public JsonConfig jsonConfig;
	public GameObject JumaoObj;
	public Main_Jumao JumaoScript;
	/// <summary>
	/// Holds one CZMaoXinXi record per active dispatch; addchuzheng appends records and jiancemao
	/// removes them by index.
	/// </summary>
	public ArrayList chuzhengdemao=new ArrayList();
	/// <summary>
	/// Destination points, indexed by type minus one: type 1 goes to index 0 and type 5 to index 4.
	/// </summary>
	public Vector2[] zhipaiPoi=new Vector2[5];
    /// <summary>
    /// Return points; jiancemao picks one of the two at random.
    /// </summary>
    public Vector2[] awardPoi=new Vector2[2];
	public float curtime;
	/// <summary>
	/// Time of the last poll; FixedUpdate runs the checks once more than 0.12 s has passed, and
	/// JianceTimeOver resets it.
	/// </summary>
	public float pretime;
	public int DQbeishu;
	public int getAward;
	/// <summary>
	/// Count of maojiao children to open or close; 3 affects maojiao1 to maojiao3, any value above
	/// 5 acts as 5, and 0 or less affects none.
	/// </summary>
	public int maojiao;
	/// <summary>
	/// Free entries used today, compared against dayCZSize.
	/// </summary>
	public int curCZsize;
	/// <summary>
	/// Paid entries made today beyond the free allowance; each one raises the next price by 25.
	/// </summary>
	public int chaoCZsize;
	/// <summary>
	/// Whole-day number last seen by jisuanChushihua; a larger day number triggers the daily reset.
	/// </summary>
	public int gameTime;
	/// <summary>
	/// Level used as the boll_award key, capped at 150 when read.
	/// </summary>
	public int gameSize=1;
	public int dayCZSize = 3;
	public bool isLoad;
	/// <summary>
	/// Stays 1 until loadData grants the starting 100 and clears it.
	/// </summary>
	public int isOnePlay=1;
	/// <summary>
	/// tishi[0] is 0 until the tutorial has been opened once after loading.
	/// </summary>
	public int[] tishi=new int[2];
	private bool initC;
	 /// <summary>
	 /// Dispatch durations in seconds, added to Time.time in addchuzheng: youshang is type 1 (8 s),
	 /// youxia type 2 (13 s), zuoxia type 3 (25 s), you type 4 (40 s), zuo type 5 (60 s).
	 /// </summary>
	 public struct ChuzhengXinXi
 {
     public int youshang;
     public int zuo;
     public int you;
     public int zuoxia;
     public int youxia;
 }
 	public ChuzhengXinXi CZXinXi=new ChuzhengXinXi();
 /// <summary>
 /// Dispatch record; dian and type both get the dispatch type, overTime is a Time.time deadline,
 /// and JianceTimeOver skips records whose dian is 0.
 /// </summary>
 public struct CZMaoXinXi
 {
 	public Main_Jumao.MaoXinXi mao;
     public int dian;
     public double overTime;

     public int type;

 }

	/// <summary>
	/// Fills the point tables and durations and caches references; every Find path must exist or a
	/// NullReferenceException stops the rest of Start.
	/// </summary>
	void Start () {
		gameSize = 1;
		pretime = Time.time;
		zhipaiPoi [0] = new Vector2 (2.4f, 6.3f);
		zhipaiPoi [1] = new Vector2 (3.2f, -6.4f);
		zhipaiPoi [2] = new Vector2 (-4f, -5.2f);
		zhipaiPoi [3] = new Vector2 (3.5f, 0.19f);
		zhipaiPoi [4] = new Vector2 (-3.5f, 0.2f);
        awardPoi[0] = new Vector2(-0.49f, 1.97f);
        awardPoi[1] =new Vector2(0.35f, 2.5f);
		jsonConfig = gameObject.GetComponent<JsonConfig>();
		JumaoObj = GameObject.Find ("Main_t").transform.Find("Main").transform.Find("jumao").gameObject;
		JumaoScript = JumaoObj.GetComponent<Main_Jumao> ();
        CZXinXi.youshang = 8;
        CZXinXi.zuoxia = 25;
        CZXinXi.youxia = 13;
        CZXinXi.you = 40;
        CZXinXi.zuo = 60;
        initCloseAnima();
	}
	/// <summary>
	/// Disables these animators and hides the panels so none of them plays or shows until something
	/// enables it.
	/// </summary>
	public void initCloseAnima()
	{
		GameObject.Find ("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("LEVEL+1").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jiangli").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jiangli").gameObject.SetActive (false);
		GameObject.Find ("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("tishiban_da").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("tishiban_da").gameObject.SetActive (false);
		GameObject.Find ("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("weikaifang").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("weikaifang").gameObject.SetActive (false);
		GameObject.Find ("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("guanyuwomen").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("guanyuwomen").gameObject.SetActive (false);
        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("tishixinxi").gameObject.SetActive(false);
        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("tishixinxi").GetComponent<Animator>().enabled = false;
	}
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// The tutorial opens only once loadData has set isLoad; tishi[0] becomes 1 before saving so
	/// the panel is not reopened on later ticks.
	/// </summary>
	void FixedUpdate(){
        if (isLoad && tishi[0] == 0)
        {
            tishi[0] = 1;
            GameObject.Find("tishi").transform.Find("1").gameObject.SetActive(true);
            GameObject.Find("tishi").transform.Find("Image").gameObject.SetActive(true);
            saveData();
        }
		// Timer and day checks are throttled to about 0.12 s rather than run every physics step.
		if (Time.time - pretime > 0.12f) {
			JianceTimeOver ();
			jisuanChushihua ();
		}
	}
    
    /// <summary>
    /// The opentishi methods form a chain where each hides the current tutorial panel and shows the
    /// next; steps 2, 5 and 7 also open the store, close it and open settings.
    /// </summary>
    public void opentishi2()
    {
        SoundManager.Instance.PlayEffect(SoundName.click,1);
        GameObject.Find("tishi").transform.Find("1").gameObject.SetActive(false);
        GameObject.Find("tishi").transform.Find("2").gameObject.SetActive(true);
        GameObject.Find("shezhi").GetComponent<mUIScript>().openStore();
    }
    public void opentishi3()
    {
        SoundManager.Instance.PlayEffect(SoundName.click, 1);
        GameObject.Find("tishi").transform.Find("2").gameObject.SetActive(false);
        GameObject.Find("tishi").transform.Find("3").gameObject.SetActive(true);
    }
    public void opentishi4()
    {
        SoundManager.Instance.PlayEffect(SoundName.click, 1);
        GameObject.Find("tishi").transform.Find("3").gameObject.SetActive(false);
        GameObject.Find("tishi").transform.Find("4").gameObject.SetActive(true);
    }
    public void opentishi5()
    {
        SoundManager.Instance.PlayEffect(SoundName.click, 1);
        GameObject.Find("shezhi").GetComponent<mUIScript>().cloceStore();
        GameObject.Find("tishi").transform.Find("4").gameObject.SetActive(false);
        GameObject.Find("tishi").transform.Find("5").gameObject.SetActive(true);
    }
    public void opentishi6()
    {
        SoundManager.Instance.PlayEffect(SoundName.click, 1);
        GameObject.Find("tishi").transform.Find("5").gameObject.SetActive(false);
        GameObject.Find("tishi").transform.Find("6").gameObject.SetActive(true);
    }
    public void opentishi7()
    {
        SoundManager.Instance.PlayEffect(SoundName.click, 1);
        GameObject.Find("shezhi").GetComponent<mUIScript>().openShezhi();
        GameObject.Find("tishi").transform.Find("6").gameObject.SetActive(false);
        GameObject.Find("tishi").transform.Find("7").gameObject.SetActive(true);
    }
    public void opentishi8()
    {
        SoundManager.Instance.PlayEffect(SoundName.click, 1);
        GameObject.Find("tishi").transform.Find("7").gameObject.SetActive(false);
        GameObject.Find("tishi").transform.Find("8").gameObject.SetActive(true);
    }
    public void opentishi9()
    {
        SoundManager.Instance.PlayEffect(SoundName.click, 1);
        GameObject.Find("tishi").transform.Find("8").gameObject.SetActive(false);
        GameObject.Find("tishi").transform.Find("9").gameObject.SetActive(true);
    }
    /// <summary>
    /// Ends the chain by hiding panel 9 and the Image overlay, and leaves settings open.
    /// </summary>
    public void guanbitishi()
    {
        SoundManager.Instance.PlayEffect(SoundName.click, 1);
        GameObject.Find("tishi").transform.Find("Image").gameObject.SetActive(false);
        GameObject.Find("shezhi").GetComponent<mUIScript>().openShezhi();
        GameObject.Find("tishi").transform.Find("9").gameObject.SetActive(false);
    }
    

	/// <summary>
	/// Uses a free entry while any remain; otherwise it shows a prompt with the price and
	/// xiaohaojinru as the confirm callback.
	/// </summary>
	public void qingzishangchang()
	{
        if (dayCZSize - curCZsize > 0)
        {
			jiazaijiemian (1, true);
		}
		else
		{
            // Price is 50 + 25 per paid entry so far: chaoCZsize 0 gives 50, 1 gives 75, and 3
            // gives 50 + 75 = 125.
            int huaf=(int)(50 + 50 * chaoCZsize / 2.0f);
			JumaoObj.GetComponent<Main_Jumao>().tishichuangkouxieru("今日免费次数已用完\n消耗"+huaf.ToString()+"可再次进入",xiaohaojinru);
		}
	}
	/// <summary>
	/// Recomputes the same price, deducts it through reduceFood only when ziyuan covers it, closes
	/// the prompt and loads; the counters change later in jianshaoCZsize, not here.
	/// </summary>
	public void xiaohaojinru()
	{
        int num = (int)(50 + 50 * chaoCZsize / 2.0f);
        if (JumaoObj.GetComponent<Main_Jumao>().mZhi.ziyuan >= num)
        {
            JumaoObj.gameObject.GetComponent<MaoMoudle>().reduceFood(num);
            GameObject.Find("Main").transform.Find("Canvas").transform.Find("tishichuangkou").gameObject.SetActive(false);
            JumaoObj.gameObject.GetComponent<Main_Jumao>().tishichuangkouguanbi();
			jiazaijiemian (1, true);

			saveData();
		}
		else
		{
			JumaoObj.GetComponent<Main_Jumao>().xieRuTishi("资源不足");
		}
	}
	/// <summary>
	/// Example: with dayCZSize 3 and curCZsize 3, the check 4 &gt; 3 holds, so chaoCZsize rises and
	/// the next paid price goes up by 25.
	/// </summary>
	public void jianshaoCZsize()
	{
		// Entries beyond the free daily allowance count as paid and raise the next paid price.
		if (curCZsize + 1 > dayCZSize) {
			chaoCZsize++;
		} else {
			curCZsize++;
		}
		JumaoScript.syncStoreShow ();
		saveData ();
	}

	/// <summary>
	/// Opens the loading screen through the non-counted path only when the otherGame entry in
	/// settings reports isOpen; otherwise it plays the error sound.
	/// </summary>
	public void gamePlay()
	{
		if (GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("shezhi").transform.Find("Content").transform.Find("otherGame").GetComponent<otherGameLock>().isOpen) {
			jiazaijiemian (1, false);
		} else {
			systemHint ("猫猫还太小哦(^v^)");
		}
	}
	/// <summary>
	/// Instantiates the loading prefab, sets its type and initialises it, then sets rukou to 1 for
	/// the counted path and 2 for the other.
	/// </summary>
	public void jiazaijiemian(int  type,bool isCZ){
        GameObject jiemian = GameObject.Instantiate(jiazaiObj);
		jiemian.GetComponent<jiazai> ().setType (type);
		jiemian.GetComponent<jiazai>().initJiazai ();
		if (isCZ) {
			jiemian.GetComponent<jiazai> ().rukou = 1;
		} else {
			jiemian.GetComponent<jiazai> ().rukou = 2;
		}
	}

	/// <summary>
	/// Counts whole local days since DateTime's minimum value, so the number rises at local
	/// midnight; a clock set backwards gives a smaller number and resets nothing.
	/// </summary>
	public void jisuanChushihua(){
		System.DateTime dd = System.DateTime.Now;  
		System.TimeSpan span = dd.Subtract(new System.DateTime());  
		double curtime = span.TotalDays;
		int timel = (int)curtime;
		// Only a forward day change resets the free count and the paid count, so paid entry prices
		// start over each day.
		if (timel - gameTime > 0) {
			gameTime = timel;
			curCZsize = 0;
			chaoCZsize = 0;

			saveData ();
		}
	}
	/// <summary>
	/// These five wrappers pair each list with a type; for example chuzhengzuo sends from
	/// huangmaoList as type 5, toward zhipaiPoi[4] for 60 s.
	/// </summary>
	public void chuzhengzuoshang()
	{
		addchuzheng (JumaoScript.baimaoList, 1);
	}
	public void chuzhengzuo()
	{
		addchuzheng (JumaoScript.huangmaoList, 5);
	}
	public void chuzhengyou()
	{
		addchuzheng (JumaoScript.hongmaoList, 4);
	}
	public void chuzhengzuoxia()
	{
		addchuzheng (JumaoScript.lanmaoList, 3);
	}
	public void chuzhengyouxia()
	{
		addchuzheng (JumaoScript.heimaoList, 2);
	}
	/// <summary>
	/// Dispatches only the first entry that is neither running (isExe) nor flagged isJIshi, writes
	/// it back into list[i], records the deadline and saves; at most one entry goes per call.
	/// </summary>
	public void addchuzheng(ArrayList list,int type){
		for (int i= 0; i < list.Count; i++) {
			Main_Jumao.MaoXinXi curObj = (Main_Jumao.MaoXinXi)list [i];
			if (!curObj.isExe && !curObj.obj.GetComponent<MaoAward>().isJIshi) { //不在执行计划
				curObj.isExe = true;
				curObj.style = 1;
				curObj.obj.GetComponent<MaoMove> ().style = type;
				curObj.obj.GetComponent<MaoMove> ().isExe = 1;
				curObj.obj.GetComponent<MaoMove> ().setTerget (zhipaiPoi [type-1]);
				list [i] = curObj;
                // Stays 0 unless type is between 1 and 5; the wrappers pass only those values.
                double targetTime = 0;
                if (type == 1)
                {
                    targetTime = Time.time + CZXinXi.youshang;
                }
                if (type == 2)
                {
                    targetTime = Time.time + CZXinXi.youxia;
                }
                if (type == 3)
                {
                    targetTime = Time.time + CZXinXi.zuoxia;
                }
                if (type == 4)
                {
                    targetTime = Time.time + CZXinXi.you;
                }
                if (type == 5)
                {
                    targetTime = Time.time + CZXinXi.zuo;
                }
				CZMaoXinXi cc = new CZMaoXinXi ();
                cc.dian = type;
				cc.overTime = targetTime;
				cc.type = type;
				chuzhengdemao.Add (cc);

				SoundManager.Instance.PlayEffect (SoundName.chuzheng,1);
				saveData ();
				return;
			}
		}
		// Reached only when no entry in the list could be sent.
		SoundManager.Instance.PlayEffect (SoundName.feifacaozuo, 1);
	}
	/// <summary>
	/// For each record whose deadline has passed, releases an entry from the list that matches its
	/// type; jiancemao may remove the record at i while this loop is running.
	/// </summary>
	public void JianceTimeOver(){
		double now = Time.time;
		pretime = Time.time;
		for (int i = 0; i < chuzhengdemao.Count; i++) {
			CZMaoXinXi curObj = (CZMaoXinXi)chuzhengdemao [i];
            if (curObj.dian != 0)
				if (curObj.overTime - now < 0){
                    if (curObj.type == 1)
                    {
                        jiancemao(JumaoScript.baimaoList,i);
                    }
                    if (curObj.type == 2)
                    {
                        jiancemao(JumaoScript.heimaoList, i);
                    }
                    if (curObj.type == 3)
                    {
                        jiancemao(JumaoScript.lanmaoList, i);
                    }
                    if (curObj.type == 4)
                    {
                        jiancemao(JumaoScript.hongmaoList, i);
                    }
                    if (curObj.type == 5)
                    {
                        jiancemao(JumaoScript.huangmaoList, i);
                    }
				}
		}

	}
	/// <summary>
	/// Releases the first running entry found in the list, which may not be the one dispatched by
	/// this record. It sends that entry to a random award point, sets its award state and removes
	/// the record at index. If no running entry is found, the record stays in place.
	/// </summary>
	public void jiancemao(ArrayList list,int index)
	{
		for (int i = 0; i < list.Count; i++) {
			Main_Jumao.MaoXinXi curObj = (Main_Jumao.MaoXinXi)list [i];
			if (curObj.isExe) {
				curObj.isExe = false;
				curObj.style = 0;
                // Integer Random.Range excludes its upper bound, so ind is 0 or 1.
                int ind=Random.Range(0,awardPoi.Length);
                curObj.obj.GetComponent<MaoMove>().setTerget(new Vector3(awardPoi[ind].x,awardPoi[ind].y));
                curObj.obj.GetComponent<MaoAward>().setAwardState(true,true);
				list [i] = curObj;
				chuzhengdemao.RemoveAt (index);
				break;
			}
		}
	}
	//设置比赛参数
	public void setBiSaiInfo(bool isCZ){
		int num = 0;
		if (gameSize > 150) {
			num = 150;
		} else {
			num = gameSize;
		}
		JsonData dd = jsonConfig.boll_award [num.ToString ()];
        int cd = (int)dd["win_size"];
		if (isCZ) {
			GameObject.Find ("Tanqiu_t").transform.Find("Tanqiu").transform.Find("mao").GetComponent<shooterSystem> ().mbfenshu = cd;
			GameObject.Find ("Tanqiu_t").transform.Find("Tanqiu").transform.Find("mao").GetComponent<shooterSystem> ().setGameTime (180);
		} else {
			GameObject.Find ("Tanqiu_t").transform.Find("Tanqiu").transform.Find("mao").GetComponent<shooterSystem> ().mbfenshu = cd / 10;
			GameObject.Find ("Tanqiu_t").transform.Find("Tanqiu").transform.Find("mao").GetComponent<shooterSystem> ().setGameTime (60);
		}
	}
	/// <summary>
	/// Applies one volume to the background, the maojiao, system and canvas sources and both
	/// mini-game sources; Unity keeps AudioSource volume in the 0–1 range.
	/// </summary>
	public void setMusicValue(float num){
		GameObject.Find ("bg_map").GetComponent<AudioSource>().volume=num;
        GameObject.Find("bg_map").transform.Find("maojiao1").GetComponent<AudioSource>().volume = num;
        GameObject.Find("bg_map").transform.Find("maojiao2").GetComponent<AudioSource>().volume = num;
        GameObject.Find("bg_map").transform.Find("maojiao3").GetComponent<AudioSource>().volume = num;
        GameObject.Find("bg_map").transform.Find("maojiao4").GetComponent<AudioSource>().volume = num;
        GameObject.Find("bg_map").transform.Find("maojiao5").GetComponent<AudioSource>().volume = num;
        GameObject.Find("bg_map").transform.Find("system").GetComponent<AudioSource>().volume = num;
		GameObject.Find ("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("shezhi").GetComponent<AudioSource> ().volume = num;
		GameObject.Find ("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("shezhi").GetComponent<AudioSource> ().volume = num;
		GameObject.Find ("Tanqiu_t").transform.Find("Tanqiu").transform.Find("mao").GetComponent<AudioSource> ().volume = num;
		GameObject.Find ("Tanqiu_t").transform.Find("Tanqiu").transform.Find("Canvas").transform.Find("time").GetComponent<AudioSource> ().volume = num;
	}

	/// <summary>
	/// Uses the same level cap as setBiSaiInfo, reads surpass and caches it in DQbeishu before
	/// returning it.
	/// </summary>
	public int getJSbeishu(){
		int num = 0;
		if (gameSize > 150) {
			num = 150;
		} else {
			num = gameSize;
		}
		JsonData dd = jsonConfig.boll_award [num.ToString ()];
		DQbeishu = (int)dd ["surpass"];
		return DQbeishu;
	}
	/// <summary>
	/// Pays out the pending amount once, then zeroes it so that a repeated call adds nothing.
	/// </summary>
	public void qingsuan()
	{
		if (getAward != 0) {
			GameObject.Find ("jumao").GetComponent<MaoMoudle> ().addFood (getAward);
			getAward = 0;
		}
	}
	/// <summary>
	/// Each level-up also counts as one entry, free or paid, and saves.
	/// </summary>
	public void addGameSize(){
		gameSize += 1;
		jianshaoCZsize ();
	}
	/// <summary>
	/// Thresholds are cumulative, so maojiao 2 opens maojiao1 and maojiao2.
	/// </summary>
	public void openMaojiao(){
		if (maojiao >= 1) {
			gameObject.transform.Find ("maojiao1").GetComponent<MaoJiao> ().open ();
		}
		if (maojiao >= 2) {
			gameObject.transform.Find ("maojiao2").GetComponent<MaoJiao> ().open ();
		}
		if (maojiao >= 3) {
			gameObject.transform.Find ("maojiao3").GetComponent<MaoJiao> ().open ();
		}
		if (maojiao >= 4) {
			gameObject.transform.Find ("maojiao4").GetComponent<MaoJiao> ().open ();
		}
		if (maojiao >= 5) {
			gameObject.transform.Find ("maojiao5").GetComponent<MaoJiao> ().open ();
		}
	}
	public void cloceMaojiao(){
		if (maojiao >= 1) {
			gameObject.transform.Find ("maojiao1").GetComponent<MaoJiao> ().cloce ();
		}
		if (maojiao >= 2) {
			gameObject.transform.Find ("maojiao2").GetComponent<MaoJiao> ().cloce ();
		}
		if (maojiao >= 3) {
			gameObject.transform.Find ("maojiao3").GetComponent<MaoJiao> ().cloce ();
		}
		if (maojiao >= 4) {
			gameObject.transform.Find ("maojiao4").GetComponent<MaoJiao> ().cloce ();
		}
		if (maojiao >= 5) {
			gameObject.transform.Find ("maojiao5").GetComponent<MaoJiao> ().cloce ();
		}
	}
	/// <summary>
	/// Every state change in this class ends here, writing both config records.
	/// </summary>
	public void saveData(){
		jsonConfig.writeMaoXinxi ();
		jsonConfig.writeCZMaoXinxi ();
	}
	/// <summary>
	/// The order matters: the config is loaded before the module copies ziyuan into food and
	/// refreshes the display. On the first run the starting 100 is granted and isOnePlay is saved
	/// as 0, so it is not granted again. Setting isLoad last lets FixedUpdate open the tutorial.
	/// </summary>
	public void loadData(){
        jsonConfig.loadMaoXinxi();
        jsonConfig.loadCZMaoXinxi();
        JumaoObj.GetComponent<MaoMoudle>().initMoudle();
        JumaoObj.GetComponent<MaoMoudle>().food = JumaoScript.mZhi.ziyuan;
        JumaoObj.GetComponent<MaoMoudle>().sysnShow();
		if (isOnePlay == 1) {
			JumaoObj.GetComponent<MaoMoudle> ().addFood (100);
			isOnePlay = 0;
			saveData();
		}
		isLoad = true;
	}
    /// <summary>
    /// Returns (level, lower exp, upper exp) from keys "1" to count. With exp values 100, 250 and
    /// 500, growUp 50 gives (0,0,100) and 120 gives (1,100,250). 300 gives (3,0,0), because the
    /// loop returns count once i+1 reaches count.
    /// </summary>
    public Vector3 getCurLevel()
    {
        int curGrowUp = JumaoObj.GetComponent<Main_Jumao>().growUp;
        int count = jsonConfig.experience.Count;
        Vector3 cur = new Vector3 ();
        for (int i = 0; i <= count; i++)
        {
            if (i + 1 >= count)
            {
                cur = new Vector3(count, 0, 0);
                return cur;
            }
            if (i == 0)
            {
                int low = 0;
                int high = (int)jsonConfig.experience[(i + 1).ToString()]["exp"];
                if (curGrowUp >= low && curGrowUp < high)
                {
                    cur = new Vector3(i, low, high);
                    return cur;
                }
            }
            else
            {
                int low = (int)jsonConfig.experience[i.ToString()]["exp"];
                int high = (int)jsonConfig.experience[(i + 1).ToString()]["exp"];
                if (curGrowUp >= low && curGrowUp < high)
                {
                    cur = new Vector3(i, low, high);
                    return cur;
                }
            }
        }

        return cur;
    }
    
    /// <summary>
    /// Plays only the error sound.
    /// </summary>
    public void systemHint(string str)
    {
        SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1);
    }
    /// <summary>
    /// Fills each cached reference only when it is null, so this can run before Start has set them.
    /// </summary>
    public void initMain(){
        if (jsonConfig == null)
        {
            jsonConfig = gameObject.GetComponent<JsonConfig>();
        }
        if (JumaoObj == null)
        {
            JumaoObj = GameObject.Find("Main_t").transform.Find("Main").transform.Find("jumao").gameObject;
        }
        if (JumaoScript == null)
        {
            JumaoScript = JumaoObj.GetComponent<Main_Jumao>();
        }
    }

}
