// The host's scene: builds the game's object tree with its inspector references and prefabs, as the
// Unity editor's scene would hold them, and runs its first frame, as Unity does before any input.
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Every object is made here before the single Loop.Step at the end, so the first frame runs
    /// only after all references and prefabs below are assigned.
    /// </summary>
    public static void Build()
    {
        Loop.Clear();
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        BuildStart(camera);

        GameObject mainT = Child(camera, "Main_t");
        // Main_t and Tanqiu start inactive, which leaves the start screen as the only scripted
        // part active when that first frame runs.
        mainT.SetActive(false);
        BuildBgMap(mainT);
        BuildMain(mainT);

        // Only the child Tanqiu is hidden. liziSystem reaches shooterSystem through the path
        // Tanqiu_t/Tanqiu/mao, so these names must stay.
        GameObject tanqiu = Child(Child(camera, "Tanqiu_t"), "Tanqiu");
        tanqiu.SetActive(false);
        BuildTanqiu(tanqiu);
        Loop.Step();
    }

    private static void BuildStart(GameObject camera)
    {
        GameObject start = Child(camera, "start");
        // The startGame fields below are filled by hand, as inspector references would be.
        startGame startGame = start.AddComponent<startGame>();
        AudioSource music = start.AddComponent<AudioSource>();
        music.clip = Clip("cirmusic");
        music.loop = true;
        // AudioSource.Play records isPlaying only when Clip actually returned a clip.
        music.Play();

        GameObject canvass = Child(start, "Canvass");
        Child(canvass, "biaoti").AddComponent<Animator>();
        GameObject light = Child(canvass, "GameObject");
        light.AddComponent<Animator>();
        Child(light, "Image (1)").AddComponent<Animator>();
        Child(canvass, "zhuyao");
        // The spawners stand in screen space: their positions are pixels.
        GameObject lizi = Prefab("lizi");
        // Both spawners below share this one template.
        lizi.AddComponent<SpriteRenderer>();
        lizi.AddComponent<downXiaoshi>();
        // With Camera's defaults of 1080 by 1920 pixels and size 5, ScreenToWorldPoint puts
        // 300,1500 at -1.25, 2.81 and 800,400 at 1.35, -2.92 from the camera.
        GameObject newlizi = Child(canvass, "newlizi", 300, 1500);
        newlizi.AddComponent<newLizi>().lizi = lizi;
        GameObject newlizi2 = Child(canvass, "newlizi2", 800, 400);
        newlizi2.AddComponent<newLizi>().lizi = lizi;
        GameObject maoxianqiu = Child(canvass, "maoxianqiu");
        for (int i = 1; i <= 7; i++)
        {
            // Seven balls named 1 to 7 are made, each with a qiuButton and an Animator.
            GameObject ball = Child(maoxianqiu, i.ToString());
            ball.AddComponent<qiuButton>();
            ball.AddComponent<Animator>();
        }

        GameObject buttons = Child(start, "startButtons");
        buttons.AddComponent<AudioSource>().clip = Clip("click");
        startGame.beijing = Child(buttons, "beijing");
        startGame.beijing.AddComponent<Image>();
        startGame.button = Child(buttons, "button");
        startGame.button.AddComponent<Image>();
        startGame.zi = Child(buttons, "zi");
        startGame.zi.AddComponent<Text>().text = "开始游戏";
        startGame.chibang1 = Child(buttons, "chibang1");
        startGame.chibang1.AddComponent<Image>();
        startGame.chibang2 = Child(buttons, "chibang2");
        startGame.chibang2.AddComponent<Image>();
        Child(start, "start_image").AddComponent<SpriteRenderer>();
    }

    private static void BuildBgMap(GameObject mainT)
    {
        GameObject bgMap = Child(mainT, "bg_map");
        bgMap.AddComponent<GameMain>().jiazaiObj = LoadingPrefab();
        bgMap.AddComponent<JsonConfig>();
        bgMap.AddComponent<AudioSource>();
        // Row i-1 holds the local position of maojiao i, so maojiao5 sits at 0, -4.2.
        // MaoJiao.initMaojiao reads N from the name maojiaoN to pick its clip, so the names must
        // keep that form.
        float[,] nests = { { -3f, 3.5f }, { 3f, 3.5f }, { -3f, -3.5f }, { 3f, -3.5f }, { 0f, -4.2f } };
        for (int i = 1; i <= 5; i++)
        {
            // Hidden until MaoJiao.open.
            GameObject nest = Child(bgMap, "maojiao" + i, nests[i - 1, 0], nests[i - 1, 1]);
            nest.AddComponent<MaoJiao>();
            nest.AddComponent<AudioSource>();
            nest.AddComponent<SpriteRenderer>();
            nest.SetActive(false);
        }
        Child(bgMap, "system").AddComponent<AudioSource>();
    }

    private static void BuildMain(GameObject mainT)
    {
        GameObject main = Child(mainT, "Main");
        GameObject jumao = Child(main, "jumao");
        // Main_Jumao, MaoMoudle, Layout and a SpriteRenderer must share this object, since
        // MaoMoudle finds Main_Jumao with its own GetComponent and Layout sorts its own renderer.
        // MaoMove and MaoAward find this object by the name jumao.
        Main_Jumao jumaoScript = jumao.AddComponent<Main_Jumao>();
        jumao.AddComponent<MaoMoudle>();
        jumao.AddComponent<Layout>();
        jumao.AddComponent<SpriteRenderer>();
        string[] cats = { "baimao", "heimao", "lanmao", "hongmao", "huangmao" };
        jumaoScript.maoObj = new GameObject[5];
        // The cat prefabs fill maoObj in this order, from index 0 for baimao to 4 for huangmao,
        // and each sprite is named after its cat. MaoAward needs MaoMove on the same object,
        // MaoMove.shengjixiaoguo needs the Animator, and Layout needs each cat's SpriteRenderer.
        for (int i = 0; i < 5; i++)
        {
            GameObject cat = Prefab(cats[i]);
            cat.AddComponent<MaoMove>();
            cat.AddComponent<MaoAward>();
            cat.AddComponent<SpriteRenderer>().sprite = new Sprite { name = cats[i] };
            cat.AddComponent<Animator>();
            jumaoScript.maoObj[i] = cat;
        }
        jumaoScript.shengjilizi = new GameObject[3];
        // There are three upgrade particles, shengjilizi1 to 3, and shengjiMove destroys each copy
        // once it reaches its point.
        for (int i = 0; i < 3; i++)
        {
            GameObject particle = Prefab("shengjilizi" + (i + 1));
            particle.AddComponent<shengjiMove>();
            particle.AddComponent<SpriteRenderer>();
            jumaoScript.shengjilizi[i] = particle;
        }
        Child(main, "item_caocong", 0, -0.6f).AddComponent<SpriteRenderer>();
        Child(main, "maoguanli");
        GameObject tishi = Child(main, "tishi");
        for (int i = 1; i <= 9; i++) Child(tishi, i.ToString()).SetActive(false);
        Child(tishi, "Image").SetActive(false);

        // Its name starts with Canvas, so show leaves out the positions of everything under it.
        GameObject canvas = Child(main, "Canvas");
        Child(Child(canvas, "biaoti"), "xianshi").AddComponent<Text>();
        GameObject levelUp = Child(canvas, "LEVEL+1");
        levelUp.AddComponent<Text>();
        levelUp.AddComponent<Animator>();
        levelUp.SetActive(false);
        GameObject tishixinxi = Child(canvas, "tishixinxi");
        tishixinxi.AddComponent<Text>();
        tishixinxi.AddComponent<Animator>();
        // tishixinxi here and tishichuangkou below are also handed to Main_Jumao.
        jumaoScript.tishixinxi = tishixinxi;
        GameObject tishichuangkou = Child(canvas, "tishichuangkou");
        tishichuangkou.AddComponent<Animator>();
        Child(tishichuangkou, "Text").AddComponent<Text>();
        tishichuangkou.SetActive(false);
        jumaoScript.tishichuangkou = tishichuangkou;
        Child(canvas, "tishichuangkouguanbi").SetActive(false);
        GameObject jiangli = Child(canvas, "jiangli");
        jiangli.AddComponent<Animator>();
        Child(jiangli, "Text").AddComponent<Text>();
        Child(canvas, "jangliguangbi").SetActive(false);
        GameObject tishiban = Child(canvas, "tishiban_da");
        tishiban.AddComponent<Image>();
        tishiban.AddComponent<Animator>();
        Child(canvas, "tishiban_back").SetActive(false);
        Child(canvas, "weikaifang").AddComponent<Animator>();
        Child(canvas, "guanyuwomen").AddComponent<Animator>();
        Child(canvas, "guangyuwomenguanbi").SetActive(false);
        Child(canvas, "shezhiback").SetActive(false);
        Child(canvas, "dian2");

        GameObject shezhi = Child(canvas, "shezhi");
        mUIScript ui = shezhi.AddComponent<mUIScript>();
        ui.tishipai = new Sprite[5];
        // The sprites are named tishipai1 to tishipai5 and sit at indices 0 to 4.
        for (int i = 0; i < 5; i++) ui.tishipai[i] = new Sprite { name = "tishipai" + (i + 1) };
        shezhi.AddComponent<AudioSource>();
        GameObject content = Child(shezhi, "Content", 0, 525.1f);
        Child(content, "tizhong").AddComponent<Text>();
        GameObject level = Child(content, "level");
        level.AddComponent<Text>();
        Child(level, "exp").AddComponent<Slider>();
        GameObject otherGame = Child(content, "otherGame");
        // otherGame starts locked.
        otherGame.AddComponent<otherGameLock>().isOpen = false;
        Child(otherGame, "background");
        // The music slider starts at 1, the top of an AudioSource volume's clamped range of 0 to
        // 1.
        Child(Child(content, "me"), "music").AddComponent<Slider>().value = 1;

        GameObject store = Child(canvas, "store");
        // This makes four cat buttons plus chuzheng, each with a uiMove, an Image and a Text
        // child.
        foreach (string name in new[] { "baimao", "heimao", "lanmao", "hongmao", "chuzheng" })
        {
            GameObject button = Child(store, name);
            button.AddComponent<uiMove>();
            button.AddComponent<Image>();
            Child(button, "Text").AddComponent<Text>();
        }
        GameObject jumaoshiyong = Child(store, "jumaoshiyong");
        Child(jumaoshiyong, "Text").AddComponent<Text>();
        jumaoshiyong.SetActive(false);
        Child(canvas, "storeBack").SetActive(false);
        Child(canvas, "jumaoButton").AddComponent<Button>();
        string[] trips = { "zuoshang", "youxia", "zuoxia", "you", "zuo" };
        // The trip buttons get leixing 1 to 5 in this order: zuoshang 1, youxia 2, zuoxia 3, you
        // 4, zuo 5.
        for (int i = 0; i < 5; i++) Child(canvas, trips[i]).AddComponent<deepButton>().leixing = i + 1;
        Child(canvas, "ziyuan").AddComponent<Text>();
        Child(canvas, "maoshu").AddComponent<Text>();
        Child(canvas, "guanggao").AddComponent<Guanggao_Click>();
    }

    private static void BuildTanqiu(GameObject tanqiu)
    {
        // mao starts 1.6 units below Tanqiu's origin.
        GameObject mao = Child(tanqiu, "mao", 0, -1.6f);
        shooterSystem shooter = mao.AddComponent<shooterSystem>();
        mao.AddComponent<AudioSource>();
        // The line points up, the launcher's neutral direction (zhizhen at 0.5).
        Child(Child(mao, "xian"), "mubiao", 0, 1);
        // liziSystem spawns liziObj[type] where two balls of one type merge, so index i of each
        // array belongs to the same ball type.
        shooter.obj = new GameObject[4];
        shooter.liziObj = new GameObject[4];
        // Ball sizes are guesses (Unity's scene is not here), small enough that a burst's balls
        // seldom land on each other.
        for (int i = 0; i < 4; i++)
        {
            shooter.obj[i] = Ball("qiu" + (i + 1), 0.2f);
            shooter.liziObj[i] = Prefab("baozha" + (i + 1));
            shooter.liziObj[i].AddComponent<zidongxiaoshi>();
            shooter.liziObj[i].AddComponent<Animator>();
        }
        // A merge spawns a copy of hebing marked isHebing, and two such copies meeting spawn
        // kuosan, both done in liziSystem.
        shooter.hebing = Ball("hebing", 0.25f);
        shooter.kuosan = Prefab("kuosan");
        shooter.kuosan.AddComponent<dingshiShanchu>();
        // kuosan gets four pieces, named 1 to 4, each with a renderer and downXiaoshi.
        for (int i = 1; i <= 4; i++)
        {
            GameObject piece = Child(shooter.kuosan, i.ToString());
            piece.AddComponent<SpriteRenderer>();
            piece.AddComponent<downXiaoshi>();
        }

        GameObject tishi = Child(tanqiu, "tishi");
        // There are nineteen hidden hints here, against nine on Main.
        for (int i = 1; i <= 19; i++) Child(tishi, i.ToString()).SetActive(false);
        Child(tishi, "Image").SetActive(false);

        GameObject canvas = Child(tanqiu, "Canvas");
        canvas.AddComponent<Animator>();
        GameObject fenshu = Child(canvas, "fenshu");
        fenshu.AddComponent<Text>();
        for (int i = 1; i <= 3; i++) Child(fenshu, "paodan" + i).AddComponent<Image>();
        Child(canvas, "mubiao").AddComponent<Text>();
        GameObject time = Child(canvas, "time");
        time.AddComponent<Text>();
        time.AddComponent<AudioSource>();
        Child(Child(canvas, "shoot"), "clock").SetActive(false);
        Child(canvas, "shezhiback").SetActive(false);
        Child(canvas, "shezhi").AddComponent<Animator>();
        Child(canvas, "yinyue").AddComponent<Slider>().value = 1;
        GameObject zhizhen = Child(canvas, "zhizhen");
        zhizhen.AddComponent<Slider>();
        // zhizhen holds both the Slider and the zhizhen script, and the script is given the
        // launcher mao.
        zhizhen.AddComponent<zhizhen>().maoObj = mao;
        GameObject jiesuan = Child(canvas, "jiesuan");
        jiesuan.AddComponent<Animator>();
        GameObject mianban = Child(jiesuan, "mianban");
        Child(mianban, "chenggong");
        Child(mianban, "shibai");
        GameObject shuliang = Child(mianban, "jiesuanshuliang");
        // These are the four result texts, all under jiesuanshuliang.
        foreach (string name in new[] { "zongfen", "baifenbi", "shuliang", "jiesuanfenshu" }) Child(shuliang, name).AddComponent<Text>();
    }

    private static GameObject LoadingPrefab()
    {
        GameObject jiazaiObj = Prefab("jiazai");
        jiazaiObj.AddComponent<jiazai>();
        // The loading prefab starts fully transparent, with its renderer and its canvas group both
        // at alpha 0.
        jiazaiObj.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        GameObject canvas = Child(jiazaiObj, "Canvas");
        canvas.AddComponent<CanvasGroup>().alpha = 0;
        Child(canvas, "jiazaitiao").AddComponent<Slider>();
        return jiazaiObj;
    }

    private static GameObject Ball(string name, float radius)
    {
        GameObject ball = Prefab(name);
        // Rigidbody2D and CircleCollider2D let liziSystem receive collisions and read each ball's
        // velocity when merging.
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>().radius = radius;
        ball.AddComponent<liziSystem>();
        ball.AddComponent<SpriteRenderer>();
        return ball;
    }

    private static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // x and y are an offset from the parent and z is 0.
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>A template kept out of the scene: among no roots, so it never runs; its copies do.</summary>
    private static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        // The template is taken off Loop.Roots at once, so Program.Find cannot reach it and show
        // or call cannot name it.
        Loop.Roots.Remove(go);
        return go;
    }

    private static AudioClip Clip(string name)
    {
        // Clips load from the same Resources/Sound folder that SoundManager.Init uses.
        return Resources.Load<AudioClip>("Sound/" + name);
    }
}
