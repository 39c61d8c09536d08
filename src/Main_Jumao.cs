/*
 * Runs the main cat-raising screen. It tracks how many cats of each of five kinds the player owns,
 * spawns and merges their GameObjects, and grows this object as it is fed. Per-kind counts live in
 * the y of the baimao…huangmao vectors, and spawned cats live in five ArrayLists of MaoXinXi.
 * Costs are read from GMmanager's JSON tables, keyed by a clamped count. Start rebuilds every cat
 * from saved data through initAndCreateAllMao; each purchase or merge pays food through MaoMoudle,
 * may be swapped for a huangmao by a random roll, then saves and re-packs the layout. FixedUpdate
 * re-packs the layout every layoutTime seconds, and LateUpdate re-applies the growth scale each
 * frame.
 */
using System;
using System.Collections;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

    public class Main_Jumao : MonoBehaviour
    {
        /// <summary>
        /// Experience points; each successful Big adds one. detectionExpAlter turns it into this
        /// object's scale, and getJumaoNum turns it into the feeding cost.
        /// </summary>
        public int growUp = 1;
        public GameObject[] maoObj;
        /// <summary>
        /// Unscaled size captured in Start. All growth scaling multiplies this value, so it must be
        /// read before detectionExpAlter first enlarges the object.
        /// </summary>
        public Vector3 OldScale = new Vector3(0, 0);
        public GameMain GMmanager;
        /// <summary>
        /// Divisor of growUp in the scale formula. Start overwrites it with 220, so a growUp of 220
        /// doubles the size whatever the inspector holds.
        /// </summary>
        public float BigNum = 300f;
        public float randNum = 0.5f;
        public GameObject tishichuangkou;
        /// <summary>
        /// For each kind, x is a fixed index (Start sets 1 to 5), y is how many of that kind are
        /// owned, and z is how many are on expedition, filled by getChuzhengMao.
        /// </summary>
        public Vector3 baimao = new Vector3(0, 0, 0);
        public Vector3 heimao = new Vector3(1, 0, 0);
        public Vector3 lanmao = new Vector3(2, 0, 0);
        public Vector3 hongmao = new Vector3(3, 0, 0);
        public Vector3 huangmao = new Vector3(4, 0, 0);

        /// <summary>
        /// ziyuan is the resource total every cost is compared against; mao is the number of live
        /// cats and drives nest unlocking in openMaojiao.
        /// </summary>
        public ZHI mZhi = new ZHI();
        public XiaoHao mXiaohao = new XiaoHao();

        /// <summary>
        /// One spawned cat as stored in the per-kind lists. The code stores type as the prefab
        /// index plus one (1 for baimao through 5 for huangmao) and style as a dispatch point
        /// number, 0 meaning free. Entries are boxed value copies, so changing a field on a cast
        /// copy does not change the stored entry.
        /// </summary>
        public struct MaoXinXi
        {
            public int type; //类型:0白 1黑2蓝3红
            public int style; //类型:0自由 1左2中3右
            public GameObject obj; //object对象
            /// <summary>
            /// True when the cat sits at a dispatch point; merges skip such cats and never consume
            /// them.
            /// </summary>
            public bool isExe; //是否出征
        }

        public struct XiaoHao
        {
            public int baimao;
            public int lanmao;
            public int heimao;
            public int hongmao;
            public int jumao;
        }

        public struct ZHI
        {
            public int ziyuan;
            public int mao;
        }

        /// <summary>
        /// Each list holds the MaoXinXi of one kind in spawn order; initLayout concatenates them in
        /// this order into Layout.maoObj.
        /// </summary>
        public ArrayList baimaoList = new ArrayList();
        public ArrayList heimaoList = new ArrayList();
        public ArrayList lanmaoList = new ArrayList();
        public ArrayList hongmaoList = new ArrayList();
        public ArrayList huangmaoList = new ArrayList();

        /// <summary>
        /// Particle prefabs used by merges, indexed by the kind being consumed: 0 for baimao, 1 for
        /// heimao, 2 for lanmao.
        /// </summary>
        public GameObject[] shengjilizi;

        /// <summary>
        /// Count of registered cats. It is also the next free slot in Layout.maoObj and the number
        /// in each new cat's name; merges lower it by the number of cats consumed.
        /// </summary>
        public int maoSize;

        // Use this for initialization
        private void Start()
        {
            // Resets the kind indices to 1..5 and zeroes the counts and expedition totals; the
            // counts are read again only after GMmanager.loadData runs inside initAndCreateAllMao.
            baimao = new Vector3(1, 0, 0);
            heimao = new Vector3(2, 0, 0);
            lanmao = new Vector3(3, 0, 0);
            hongmao = new Vector3(4, 0, 0);
            huangmao = new Vector3(5, 0, 0);
            OldScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y);
            mXiaohao.baimao = 20;
            mXiaohao.heimao = 40;
            mXiaohao.lanmao = 80;
            mXiaohao.hongmao = 120;
            BigNum = 220;
            // Starts the layout timer, so the first automatic re-pack happens layoutTime seconds
            // after start.
            layoutTimeStart = Time.time;
            GameObject.Find("Canvas").transform.Find("tishichuangkou").GetComponent<Animator>().enabled = false;


            SoundManager.Instance.Init();
            //初始化
            try
            {
                // Each setup step sits in its own try, so a missing scene object or a failed load
                // in one step does not stop the later steps or the background music. If bg_map is
                // missing, GMmanager stays unset and FixedUpdate looks it up again.
                GMmanager = GameObject.Find("bg_map").GetComponent<GameMain>();
            }
            catch
            {
            }
            try
            {
                GMmanager.initCloseAnima();
            }
            catch
            {
            }
            try
            {
                // syncStoreShow runs again below even though initAndCreateAllMao already ends with
                // it, so the store texts are refreshed even if this step threw part way.
                initAndCreateAllMao();
            }
            catch
            {
            }
            try
            {
                syncStoreShow();
            }
            catch
            {
            }

            SoundManager.Instance.PlayBGM(SoundName.cirmusic, 1f);
        }


        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Seconds between automatic initLayout calls made from FixedUpdate.
        /// </summary>
        public float layoutTime = 2f;
        public float layoutTimeStart;

        private void FixedUpdate()
        {
            if (GMmanager == null)
            {
                GMmanager = GameObject.Find("bg_map").GetComponent<GameMain>();
            }
            // The timer is restarted before initLayout runs, so re-packing happens at most once
            // per layoutTime seconds.
            if (Time.time - layoutTimeStart > layoutTime)
            {
                layoutTimeStart = Time.time;
                initLayout();
            }
        }

        void LateUpdate()
        {
            // Re-applies the growth scale and ground offset every frame after the other updates,
            // so a changed growUp shows without an explicit call.
            detectionExpAlter();
        }

        // 检测是否经验升级
        public void detectionExpAlter()
        {
            // growUp is an int but BigNum is a float, so the division is done in floating point:
            // with growUp 110 and BigNum 220, the object becomes 1.5 times OldScale on both axes.
            gameObject.transform.localScale =
                new Vector3(OldScale.x + OldScale.x * (growUp / BigNum), OldScale.y + OldScale.y * (growUp / BigNum));

            // The grass object grows from a 0.1 base. Its x divides by BigNum while its y divides
            // by a fixed 200, so the two axes grow at different rates whenever BigNum is not 200.
            GameObject.Find("item_caocong").transform.localScale =
                new Vector3(0.1f + 0.1f * (growUp / BigNum), 0.1f + 0.1f * (growUp / 200f));
            setdiPoi();
        }

        public void loadConsume()
        {
            for (int i = 1; i < GMmanager.jsonConfig.consume.Count; i++)
            {
                JsonData data = GMmanager.jsonConfig.consume["" + i];
            }
        }

        /// <summary>
        /// Cost of the next baimao, looked up in the consume table by the owned count clamped to
        /// 1..100 and turned into a string key. A count of 0 reads "1", 37 reads "37", and 150
        /// reads "100".
        /// </summary>
        public int getBaimaoNum()
        {
            int curLevel = 0;
            if (baimao.y > 100)
            {
                curLevel = 100;
            }
            else
            {
                curLevel = (int) baimao.y;
            }

            if (curLevel == 0)
            {
                curLevel = 1;
            }

            int num = 0;
            JsonData data = GMmanager.jsonConfig.consume["" + curLevel];
            num = (int) data["baimao"];
            return num;
        }

        /// <summary>
        /// Same lookup as getBaimaoNum, keyed by the heimao count and reading the "heimao" column.
        /// </summary>
        public int getHeimaoNum()
        {
            int curLevel = 0;
            if (heimao.y > 100)
            {
                curLevel = 100;
            }
            else
            {
                curLevel = (int) heimao.y;
            }
            int num = 0;
            if (curLevel == 0)
            {
                curLevel = 1;
            }
            JsonData data = GMmanager.jsonConfig.consume["" + curLevel];
            num = (int) data["heimao"];

            return num;
        }

        /// <summary>
        /// Same lookup as getBaimaoNum, keyed by the lanmao count and reading the "lanmao" column.
        /// </summary>
        public int getLanmaoNum()
        {
            int curLevel = 0;
            if (lanmao.y > 100)
            {
                curLevel = 100;
            }
            else
            {
                curLevel = (int) lanmao.y;
            }
            if (curLevel == 0)
            {
                curLevel = 1;
            }
            int num = 0;
            JsonData data = GMmanager.jsonConfig.consume["" + curLevel];
            num = (int) data["lanmao"];

            return num;
        }

        /// <summary>
        /// Same lookup as getBaimaoNum, keyed by the hongmao count and reading the "hongmao"
        /// column.
        /// </summary>
        public int getHongmaoNum()
        {
            int curLevel = 0;
            if (hongmao.y > 100)
            {
                curLevel = 100;
            }
            else
            {
                curLevel = (int) hongmao.y;
            }

            if (curLevel == 0)
            {
                curLevel = 1;
            }

            int num = 0;
            JsonData data = GMmanager.jsonConfig.consume["" + curLevel];
            num = (int) data["hongmao"];

            return num;
        }

        /// <summary>
        /// Takes the count as a parameter, with the same clamp to 1..100, and reads the "huangmao"
        /// column; jilv uses the result as a percentage chance.
        /// </summary>
        public int getHuangmaoNum(int size)
        {
            if (size > 100)
            {
                size = 100;
            }

            if (size == 0)
            {
                size = 1;
            }

            int num = 0;
            JsonData data = GMmanager.jsonConfig.consume["" + size];
            num = (int) data["huangmao"];
            return num;
        }

        //获取吃东西消耗猫
        public int getJumaoNum()
        {
            // Feeding cost, read from the jumao table by growUp clamped to 1..400: growUp 0 reads
            // key "1", and 450 reads "400".
            int curLevel = 0;
            if (growUp > 400)
            {
                curLevel = 400;
            }
            else
            {
                curLevel = growUp;
            }

            if (curLevel == 0)
            {
                curLevel = 1;
            }

            int num = 0;
            JsonData data = GMmanager.jsonConfig.jumao["" + curLevel];
            num = (int) data["jumao"];
            return num;
        }

        //添加猫
        public void addMao(int value)
        {
            // Raises the owned count of one kind, 0 for baimao through 4 for huangmao, without
            // spawning a GameObject or paying; any other value changes nothing.
            if (value == 0)
            {
                baimao.y += 1;
            }
            if (value == 1)
            {
                heimao.y += 1;
            }
            if (value == 2)
            {
                lanmao.y += 1;
            }
            if (value == 3)
            {
                hongmao.y += 1;
            }
            if (value == 4)
            {
                huangmao.y += 1;
            }
        }

        //补肥变化,变大变肥
        public void Big()
        {
            // The cost must be strictly below ziyuan, so a cost exactly equal to the resources is
            // refused with a toast and an error sound.
            int num = getJumaoNum();
            if (num >= mZhi.ziyuan)
            {
                xieRuTishi("资源不足");
                SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1f);
                return;
            }
            // maxLevel is the jumao table's entry count, set in initAndCreateAllMao; once the
            // level x reaches it, feeding is refused.
            if (GMmanager.getCurLevel().x == maxLevel)
            {
                xieRuTishi("已经满级了哟~");
                SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1f);
                return;
            }
            // When the z of GMmanager.getCurLevel() equals growUp plus one, the value this feed is
            // about to reach, the level-up banner is activated and its animation restarted from
            // frame 0 before growUp changes.
            if (GMmanager.getCurLevel().z == growUp + 1)
            {
                if (GMmanager.getCurLevel().x == maxLevel)
                {
                    GameObject.Find("Canvas").transform.Find("LEVEL+1").GetComponent<Text>().text = "Max！";
                }
                else
                {
                    GameObject.Find("Canvas").transform.Find("LEVEL+1").GetComponent<Text>().text = "Lv+1！";
                    SoundManager.Instance.PlayEffect(SoundName.shengjile, 1f);
                }
                GameObject.Find("Canvas").transform.Find("LEVEL+1").gameObject.SetActive(true);
                GameObject.Find("Canvas").transform.Find("LEVEL+1").GetComponent<Animator>().enabled = true;
                GameObject.Find("Canvas").transform.Find("LEVEL+1").GetComponent<Animator>().Play("levelup", 0, 0f);
            }

            // Pays the cost first, then adds one experience point; addGrowUpExp rescales the
            // object and refreshes the title and store before the settings screen refreshes and
            // the game saves.
            gameObject.GetComponent<MaoMoudle>().reduceFood(num);
            //进行经验值添加
            addGrowUpExp(1);
            GameObject.Find("shezhi").GetComponent<mUIScript>().gengxinJiemian();
            GMmanager.saveData();
            SoundManager.Instance.PlayEffect(SoundName.chidongxi, 1f);
        }

        //判断消耗是否满足,不满足弹窗提示无法添加
        //获取吃的相应的猫数量
        //获取当前数量判断是否满足.
        //两者减法

        public void ceshiAddGrow()
        {
            // Adds one experience point with no cost and no checks.
            addGrowUpExp(1);
        }

        public void ceshiAddFood()
        {
            // Adds 100 food through MaoMoudle without any check.
            gameObject.GetComponent<MaoMoudle>().addFood(100);
        }

        //添加豆子成长
        public void addGrowUpExp(int addNum)
        {
            // Raises experience, then immediately re-applies scale, ground offset, title and store
            // costs so the screen matches the new value; setdiPoi runs again even though
            // detectionExpAlter already calls it.
            growUp += addNum;
            detectionExpAlter();
            setdiPoi();
            syncBiaoti();
            syncStoreShow();
        }

        public void syncBiaoti()
        {
            // Shows GMmanager.gameSize as the day number in the title text.
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("biaoti")
                .transform.Find("xianshi").GetComponent<Text>().text = "第" + GMmanager.gameSize.ToString() + "天";
        }

        /// <summary>
        /// Reward multiplier read by guanggaoJiangli; kanGuanggao sets it before showing an ad.
        /// </summary>
        private float beishu = 0.5f;

        public void guanggaoJiangli()
        {
            // growUp / 38 is integer division, so the reward rises by 1000 for every full 38
            // points. For example, growUp 80 gives (1000 + 2000) * beishu, which is 3000 with
            // beishu 1 or 1500 with 0.5; the cast drops any fraction.
            int temp = (int) ((1000 + 1000 * (growUp / 38)) * beishu);
            // Opens the reward panel and its close button, writes the amount into the panel text,
            // then credits the same amount as food.
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jiangli")
                .gameObject.SetActive(true);
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jiangli")
                .gameObject.GetComponent<Animator>().enabled = true;
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jiangli")
                .gameObject.GetComponent<Animator>().Play("guanyuwomen");
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jangliguangbi")
                .gameObject.SetActive(true);
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jiangli")
                .transform.Find("Text").gameObject.GetComponent<Text>().text = "" + temp;
            gameObject.GetComponent<MaoMoudle>().addFood(temp);
        }

        /// <summary>
        /// Plays the panel's closing animation and hides the close button; the panel itself stays
        /// active so that animation can run.
        /// </summary>
        public void closeJiangli()
        {
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jiangli")
                .gameObject.SetActive(true);
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jangliguangbi")
                .gameObject.SetActive(false);
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jiangli")
                .gameObject.GetComponent<Animator>().enabled = true;
            GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("jiangli")
                .gameObject.GetComponent<Animator>().Play("guanyuwomen1");
        }

        //广告入口
        public void kanGuanggao()
        {
            int num = UnityEngine.Random.Range(0, 1);
            if (num == 0)
            {
                // Full multiplier for a rewarded ad; guanggaoJiangli is passed as the completion
                // callback and reads beishu when it runs.
                beishu = 1f;
                AdManager.Instance.ShowRewardAd(guanggaoJiangli);
            }
            if (num == 1)
            {
                beishu = 0.3f;
                AdManager.Instance.ShowInter();
            }
        }

        public void addBaimao()
        {
            // Purchase is refused once more than 1000 cats are registered.
            if (maoSize > 1000)
            {
                xieRuTishi("已达到最大上限, 请选择升级猫咪！");
                return;
            }
            int num = getBaimaoNum();
            // Same strict check as in Big: a cost equal to ziyuan is refused.
            if (num >= mZhi.ziyuan)
            {
                xieRuTishi("资源不足");
                SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1f);
                return;
            }
            //成功
            //生成猫
            if (jilv((int) baimao.y))
            {
                // The roll uses the current baimao count. On success a huangmao appears at this
                // object's position instead, no food is paid, and the baimao count stays
                // unchanged.
                addHuangmao(gameObject.transform.position);
                return;
            }

            // Pays, raises the count, then spawns; the zero Vector2 makes newMao place the cat at
            // this object's position.
            gameObject.GetComponent<MaoMoudle>().reduceFood(num);
            baimao.y += 1;
            newMao(0, new Vector2());
            GMmanager.saveData();
            SoundManager.Instance.PlayEffect(SoundName.goumai, 1f);
        }

        public void addHeimao()
        {
            // Merges two free baimao into one heimao. The cap and the cost are checked first, then
            // the owned count, then how many baimao are not on expedition.
            if (maoSize > 1000)
            {
                xieRuTishi("已达到最大上限, 请选择升级猫咪！");
                return;
            }
            // Default spawn point; a merge replaces it with the position of the first baimao it
            // consumes.
            Vector2 pos = gameObject.transform.position;
            int num = getHeimaoNum();
            if (num >= mZhi.ziyuan)
            {
                xieRuTishi("资源不足");
                SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1f);
                return;
            }
            // The owned count alone is not enough, because cats on expedition cannot be merged;
            // the free ones are counted next, and too few gives the expedition toast.
            if (baimao.y < 2)
            {
                SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1f);
                xieRuTishi("没有可以升级的猫咪！\n需要2只小白猫哦~");
                return;
            }
            int temp = 0;
            for (int i = 0; i < baimaoList.Count; i++)
            {
                if (!((MaoXinXi) baimaoList[i]).isExe)
                {
                    temp++;
                }
            }
            if (temp >= 2)
            {
                //开始消耗两只猫.
                for (int i = 0; i < baimaoList.Count; i++)
                {
                    // The first free entry becomes the merge target: its position is kept in pos,
                    // then its GameObject is destroyed and the entry removed.
                    MaoXinXi obj = (MaoXinXi) baimaoList[i];

                    if (obj.isExe)
                    {
                        continue;
                    }
                    pos = obj.obj.transform.position;
                    Destroy(obj.obj);
                    baimaoList.RemoveAt(i);
                    // After RemoveAt(i) the later entries shift down by one, so scanning from i
                    // still covers every entry after the removed one. The second free cat is
                    // destroyed, and a particle spawned at its position flies to pos.
                    for (int k = i; k < baimaoList.Count; k++)
                    {
                        MaoXinXi obj2 = (MaoXinXi) baimaoList[k];
                        //开始移动猫
                        if (obj2.isExe)
                        {
                            continue;
                        }
                        Vector2 liziPos = obj2.obj.transform.position;
                        Destroy(obj2.obj);
                        baimaoList.RemoveAt(k);
                        GameObject templi = Instantiate(shengjilizi[0]);
                        templi.transform.position = liziPos;
                        templi.GetComponent<shengjiMove>().mubiaodian = pos;
                        break;
                    }
                    // The two consumed cats are subtracted from maoSize, the baimao count, the
                    // live count and MaoMoudle; the outer break ensures only one merge happens per
                    // call.
                    maoSize -= 2;
                    baimao.y -= 2;
                    mZhi.mao -= 2;
                    gameObject.GetComponent<MaoMoudle>().deleteMaoSize(2);
                    SoundManager.Instance.PlayEffect(SoundName.tisheng, 1f);
                    initLayout();
                    break;
                }
            }
            //收回猫判断
            else
            {
                xieRuTishi("猫咪出征中！");
                SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1f);
                return;
            }
            // The roll uses the heimao count. On success the two baimao are still consumed, but no
            // food is paid and a huangmao appears at pos instead.
            if (jilv((int) heimao.y))
            {
                addHuangmao(pos);
                return;
            }

            // Food is paid only after the merge, and the heimao spawns where the first consumed
            // baimao stood, with its upgrade effect.
            gameObject.GetComponent<MaoMoudle>().reduceFood(num);
            heimao.y += 1;
            //如果上的是黄猫,需要添加增强.
            GameObject maoObj = newMao(1, pos);
            maoObj.GetComponent<MaoMove>().shengjixiaoguo();
            GMmanager.saveData();
            initLayout();
        }

        public void addLanmao()
        {
            // Merges three free heimao into one lanmao, following the same steps as addHeimao with
            // shengjilizi[1] particles.
            if (maoSize > 1000)
            {
                xieRuTishi("已达到最大上限, 请选择升级猫咪！");
                return;
            }
            int num = getLanmaoNum();
            // pos stays zero only when no merge happens, and that path returns early; otherwise it
            // holds the first consumed cat's position.
            Vector2 pos = new Vector2();
            if (num >= mZhi.ziyuan)
            {
                xieRuTishi("资源不足");
                SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1f);
                return;
            }
            if (heimao.y < 3)
            {
                SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1f);
                xieRuTishi("没有可以升级的猫咪！\n需要3只小灰猫哦~");
                return;
            }
            int temp = 0;
            for (int i = 0; i < heimaoList.Count; i++)
            {
                if (!((MaoXinXi) heimaoList[i]).isExe)
                {
                    temp++;
                }
            }
            if (temp >= 3)
            {
                for (int i = 0; i < heimaoList.Count; i++)
                {
                    MaoXinXi obj = (MaoXinXi) heimaoList[i];

                    if (obj.isExe)
                    {
                        continue;
                    }
                    pos = obj.obj.transform.position;
                    Destroy(obj.obj);
                    heimaoList.RemoveAt(i);
                    // After the target is removed, two more free heimao are taken by two forward
                    // scans from i, each stopping at the first free entry. For example, [free A,
                    // exe B, free C, free D] loses A as the target, then C, then D, leaving [B].
                    for (int k = 0; k < 2; k++)
                    {
                        for (int j = i; j < heimaoList.Count; j++)
                        {
                            MaoXinXi obj2 = (MaoXinXi) heimaoList[j];
                            //开始移动猫
                            if (obj2.isExe)
                            {
                                continue;
                            }
                            Vector2 liziPos = obj2.obj.transform.position;
                            Destroy(obj2.obj);
                            heimaoList.RemoveAt(j);
                            GameObject templi = Instantiate(shengjilizi[1]);
                            templi.transform.position = liziPos;
                            templi.GetComponent<shengjiMove>().mubiaodian = pos;
                            break;
                        }
                    }
                    heimao.y -= 3;
                    maoSize -= 3;
                    mZhi.mao -= 3;
                    gameObject.GetComponent<MaoMoudle>().deleteMaoSize(3);
                    SoundManager.Instance.PlayEffect(SoundName.tisheng, 1f);
                    initLayout();
                    break;
                }
            }
            //收回猫判断
            else
            {
                xieRuTishi("猫咪出征中！");
                SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1f);

                return;
            }
            // The roll uses the lanmao count. On success the three heimao are still consumed, but
            // no food is paid and a huangmao appears at pos.
            if (jilv((int) lanmao.y))
            {
                addHuangmao(pos);
                return;
            }

            gameObject.GetComponent<MaoMoudle>().reduceFood(num);
            lanmao.y += 1;
            //如果上的是黄猫,需要添加增强.
            GameObject maoObj = newMao(2, pos);
            maoObj.GetComponent<MaoMove>().shengjixiaoguo();
            GMmanager.saveData();
            initLayout();
        }

        public void addHongmao()
        {
            // This purchase is capped at 100 registered cats, while the other purchases allow up
            // to 1000.
            if (maoSize > 100)
            {
                xieRuTishi("已达到最大上限, 请选择升级猫咪！");
                return;
            }
            int num = getHongmaoNum();
            Vector2 pos = new Vector2();
            if (num >= mZhi.ziyuan)
            {
                xieRuTishi("资源不足");
                SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1f);
                return;
            }
            // Needs four owned lanmao; the free-cat count below then requires four of them off
            // expedition.
            if (lanmao.y < 4)
            {
                SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1f);
                xieRuTishi("没有可以升级的猫咪！\n需要4只小蓝猫哦~");
                return;
            }

            int temp = 0;
            for (int i = 0; i < lanmaoList.Count; i++)
            {
                if (!((MaoXinXi) lanmaoList[i]).isExe)
                {
                    temp++;
                }
            }
            if (temp >= 4)
            {
                for (int i = 0; i < lanmaoList.Count; i++)
                {
                    MaoXinXi obj = (MaoXinXi) lanmaoList[i];

                    if (obj.isExe)
                    {
                        continue;
                    }
                    pos = obj.obj.transform.position;
                    Destroy(obj.obj);
                    lanmaoList.RemoveAt(i);
                    // Three further forward scans remove three more free lanmao, each sending a
                    // shengjilizi[2] particle to pos.
                    for (int k = 0; k < 3; k++)
                    {
                        for (int j = i; j < lanmaoList.Count; j++)
                        {
                            MaoXinXi obj2 = (MaoXinXi) lanmaoList[j];
                            //开始移动猫
                            if (obj2.isExe)
                            {
                                continue;
                            }
                            Vector2 liziPos = obj2.obj.transform.position;
                            Destroy(obj2.obj);
                            lanmaoList.RemoveAt(j);
                            GameObject templi = Instantiate(shengjilizi[2]);
                            templi.transform.position = liziPos;
                            templi.GetComponent<shengjiMove>().mubiaodian = pos;
                            break;
                        }
                    }
                    lanmao.y -= 4;
                    maoSize -= 4;
                    mZhi.mao -= 4;
                    gameObject.GetComponent<MaoMoudle>().deleteMaoSize(4);
                    SoundManager.Instance.PlayEffect(SoundName.tisheng, 1f);
                    initLayout();
                    break;
                }
            }
            //收回猫判断
            else
            {
                xieRuTishi("猫咪出征中！");
                SoundManager.Instance.PlayEffect(SoundName.feifacaozuo, 1f);
                return;
            }

            // The roll uses the hongmao count. On success the four lanmao are still consumed, but
            // no food is paid and a huangmao appears at pos.
            if (jilv((int) hongmao.y))
            {
                addHuangmao(pos);
                return;
            }

            gameObject.GetComponent<MaoMoudle>().reduceFood(num);
            hongmao.y += 1;
            //如果上的是黄猫,需要添加增强.
            GameObject maoObj = newMao(3, pos);
            maoObj.GetComponent<MaoMove>().shengjixiaoguo();
            GMmanager.saveData();
            initLayout();
        }

        /// <summary>
        /// Sets the toast text, activates it and restarts its "levelup" animation from time 0, so
        /// repeated messages replay from the start.
        /// </summary>
        public void xieRuTishi(string text)
        {
            tishixinxi.GetComponent<Text>().text = text;
            tishixinxi.SetActive(true);
            tishixinxi.GetComponent<Animator>().enabled = true;
            tishixinxi.GetComponent<Animator>().Play("levelup", -1, 0f);
        }

        /// <summary>
        /// Button handlers that only play a sound.
        /// </summary>
        public void clickBeizi()
        {
            SoundManager.Instance.PlayEffect(SoundName.chuzheng, 1f);
        }
        public void clickPutong()
        {
            SoundManager.Instance.PlayEffect(SoundName.click, 1f);
        }

        /// <summary>
        /// Toast object used by xieRuTishi; it must be assigned before any toast is shown.
        /// </summary>
        public GameObject tishixinxi;

        /// <summary>
        /// Spawns a huangmao at poi without cost, raising its count, playing the upgrade effect and
        /// saving. A poi with x equal to 0 falls back to this object's position inside newMao.
        /// </summary>
        public void addHuangmao(Vector2 poi)
        {
            huangmao.y += 1;
            //如果上的是黄猫,需要添加增强.
            GameObject maoObj = newMao(4, poi);
            maoObj.GetComponent<MaoMove>().shengjixiaoguo();
            GMmanager.saveData();
            initLayout();
        }

        public bool jilv(int size)
        {
            // Random.Range with ints returns 0..99, so a table value of 5 succeeds on 0..4, a 5%
            // chance; a value of 100 or more always succeeds, and 0 never does.
            if (UnityEngine.Random.Range(0, 100) < getHuangmaoNum(size))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Callback stored by tishichuangkouxieru and run when the dialog is clicked.
        /// </summary>
        public Action tishihuidiao;

        public void tishichuangkoudianji()
        {
            // Runs the stored callback before closing; calling this before tishichuangkouxieru has
            // stored one throws a NullReferenceException.
            tishihuidiao();
            tishichuangkou.GetComponent<Animator>().Play("guanyuwomen1");
        }

        /// <summary>
        /// Opens the dialog with str, shows its close overlay, and keeps ac for
        /// tishichuangkoudianji.
        /// </summary>
        public void tishichuangkouxieru(string str, Action ac)
        {
            GameObject.Find("Main").transform.Find("Canvas").transform.Find("tishichuangkouguanbi")
                .gameObject.SetActive(true);
            tishihuidiao = ac;
            tishichuangkou.gameObject.SetActive(true);
            tishichuangkou.transform.Find("Text").GetComponent<Text>().text = str;
            tishichuangkou.GetComponent<Animator>().enabled = true;
            tishichuangkou.GetComponent<Animator>().Play("guanyuwomen");
        }

        /// <summary>
        /// Closes the dialog and its overlay without running the stored callback.
        /// </summary>
        public void tishichuangkouguanbi()
        {
            GameObject.Find("Main").transform.Find("Canvas").transform.Find("tishichuangkouguanbi")
                .gameObject.SetActive(false);
            tishichuangkou.GetComponent<Animator>().enabled = true;
            tishichuangkou.GetComponent<Animator>().Play("guanyuwomen1");
        }

        public void syncStoreShow()
        {
            // Writes the current costs into the store labels; every getter reads GMmanager's
            // tables, so this can run only after they are loaded.
            GameObject store =
                GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("store")
                    .gameObject;
            //白猫消耗数量
            store.transform.Find("baimao").transform.Find("Text").gameObject.GetComponent<Text>().text =
                getBaimaoNum().ToString();
            //黑猫消耗数量
            store.transform.Find("heimao").transform.Find("Text").gameObject.GetComponent<Text>().text =
                getHeimaoNum().ToString();
            //蓝猫消耗数量
            store.transform.Find("lanmao").transform.Find("Text").gameObject.GetComponent<Text>().text =
                getLanmaoNum().ToString();
            //红猫消耗数量
            store.transform.Find("hongmao").transform.Find("Text").gameObject.GetComponent<Text>().text =
                getHongmaoNum().ToString();
            //胖猫消耗数量
            if (GMmanager.getCurLevel().x >= 40)
            {
                // From level 40 on, the feed label shows a message in font size 36 instead of the
                // feeding cost.
                store.transform.Find("jumaoshiyong").transform.Find("Text").GetComponent<Text>().text =
                    "你已经很胖了, 不能再吃了";
                store.transform.Find("jumaoshiyong").transform.Find("Text").GetComponent<Text>().fontSize = 36;
            }
            else
            {
                store.transform.Find("jumaoshiyong").transform.Find("Text").gameObject.GetComponent<Text>().text =
                    getJumaoNum().ToString();
            }

            //剩余出征数量
            store.transform.Find("chuzheng").transform.Find("Text").gameObject.GetComponent<Text>().text =
                (GMmanager.dayCZSize - GMmanager.curCZsize).ToString();
        }

        /// <summary>
        /// Wrapper used while rebuilding cats from saved data.
        /// </summary>
        public void initAddmao(int mao, int style)
        {
            initNewMao(mao, style);
        }

        /// <summary>
        /// Lowered by 0.1 for each cat spawned by initNewMao or newMao.
        /// </summary>
        public float layerAdd;

        public void initNewMao(int mao, int style)
        {
            // Used while loading. Style 0 starts the cat at this object and sends it to a random
            // point within ±1.5 on x and y; style n > 0 places it at GMmanager.zhipaiPoi[n - 1]
            // and marks it as on expedition.
            Vector3 temp = new Vector3(UnityEngine.Random.Range(-1.5f, 1.5f), UnityEngine.Random.Range(-1.5f, 1.5f));
            GameObject newObj = GameObject.Instantiate(maoObj[mao]);
            newObj.name = "mao" + maoSize;
            // Every cat is parented under "maoguanli".
            newObj.transform.SetParent(GameObject.Find("maoguanli").transform);
            if (style > 0)
            {
                newObj.transform.position = new Vector3(GMmanager.zhipaiPoi[style - 1].x,
                    GMmanager.zhipaiPoi[style - 1].y, 10);
                newObj.GetComponent<MaoMove>().setTerget(newObj.transform.position);
            }
            else
            {
                newObj.transform.position = new Vector3(gameObject.transform.position.x,
                    gameObject.transform.position.y, 10);
                newObj.GetComponent<MaoMove>().setTerget(temp);
            }
            // The movement limit scales with this object: 1.5 times its x scale, so a grown body
            // gives loaded cats more room.
            newObj.GetComponent<MaoMove>().setXianzhi(gameObject.transform.localScale.x * 1.5f);
            // Registers the cat in MaoMoudle and in the live count, then stores it in
            // Layout.maoObj at slot maoSize before maoSize grows, so the slot number and the name
            // number match.
            gameObject.GetComponent<MaoMoudle>().addMaoSize(1);
            mZhi.mao += 1;
            layerAdd -= 0.1f;
            MaoXinXi obj;
            obj = new MaoXinXi();
            obj.style = style;
            obj.obj = newObj;
            obj.obj.GetComponent<MaoMove>().style = style;
            // Expedition state is set both on MaoMove, as 1, and on the list entry, because merges
            // read only the entry.
            if (obj.style > 0)
            {
                obj.obj.GetComponent<MaoMove>().isExe = 1;
                obj.isExe = true;
            }
            else
            {
                obj.isExe = false;
            }
            // type is stored 1-based, the same numbering initNewBaimao matches against the saved
            // expedition records.
            obj.type = mao + 1;
            gameObject.GetComponent<Layout>().maoObj[maoSize] = newObj;
            maoSize += 1;
            if (mao == 0)
            {
                baimaoList.Add(obj);
            }
            if (mao == 1)
            {
                heimaoList.Add(obj);
            }
            if (mao == 2)
            {
                lanmaoList.Add(obj);
            }
            if (mao == 3)
            {
                hongmaoList.Add(obj);
            }
            if (mao == 4)
            {
                huangmaoList.Add(obj);
            }
            // Checks for a nest unlock after each single cat, so every threshold count is passed
            // one step at a time during loading.
            openMaojiao();
        }

        public GameObject newMao(int mao, Vector2 pos)
        {
            // Used by purchases, merges and yellow rolls: it never charges, and it uses a fixed
            // movement limit of 1.5 whatever the growth. A pos with x exactly 0 is replaced by
            // this object's position. The new object is returned so callers can play its effect.
            Vector3 temp = new Vector3(UnityEngine.Random.Range(-1.5f, 1.5f), UnityEngine.Random.Range(-1.5f, 1.5f));
            GameObject newObj = GameObject.Instantiate(maoObj[mao]);
            newObj.name = "mao" + maoSize;
            newObj.transform.SetParent(GameObject.Find("maoguanli").transform);
            if (pos.x == 0)
            {
                pos = gameObject.transform.position;
            }
            newObj.transform.position = new Vector3(pos.x, pos.y, 10);
            newObj.GetComponent<MaoMove>().setTerget(temp);
            newObj.GetComponent<MaoMove>().setXianzhi(1.5f);
            gameObject.GetComponent<MaoMoudle>().addMaoSize(1);
            mZhi.mao += 1;
            layerAdd -= 0.1f;
            MaoXinXi obj;
            obj = new MaoXinXi();
            obj.style = 0;
            obj.obj = newObj;
            obj.isExe = false;
            obj.type = mao + 1;
            gameObject.GetComponent<Layout>().maoObj[maoSize] = newObj;
            maoSize += 1;
            if (mao == 0)
            {
                baimaoList.Add(obj);
            }
            if (mao == 1)
            {
                heimaoList.Add(obj);
            }
            if (mao == 2)
            {
                lanmaoList.Add(obj);
            }
            if (mao == 3)
            {
                hongmaoList.Add(obj);
            }
            if (mao == 4)
            {
                huangmaoList.Add(obj);
            }
            // Refreshes the store because callers raise the owned count before calling this, which
            // changes the next cost.
            syncStoreShow();
            openMaojiao();
            return newObj;
        }

        //需要重新整理列表所有猫的列表,只有多个的时候,每只都动.
        //重新计算位置.计算移动,拉伸时间,等
        //需要一个计时器,进行整理动画.固定的.
        public void initLayout()
        {
            // Rewrites Layout.maoObj from slot 0 in kind order (baimao, heimao, lanmao, hongmao,
            // huangmao), so after a merge the remaining cats are packed from the front in that
            // order.
            int curSize = 0;
            for (int i = 0; i < baimaoList.Count; i++)
            {
                MaoXinXi mx = (MaoXinXi) baimaoList[i];
                gameObject.GetComponent<Layout>().maoObj[curSize] = mx.obj;
                curSize += 1;
            }

            for (int i = 0; i < heimaoList.Count; i++)
            {
                MaoXinXi mx = (MaoXinXi) heimaoList[i];
                gameObject.GetComponent<Layout>().maoObj[curSize] = mx.obj;
                curSize += 1;
            }

            for (int i = 0; i < lanmaoList.Count; i++)
            {
                MaoXinXi mx = (MaoXinXi) lanmaoList[i];
                gameObject.GetComponent<Layout>().maoObj[curSize] = mx.obj;
                curSize += 1;
            }

            for (int i = 0; i < hongmaoList.Count; i++)
            {
                MaoXinXi mx = (MaoXinXi) hongmaoList[i];
                gameObject.GetComponent<Layout>().maoObj[curSize] = mx.obj;
                curSize += 1;
            }

            for (int i = 0; i < huangmaoList.Count; i++)
            {
                MaoXinXi mx = (MaoXinXi) huangmaoList[i];
                gameObject.GetComponent<Layout>().maoObj[curSize] = mx.obj;
                curSize += 1;
            }
        }

        //解锁猫窝
        public void openMaojiao()
        {
            // Nests 1 to 5 open when the live cat count equals exactly 1, 5, 8, 12 or 15; only
            // exact matches trigger an unlock.
            if (mZhi.mao == 1)
            {
                addMaojiao(1);
            }
            if (mZhi.mao == 5)
            {
                addMaojiao(2);
            }
            if (mZhi.mao == 8)
            {
                addMaojiao(3);
            }
            if (mZhi.mao == 12)
            {
                addMaojiao(4);
            }
            if (mZhi.mao == 15)
            {
                addMaojiao(5);
            }
        }

        public void addMaojiao(int num)
        {
            // Each nest opens once: a merge can bring the count back to a threshold already passed.
            if (GMmanager.maojiao >= num)
            {
                return;
            }
            // The nest's MaoJiao is initialized on first use before it is opened and its animation
            // played.
            if (!GameObject.Find("bg_map").transform.Find("maojiao" + num).GetComponent<MaoJiao>().isInit)
            {
                GameObject.Find("bg_map").transform.Find("maojiao" + num).GetComponent<MaoJiao>().initMaojiao();
            }
            GameObject.Find("bg_map").transform.Find("maojiao" + num).GetComponent<MaoJiao>().open();
            GameObject.Find("bg_map").transform.Find("maojiao" + num).GetComponent<MaoJiao>().play();
            // The opened-nest counter grows by one per call instead of being set to num, so the
            // guard above holds when nests open in ascending order, as they do while mZhi.mao
            // climbs by one per spawn.
            GameObject.Find("bg_map").GetComponent<GameMain>().maojiao += 1;
        }


        //plying加载数据
        //init data.
        public void initAndCreateAllMao()
        {
            // The order matters: main state and JSON tables are set up and saved data loaded
            // before maxLevel is read and the cats are rebuilt, because the rebuild reads the
            // restored counts and expedition records.
            GMmanager.initMain();
            GMmanager.jsonConfig.initJson();
            GMmanager.loadData();
            maxLevel = GMmanager.jsonConfig.jumao.Count;
            // Rebuilds kinds 1 (baimao) through 5 (huangmao), one cat at a time.
            for (int i = 1; i <= 5; i++)
            {
                initNewBaimao(i);
            }
            syncBiaoti();
            setdiPoi();
            detectionExpAlter();
            // Ad setup is wrapped so a failure there does not skip the store refresh; completion
            // of the reward video is wired to guanggaoJiangli.
            try
            {
                AdManager.Instance.Init();
                AdManager.Instance.ShowBannerMed();
                AdManager.Instance.m_RewardVideoFinish = guanggaoJiangli;
            }
            catch { }
            syncStoreShow();
        }

        public int maoNum = 0;

        /// <summary>
        /// Ground offset handed to Layout, computed by setdiPoi from the current scale.
        /// </summary>
        public float diPoi;

        /// <summary>
        /// Number of entries in the jumao table; Big refuses to feed once the level reaches it.
        /// </summary>
        public int maxLevel;

        public void initNewBaimao(int mao)
        {
            // Rebuilds every cat of kind mao (1..5). The saved expedition records of that kind are
            // collected first, then one cat is spawned for each unit of the owned count.
            int num = 0;
            ArrayList chuzheng = new ArrayList();
            for (int i = 0; i < GMmanager.chuzhengdemao.Count; i++)
            {
                GameMain.CZMaoXinXi obj = (GameMain.CZMaoXinXi) GMmanager.chuzhengdemao[i];
                if (obj.type == mao)
                {
                    num++;
                    chuzheng.Add(obj);
                }
            }
            int num1 = 0;
            if (mao == 1)
            {
                num1 = (int) baimao.y;
            }
            if (mao == 2)
            {
                num1 = (int) heimao.y;
            }
            if (mao == 3)
            {
                num1 = (int) lanmao.y;
            }
            if (mao == 4)
            {
                num1 = (int) hongmao.y;
            }
            if (mao == 5)
            {
                num1 = (int) huangmao.y;
            }
            // The first num cats take their record's dian as style and go to that dispatch point;
            // the rest spawn free. For example, a count of 4 with two records whose dian are 2 and
            // 3 gives cats at zhipaiPoi[1] and zhipaiPoi[2] plus two free cats; records beyond the
            // count are ignored.
            for (int i = 0; i < num1; i++)
            {
                if (i < num)
                {
                    GameMain.CZMaoXinXi obj = (GameMain.CZMaoXinXi) chuzheng[i];
                    // obj.type - 1 turns the saved 1-based type back into the 0-based prefab
                    // index.
                    initAddmao(obj.type - 1, obj.dian);
                }
                else
                {
                    initAddmao(mao - 1, 0);
                }
            }
        }

        public void setdiPoi()
        {
            // Puts the ground half the body width below centre, raised by 0.25: an x scale of 1.5
            // gives -(0.75 - 0.25) = -0.5.
            diPoi = -(gameObject.transform.localScale.x / 2 - 0.25f);
            gameObject.GetComponent<Layout>().diPoi = diPoi;
        }

        public float getChuzhengMao(int mao)
        {
            // Counts the cats of kind mao (1..5) that are on expedition, stores the count in that
            // kind's z and returns it; any other value returns 0 and leaves every z unchanged.
            maoNum = 0;
            if (mao == 1)
            {
                foreach (MaoXinXi obj in baimaoList)
                {
                    if (obj.isExe)
                    {
                        maoNum++;
                    }
                }
                baimao.z = maoNum;
            }
            if (mao == 2)
            {
                foreach (MaoXinXi obj in heimaoList)
                {
                    if (obj.isExe)
                    {
                        maoNum++;
                    }
                }
                heimao.z = maoNum;
            }
            if (mao == 3)
            {
                foreach (MaoXinXi obj in lanmaoList)
                {
                    if (obj.isExe)
                    {
                        maoNum++;
                    }
                }
                lanmao.z = maoNum;
            }
            if (mao == 4)
            {
                foreach (MaoXinXi obj in hongmaoList)
                {
                    if (obj.isExe)
                    {
                        maoNum++;
                    }
                }
                hongmao.z = maoNum;
            }
            if (mao == 5)
            {
                foreach (MaoXinXi obj in huangmaoList)
                {
                    if (obj.isExe)
                    {
                        maoNum++;
                    }
                }
                huangmao.z = maoNum;
            }
            return maoNum;
        }
    }
