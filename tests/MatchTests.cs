/*
 * Drives the match mode end to end through Host. Each test builds a fresh scene, enters a match
 * with GameMain commands, advances simulated time with waits, and checks scene objects,
 * shooterSystem fields, UI texts, the last sound and save files. Tests share the static scene
 * through Host and run one at a time because the assembly disables test parallelization. An entry
 * either goes straight to the "jiazai" loading root or, once curCZsize has used up the free
 * entries, shows a price prompt whose amount follows chaoCZsize.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
    /// <summary>
    /// Reads only activeSelf, so an object whose own flag is on still counts as active when a
    /// parent is off.
    /// </summary>
    static bool Active(string path) { return Host.Find(path).activeSelf; }

    /// <summary>
    /// The loading screen is a scene root named "jiazai". This returns null once it is gone, so
    /// Assert.Null means no load is running or the load has finished.
    /// </summary>
    static GameObject Loading { get { return Loop.Roots.FirstOrDefault(r => r.name == "jiazai"); } }

    static void Enter()
    {
        // Five seconds covers the whole load that the first test times: the match shows between
        // 3.7 s and 4.1 s, and the loading root is gone by 4.7 s.
        Host.Do("call Main Camera/Main_t/bg_map GameMain qingzishangchang", "wait 5");
    }

    /// <summary>Two balls of one type placed on top of each other at (x, y), far from the others.</summary>
    static void Pair(float x, float y)
    {
        // The second ball sits 0.1 higher, so the two touch. After one 0.02 s step the test
        // expects them merged into one isHebing ball worth +20.
        for (int i = 0; i < 2; i++)
        {
            // Both balls come from the obj[1] prefab, and the next lines give them type 1, so they
            // match.
            GameObject ball = UnityEngine.Object.Instantiate(Host.Shooter.obj[1], new Vector3(x, y + i * 0.1f), new Quaternion());
            ball.transform.SetParent(Host.Find("Tanqiu/qiu").transform);
            ball.GetComponent<liziSystem>().type = 1;
        }
    }

    /// <summary>
    /// Rebuilt from the children of Tanqiu/qiu on every read, so counts taken before and after a
    /// step can be compared.
    /// </summary>
    static GameObject[] Hebing { get { return Enumerable.Range(0, Host.Find("Tanqiu/qiu").transform.childCount).Select(i => Host.Find("Tanqiu/qiu").transform.GetChild(i).gameObject).Where(b => b.GetComponent<liziSystem>().isHebing).ToArray(); } }

    [Fact]
    public void AFreeEntryLoadsTheDayOneMatchThroughTheLoadingScreen()
    {
        // The save folder is kept so the MaoXinxi file can be checked once loading ends.
        string save = Host.NewSave();
        Host.Start(save);
        Host.Do("call Main Camera/Main_t/bg_map GameMain qingzishangchang", "wait 0.2");
        Assert.False(Active("Main Camera/Main_t/Main"));
        // Alpha 1 at 0.2 s means the loading screen is already fully shown.
        Assert.Equal(1f, Loading.transform.Find("Canvas").GetComponent<CanvasGroup>().alpha, 3);
        Assert.Equal(1f, Loading.GetComponent<SpriteRenderer>().color.a, 3);
        Assert.Equal("jiazai", SoundManager.Instance.m_ASBGM.clip.name);
        Host.Do("wait 3.5");
        // At 3.7 s the bar is between 0.9 and 0.99 and the match is still hidden. By 4.1 s the
        // match is shown and the screen has begun to fade.
        Assert.InRange(Loading.transform.Find("Canvas").Find("jiazaitiao").GetComponent<Slider>().value, 0.9f, 0.99f);
        Assert.False(Active("Main Camera/Tanqiu_t/Tanqiu"));
        Host.Do("wait 0.4");
        Assert.True(Active("Main Camera/Tanqiu_t/Tanqiu"));
        Assert.True(Loading.transform.Find("Canvas").GetComponent<CanvasGroup>().alpha < 1);
        shooterSystem ss = Host.Shooter;
        Assert.Equal(1, ss.gameType);
        Assert.Equal(180, ss.gameTime);
        Assert.Equal("100", Host.Text("Tanqiu/Canvas/mubiao"));
        Assert.Equal("tanqiubeijing", SoundManager.Instance.m_ASBGM.clip.name);
        // Deleting the file first shows that MaoXinxi is written again during the last 0.6 s of
        // loading.
        File.Delete(Path.Combine(save, "MaoXinxi"));
        Host.Do("wait 0.6");
        Assert.Null(Loading);
        Assert.True(File.Exists(Path.Combine(save, "MaoXinxi")));
    }

    [Fact]
    public void WithoutFreeEntriesAPaidEntryCostsMoreEachTimeAndNeedsTheFood()
    {
        Host.Start();
        // curCZsize 3 uses up the free entries. chaoCZsize 0, 1 and 2 then give prices 50, 75 and
        // 100, one step of 25 each.
        Host.GM.curCZsize = 3;
        int[] price = { 50, 75, 100 };
        for (int i = 0; i < 3; i++)
        {
            Host.GM.chaoCZsize = i;
            Host.Call("bg_map GameMain qingzishangchang");
            Assert.Null(Loading);
            Assert.Equal("今日免费次数已用完\n消耗" + price[i] + "可再次进入", Host.Text("Main/Canvas/tishichuangkou/Text"));
        }
        // At chaoCZsize 3, confirming the prompt shows the "资源不足" message and starts no load.
        Host.GM.chaoCZsize = 3;
        Host.Call("Main/jumao Main_Jumao tishichuangkoudianji");
        Assert.Equal("资源不足", Host.Text("Main/Canvas/tishixinxi"));
        Assert.Null(Loading);
        // Back at price 50, confirming takes it from the 100 food a new save starts with, leaving
        // 50, and loading starts.
        Host.GM.chaoCZsize = 0;
        Host.Call("bg_map GameMain qingzishangchang");
        Host.Call("Main/jumao Main_Jumao tishichuangkoudianji");
        Assert.Equal(50, Host.Food);
        Assert.NotNull(Loading);
    }

    [Fact]
    public void FreeEntriesComeBackOnTheNextDay()
    {
        Host.Start();
        Host.GM.curCZsize = 3;
        Host.GM.chaoCZsize = 2;
        // Moving gameTime back by one makes the next 0.2 s reset both entry counters to 0. The
        // following entry is free again and leaves food at 100.
        Host.GM.gameTime -= 1;
        Host.Do("wait 0.2");
        Assert.Equal(0, Host.GM.curCZsize);
        Assert.Equal(0, Host.GM.chaoCZsize);
        Host.Call("bg_map GameMain qingzishangchang");
        Assert.NotNull(Loading);
        Assert.Equal(100, Host.Food);
    }

    [Fact]
    public void OutdoorPlayIsLockedUntilTheCatWeighsOverFive()
    {
        Host.Start();
        // With win_size at 1000, gamePlay is refused with the "feifacaozuo" sound and no load.
        // Once growUp is 361, the otherGame cover in settings is hidden and gamePlay opens type 2:
        // target 100, 60 seconds.
        Host.GM.jsonConfig.boll_award["1"]["win_size"] = 1000;
        Host.Call("bg_map GameMain gamePlay");
        Assert.Equal("feifacaozuo", Host.Shot);
        Assert.Null(Loading);
        Host.Jumao.growUp = 361;
        Host.Do("call Main Camera/Main_t/Main/Canvas/shezhi mUIScript openShezhi", "wait 1");
        Assert.False(Active("Main/Canvas/shezhi/Content/otherGame/background"));
        Host.Do("call Main Camera/Main_t/bg_map GameMain gamePlay", "wait 5");
        shooterSystem ss = Host.Shooter;
        Assert.Equal(2, ss.gameType);
        Assert.Equal(100, ss.mbfenshu);
        Assert.Equal(60, ss.gameTime);
        Assert.Equal("tanqiubeijing2", SoundManager.Instance.m_ASBGM.clip.name);
    }

    [Fact]
    public void ShotsCostPointsAndAmmoThatRefillsAndMergesAndBurstsScore()
    {
        Host.Start();
        Enter();
        shooterSystem ss = Host.Shooter;
        // The aim marker mubiao starts at the same x as the shooter mao. Holding LeftArrow moves
        // it left, and a slider value of 0.9 moves it right.
        Transform mubiao = Host.Find("Tanqiu/mao/xian/mubiao").transform;
        float ahead = mubiao.position.x;
        Assert.Equal(Host.Find("Tanqiu/mao").transform.position.x, ahead, 3);
        Host.Do("hold LeftArrow", "wait 0.2", "release LeftArrow");
        Assert.True(mubiao.position.x < ahead - 0.1f);
        Host.Do("call Main Camera/Tanqiu_t/Tanqiu/Canvas/zhizhen Slider set_value 0.9", "wait 0.02");
        Assert.True(mubiao.position.x > ahead + 0.1f);
        Transform qiu = Host.Find("Tanqiu/qiu").transform;
        // Removing every ball means the child count afterwards holds only the shots.
        for (int i = 0; i < qiu.childCount; i++) UnityEngine.Object.Destroy(qiu.GetChild(i).gameObject);
        Program.Wait(0.02f);
        int score = ss.fenshu;
        // Each shot costs 5 points and adds one ball, so three shots cost 15. A fourth is refused
        // at no cost, with paodan3 nearly empty. After 1.5 s the ammo has refilled enough for key
        // Z to fire again for 5 with the "fashe" sound.
        for (int i = 0; i < 3; i++) Host.Call("Tanqiu/mao shooterSystem shoot");
        Assert.Equal(score - 15, ss.fenshu);
        Assert.Equal(3, qiu.childCount);
        Host.Call("Tanqiu/mao shooterSystem shoot");
        Assert.Equal("feifacaozuo", Host.Shot);
        Assert.Equal(score - 15, ss.fenshu);
        Program.Wait(0.02f);
        Assert.True(Host.Get<Image>("Tanqiu/Canvas/fenshu/paodan3").fillAmount < 0.1f);
        Host.Do("wait 1.5");
        score = ss.fenshu;
        Host.Do("key Z");
        Assert.Equal(score - 5, ss.fenshu);
        Assert.Equal("fashe", Host.Shot);

        int hebing = Hebing.Length;
        Pair(50, 50);
        score = ss.fenshu;
        Program.Wait(0.02f);
        Assert.Equal(score + 20, ss.fenshu);
        Assert.Equal(hebing + 1, Hebing.Length);
        // The second pair merges at (60, 60). Both far merged balls have x over 40. Moving one
        // onto the other scores +50 and removes both, so the merged count returns to where it
        // began. It adds at least 9 balls and spawns a "kuosan" root.
        Pair(60, 60);
        Program.Wait(0.02f);
        int balls = qiu.childCount;
        score = ss.fenshu;
        GameObject[] far = Hebing.Where(h => h.transform.position.x > 40).ToArray();
        far[0].transform.position = far[1].transform.position;
        Program.Wait(0.02f);
        Assert.Equal(score + 50, ss.fenshu);
        Assert.Equal(hebing, Hebing.Length);
        Assert.True(qiu.childCount >= balls - 2 + 9);
        Assert.Contains(Loop.Roots, r => r.name == "kuosan");
    }

    [Fact]
    public void ASuccessfulMatchPaysTargetPlusExcessAndBackHomeCountsTheDay()
    {
        string save = Host.NewSave();
        Host.Start(save);
        // The tutorial test leaves tishi[1] unset and gets the tutorial pages. win_size 1 makes
        // the 15.5 s run end in success.
        Host.GM.tishi[1] = 1;
        Host.GM.jsonConfig.boll_award["1"]["win_size"] = 1;
        Enter();
        Host.Do("wait 15.5");
        shooterSystem ss = Host.Shooter;
        Assert.True(ss.isJiesuan);
        Assert.True(Active("Tanqiu/Canvas/jiesuan/mianban/chenggong"));
        Assert.False(Active("Tanqiu/Canvas/jiesuan/mianban/shibai"));
        string s = "Tanqiu/Canvas/jiesuan/mianban/jiesuanshuliang/";
        Assert.Equal("150", Host.Text(s + "baifenbi"));
        Assert.Equal("1", Host.Text(s + "shuliang"));
        // Example: zongfen 10 gives 1 + 10 × 1.5 = 16, truncated by the int cast.
        int award = (int)(1 + int.Parse(Host.Text(s + "zongfen")) * 1.5f);
        Assert.Equal(award.ToString(), Host.Text(s + "jiesuanfenshu"));
        Host.Do("call Main Camera/Tanqiu_t/Tanqiu/mao shooterSystem backMain", "wait 5");
        Assert.True(Active("Main Camera/Main_t/Main") && !Active("Main Camera/Tanqiu_t/Tanqiu"));
        // Going home pays the award into food, moves chuzheng and gameSize to 2, and a restart on
        // the same save keeps the food and shows "第2天".
        Assert.Equal(100 + award, Host.Food);
        Assert.Equal("cirmusic", SoundManager.Instance.m_ASBGM.clip.name);
        Assert.Equal("2", Host.Text("Main/Canvas/store/chuzheng/Text"));
        Assert.Equal(2, Host.GM.gameSize);
        Host.Start(save);
        Assert.Equal(100 + award, Host.Food);
        Assert.Equal("第2天", Host.Text("Main/Canvas/biaoti/xianshi"));
    }

    [Fact]
    public void AFailedMatchPaysSixtyPercentAndRefusesShotsInTheLastTwoSeconds()
    {
        Host.Start();
        Host.GM.tishi[1] = 1;
        // win_size 100000 cannot be reached. After 178.5 s the match is in its last two seconds:
        // isFashe is false, the clock shows, and a shot changes nothing. The payout of 60000 is 60
        // % of 100000.
        Host.GM.jsonConfig.boll_award["1"]["win_size"] = 100000;
        Enter();
        shooterSystem ss = Host.Shooter;
        Host.Do("wait 178.5");
        Assert.False(ss.isFashe());
        Assert.True(Active("Tanqiu/Canvas/shoot/clock"));
        int score = ss.fenshu;
        Host.Call("Tanqiu/mao shooterSystem shoot");
        Assert.Equal(score, ss.fenshu);
        Assert.False(ss.isJiesuan);
        Host.Do("wait 2");
        Assert.True(ss.isJiesuan);
        Assert.True(Active("Tanqiu/Canvas/jiesuan/mianban/shibai"));
        Assert.False(Active("Tanqiu/Canvas/jiesuan/mianban/chenggong"));
        Assert.Equal("60000", Host.Text("Tanqiu/Canvas/jiesuan/mianban/jiesuanshuliang/jiesuanfenshu"));
        Assert.Equal("0", Host.Text("Tanqiu/Canvas/time"));
        Assert.Equal(0, ss.overTimePlay);
    }

    [Fact]
    public void TheFirstMatchTutorialRunsNineteenPagesThenRestartsTheClockAndNeverReturns()
    {
        string save = Host.NewSave();
        Host.Start(save);
        Enter();
        // On a new save, tutorial page 1 and Image show while the clock keeps running. openTishi2
        // n hides page n and shows n + 1. Pages 10 and 12 play the settings animations. After page
        // 19, Image hides, the time resets to 180, and the same save never shows the pages again.
        Assert.True(Active("Tanqiu/tishi/1") && Active("Tanqiu/tishi/Image"));
        Host.Do("wait 10");
        Assert.True(int.Parse(Host.Text("Tanqiu/Canvas/time")) <= 171);
        for (int n = 1; n <= 19; n++)
        {
            Host.Call("Tanqiu/mao shooterSystem openTishi2 " + n);
            Assert.False(Active("Tanqiu/tishi/" + n));
            if (n < 19) Assert.True(Active("Tanqiu/tishi/" + (n + 1)));
            if (n == 10) Assert.Equal("shezhimianbanAnima", Host.Get<Animator>("Tanqiu/Canvas/shezhi").state);
            if (n == 12) Assert.Equal("shezhimianbandaobo", Host.Get<Animator>("Tanqiu/Canvas/shezhi").state);
        }
        Host.Do("wait 0.1");
        Assert.False(Active("Tanqiu/tishi/Image"));
        Assert.Equal("180", Host.Text("Tanqiu/Canvas/time"));
        Host.Start(save);
        Enter();
        Assert.False(Active("Tanqiu/tishi/1") || Active("Tanqiu/tishi/Image"));
    }

    [Fact]
    public void MatchSettingsOpenCloseSetVolumeAndTurnTheScreen()
    {
        Host.Start();
        Enter();
        Host.Call("Tanqiu/mao shooterSystem openShezhi");
        Assert.Equal("shezhimianbanAnima", Host.Get<Animator>("Tanqiu/Canvas/shezhi").state);
        Assert.True(Active("Tanqiu/Canvas/shezhiback"));
        Host.Call("Tanqiu/mao shooterSystem closeShezhi");
        Assert.Equal("shezhimianbandaobo", Host.Get<Animator>("Tanqiu/Canvas/shezhi").state);
        Assert.False(Active("Tanqiu/Canvas/shezhiback"));
        // yinlianggaibian copies the slider value of 0.4 into both the music and effect volumes.
        Host.Get<Slider>("Tanqiu/Canvas/yinyue").value = 0.4f;
        Host.Call("Tanqiu/mao shooterSystem yinlianggaibian");
        Assert.Equal(0.4f, SoundManager.Instance.m_ASBGM.volume);
        Assert.Equal(0.4f, SoundManager.Instance.m_ASEffect.volume);
        Transform mao = Host.Find("Tanqiu/mao").transform;
        Vector3 aim = mao.Find("xian").Find("mubiao").position;
        // Calling hengping twice still leaves mao at (-2, 1.4), with the aim marker 1 unit to its
        // right in x. shuping returns mao to (0, -1.6) and the aim marker to its first position.
        for (int i = 0; i < 2; i++) Host.Call("Tanqiu/mao shooterSystem hengping");
        Assert.Equal(new Vector3(-2, 1.4f), mao.localPosition);
        Assert.Equal("genghuan2", Host.Get<Animator>("Tanqiu/Canvas").state);
        Assert.Equal(1, (mao.Find("xian").Find("mubiao").position - mao.position).x, 3);
        Host.Call("Tanqiu/mao shooterSystem shuping");
        Assert.Equal(new Vector3(0, -1.6f), mao.localPosition);
        Assert.Equal("genghuan1", Host.Get<Animator>("Tanqiu/Canvas").state);
        Assert.Equal(aim, mao.Find("xian").Find("mubiao").position);
    }
}
