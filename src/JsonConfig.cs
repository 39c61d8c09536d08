/*
 * Loads four JSON tables from Resources/Config once, and saves or restores two save records as
 * Base64-encoded UTF-8 JSON files under Application.persistentDataPath. writeMaoXinxi gathers
 * values from Main_Jumao, the GameMain on this same GameObject and SoundManager, and loadMaoXinxi
 * pushes them back. writeCZMaoXinxi and loadCZMaoXinxi do the same for the chuzhengdemao list of
 * the GameMain found on "bg_map". Every save and load goes through WriteFile and ReadFile, so each
 * key a writer uses must match the key its loader reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using LitJson;
using UnityEngine;

public class JsonConfig : MonoBehaviour {
    /// <summary>
    /// These four tables stay null until initJson has parsed them.
    /// </summary>
    public JsonData boll_award;
    public JsonData consume;
    public JsonData jumao;
    public JsonData experience;
    /// <summary>
    /// Guards initJson so that calling it again, from Start or from elsewhere, does not reload the
    /// assets.
    /// </summary>
    public bool isInit = false;

    // Use this for initialization
    void Start () {
        initJson();
    }

    public void initJson() {
        if(isInit == false) {
            // Each Config asset must exist as a TextAsset. Otherwise the cast yields null and
            // reading .text throws, which ends initJson early.
            TextAsset t1 = Resources.Load("Config/boll_award") as TextAsset;
            string strBoll_award = t1.text;
            boll_award = JsonMapper.ToObject(strBoll_award);

            TextAsset t2 = Resources.Load("Config/consume") as TextAsset;
            string strConsume = t2.text;
            consume = JsonMapper.ToObject(strConsume);

            TextAsset t3 = Resources.Load("Config/jumao") as TextAsset;
            string strJumao = t3.text;
            jumao = JsonMapper.ToObject(strJumao);

            TextAsset t4 = Resources.Load("Config/experience") as TextAsset;
            string strExperience = t4.text;
            experience = JsonMapper.ToObject(strExperience);

            // Set only after all four tables have parsed. If any step throws, isInit stays false
            // and the next call starts over from the first asset.
            isInit = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    /**
     * 加载弹球活动配置
     */
    public void loadTanqiuConfig() {

    }
    public void writeMaoXinxi() {
        // GameObject.Find returns only active objects, so Main_t must be active. The nested
        // transform.Find calls also reach inactive children.
        Main_Jumao jum = GameObject.Find("Main_t").transform.Find("Main").transform.Find("jumao").GetComponent<Main_Jumao>();
        JsonData js = new JsonData();
        if(SoundManager.Instance.m_ASBGM==null) {
            SoundManager.Instance.Init();
        }
        js["growUp"] = jum.growUp;
        js["ziyuan"] = jum.mZhi.ziyuan;
        // Volumes are stored as integers scaled by 10000 and truncated. For example, 0.75 is saved
        // as 7500, and loadMaoXinxi divides by 10000.0f to get 0.75 back.
        js["bgm"] = (int)(SoundManager.Instance.m_ASBGM.volume * 10000);
        js["effect"] = (int)(SoundManager.Instance.m_ASEffect.volume * 10000);
        // GetComponent requires GameMain on the same GameObject as this component.
        js["isOnePlay"] = GetComponent<GameMain>().isOnePlay;
        js["preChushihua"] = GetComponent<GameMain>().gameTime;
        js["gamesize"] = GetComponent<GameMain>().gameSize;
        js["todayPlay"] =GetComponent<GameMain>().curCZsize;
        js["chaochu"] = GetComponent<GameMain>().chaoCZsize;
        js["tishi1"] = GetComponent<GameMain>().tishi[0];
        js["tishi2"] = GetComponent<GameMain>().tishi[1];
        js["baimao"] = new JsonData();
        // Each cat section pairs the truncated y component with getChuzhengMao called with 1 to 5,
        // in the order baimao, heimao, lanmao, hongmao, huangmao. loadMaoXinxi restores czlen into
        // the z component.
        js["baimao"]["len"] = (int)jum.baimao.y;
        js["baimao"]["czlen"] = (int)jum.getChuzhengMao(1);
        js["heimao"] = new JsonData();
        js["heimao"]["len"] = (int)jum.heimao.y;
        js["heimao"]["czlen"] = (int)jum.getChuzhengMao(2);
        js["lanmao"] = new JsonData();
        js["lanmao"]["len"] = (int)jum.lanmao.y;
        js["lanmao"]["czlen"] = (int)jum.getChuzhengMao(3);
        js["hongmao"] = new JsonData();
        js["hongmao"]["len"] = (int)jum.hongmao.y;
        js["hongmao"]["czlen"] = (int)jum.getChuzhengMao(4);
        js["huangmao"] = new JsonData();
        js["huangmao"]["len"] = (int)jum.huangmao.y;
        js["huangmao"]["czlen"] = (int)jum.getChuzhengMao(5);

        string jsonStr = js.ToJson();
        WriteFile("MaoXinxi", jsonStr);
    }
    /// <summary>
    /// Resets growUp, ziyuan and the y and z of all five cat vectors to zero. It leaves GameMain
    /// and the sound volumes unchanged.
    /// </summary>
    public void initMaoXinxi() {
        Main_Jumao jum = GameObject.Find("Main_t").transform.Find("Main").transform.Find("jumao").GetComponent<Main_Jumao>();
        jum.growUp = 0;
        jum.mZhi.ziyuan = 0;
        jum.baimao.y = 0;
        jum.baimao.z = 0;
        jum.heimao.y = 0;
        jum.heimao.z = 0;
        jum.lanmao.y = 0;
        jum.lanmao.z = 0;
        jum.hongmao.y = 0;
        jum.hongmao.z = 0;
        jum.huangmao.y = 0;
        jum.huangmao.z = 0;
    }
    public void loadMaoXinxi() {
        Main_Jumao jum = GameObject.Find("Main_t").transform.Find("Main").transform.Find("jumao").GetComponent<Main_Jumao>();
        JsonData js = JsonMapper.ToObject(ReadFile("MaoXinxi"));
        // A save without growUp counts as absent. The cat data is zeroed and the method returns
        // before it touches GameMain, the volumes or the slider.
        if(((IDictionary)js).Contains("growUp")==false) {
            initMaoXinxi();
            return;
        }
        jum.growUp = (int)js["growUp"];
        // Optional keys are checked one by one, so a save that lacks one keeps the current value
        // of that field.
        if(((IDictionary)js).Contains("ziyuan")) {
                jum.mZhi.ziyuan = (int)js["ziyuan"];
        }
        if(((IDictionary)js).Contains("isOnePlay")) {
            GetComponent<GameMain>().isOnePlay = (int)js["isOnePlay"];
        }
        if(((IDictionary)js).Contains("preChushihua")) {
            GetComponent<GameMain>().gameTime = (int)js["preChushihua"];
        }
        if(((IDictionary)js).Contains("gamesize")) {
            GetComponent<GameMain>().gameSize = (int)js["gamesize"];
        }
        if(((IDictionary)js).Contains("todayPlay")) {
            GetComponent<GameMain>().curCZsize = (int)js["todayPlay"];
        }
        if(((IDictionary)js).Contains("chaochu")) {
            GetComponent<GameMain>().chaoCZsize = (int)js["chaochu"];
        }
        if (((IDictionary)js).Contains("tishi1")) {
            GetComponent<GameMain>().tishi[0] = (int)js["tishi1"];
        }
        if(((IDictionary)js).Contains("tishi2")) {
            GetComponent<GameMain>().tishi[1] = (int)js["tishi2"];
        }
        // A missing bgm or effect key leaves 0 here, which sets that volume to 0 rather than
        // keeping the current one.
        int bgm = 0;
        int effect = 0;
        if(((IDictionary)js).Contains("bgm")) {
            bgm = (int)js["bgm"];
        }
        if (((IDictionary)js).Contains("effect")) {
            effect = (int)js["effect"];
        }
        // Unlike writeMaoXinxi, nothing initialises SoundManager here, so m_ASBGM and m_ASEffect
        // must already be set.
        SoundManager.Instance.m_ASBGM.volume = bgm / 10000.0f;
        SoundManager.Instance.m_ASEffect.volume = effect / 10000.0f;

        // Only the music slider is synced to the restored volume. Every child along this path must
        // exist.
        GameObject.Find("Main_t").transform.Find("Main").transform.Find("Canvas").transform.Find("shezhi").transform.Find("Content").transform.Find("me").transform.Find("music").
            GetComponent<UnityEngine.UI.Slider>().value = SoundManager.Instance.m_ASBGM.volume;

        // The five cat sections are read without Contains checks, so any save that has growUp must
        // also hold each section with both len and czlen.
        JsonData jsTemp = js["baimao"];
        jum.baimao.y = (int)jsTemp["len"];
        jum.baimao.z = (int)jsTemp["czlen"];
         jsTemp = js["heimao"];
        jum.heimao.y = (int)jsTemp["len"];
        jum.heimao.z = (int)jsTemp["czlen"];
        jsTemp = js["lanmao"];
        jum.lanmao.y = (int)jsTemp["len"];
        jum.lanmao.z = (int)jsTemp["czlen"];
         jsTemp = js["hongmao"];
        jum.hongmao.y = (int)jsTemp["len"];
        jum.hongmao.z = (int)jsTemp["czlen"];
         jsTemp = js["huangmao"];
        jum.huangmao.y = (int)jsTemp["len"];
        jum.huangmao.z = (int)jsTemp["czlen"];
    }

    //保存充值猫猫
    public void writeCZMaoXinxi() {
        // Finds GameMain by the "bg_map" name instead of using GetComponent, so bg_map must be
        // active when this runs.
        GameMain gameMain = GameObject.Find("bg_map").GetComponent<GameMain>();
        JsonData js = new JsonData();
        int curJzs = 0;
        // The three fixed keys come first, followed by one entry per list element under the keys
        // "0", "1", and so on. loadCZMaoXinxi depends on this layout.
        js["gameSize"] = gameMain.gameSize;
        js["czSize"] = gameMain.curCZsize;
        js["oldDay"] = gameMain.gameTime;
        for(int i=0; i< gameMain.chuzhengdemao.Count;i++) {
            GameMain.CZMaoXinXi mx = (GameMain.CZMaoXinXi)gameMain.chuzhengdemao[i];
            js[curJzs + ""] = new JsonData();
            js[curJzs + ""]["dian"] = mx.dian;
            // overTime is saved as its string form and turned back into a double by double.Parse
            // on load.
            js[curJzs + ""]["time"] = mx.overTime.ToString();
            js[curJzs + ""]["type"] = mx.type;
            curJzs++;
        }
        
        string jsonStr = js.ToJson();
        WriteFile("CZMaoXinxi", jsonStr);
    }
    public void loadCZMaoXinxi() {
        GameMain gameMain = GameObject.Find("bg_map").GetComponent<GameMain>();
        JsonData js = JsonMapper.ToObject(ReadFile("CZMaoXinxi"));
        // Without gameSize, only gameSize is set, to 1. The other fields and the list stay as they
        // are.
        if (((IDictionary)js).Contains("gameSize") == false) {
            gameMain.gameSize = 1;
            return;
        }
        gameMain.gameSize = (int)js["gameSize"];
        gameMain.curCZsize = (int)js["czSize"];
        gameMain.gameTime = (int)js["oldDay"];

        // The entry count is the total number of keys minus the three fixed ones. For example, 5
        // keys give the entries "0" and "1".
        int maxJzs = js.Count - 3;
        for (int i=0; i< maxJzs; i++) {
            JsonData jsTemp = js[i + ""];
            if (jsTemp != null) {
                GameMain.CZMaoXinXi mx = new GameMain.CZMaoXinXi();
                mx.dian = (int)jsTemp["dian"];
                mx.overTime = double.Parse((string)jsTemp["time"]);
                mx.type = (int)jsTemp["type"];
                // Entries are appended to the existing list, which is not cleared first.
                gameMain.chuzhengdemao.Add(mx);
            } else {
                break;
            }
        }
    }

    /**
    * 写
    */
    public static Boolean WriteFile(string fileName, string txt) {
        // The JSON text is stored as Base64 of its UTF-8 bytes. For example, "{}" becomes "e30=".
        txt = Convert.ToBase64String(Encoding.UTF8.GetBytes(txt));
        try {
            // File.Create overwrites any existing file with the same name.
            using (FileStream fs = File.Create(Application.persistentDataPath + "//" + fileName)) {
                using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8)) {
                    sw.Write(txt);
                    sw.Flush();
                }
            }
        } catch (Exception ex) {
            // Failures are logged and false is returned. The save methods in this class ignore the
            // return value.
            Debug.LogError(ex.ToString());
            return false;
        }
        return true;
    }

    /// <summary>
    /// 读
    /// </summary>
    public static string ReadFile(string fileName) {
        string path = Application.persistentDataPath + "//" + fileName;
        if (!File.Exists(path)) {
            // A missing file gives an empty string, and no Base64 decoding happens.
            return string.Empty;
        }
        string txt = string.Empty;
        try {
            using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read)) {
                using (StreamReader sw = new StreamReader(fs, Encoding.UTF8)) {
                    txt = sw.ReadToEnd();
                }
            }
        } catch (Exception ex) {
            Debug.LogError(ex.ToString());
            return string.Empty;
        }
        // Decoding runs outside the try block, so content that is not valid Base64 throws
        // FormatException to the caller.
        txt = Encoding.UTF8.GetString(Convert.FromBase64String(txt));
        return txt;
    }

    /// <summary>
    /// 删除文件
    /// </summary>
    public static void DeleteFile(string fileName) {
        string path = Application.persistentDataPath + "/" + fileName;
        if (!File.Exists(path)) {
            return;
        }
        try {
            // A failed delete is logged and not rethrown.
            File.Delete(path);
        } catch (Exception ex) {
            Debug.LogError(ex.ToString());
        }
    }
    public struct MaoXinXi {
        public int style;
        public GameObject obj;
        public bool isExe;
    }
    /// <summary>
    /// This struct is separate from GameMain.CZMaoXinXi, which is the type the CZ save and load
    /// methods build.
    /// </summary>
    public struct CZMaoXinXi {
        public Main_Jumao.MaoXinXi mao;
        public int dian;
        public double overTime;
        public int type;
    }
}
