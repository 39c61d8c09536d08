using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
    const string Start = "Main Camera/start/";

    static float ContentY { get { return Host.Find("Main/Canvas/shezhi/Content").transform.localPosition.y; } }

    static bool Active(string path) { return Host.Find(path).activeSelf; }

    static Main_Jumao.MaoXinXi Cat(System.Collections.ArrayList list, int i) { return (Main_Jumao.MaoXinXi)list[i]; }

    [Fact]
    public void FirstLaunchShowsDayOneBonusFoodPricesEntriesAndTutorial()
    {
        string printed = Host.Printed(() => Host.Start());
        Assert.Equal("第1天", Host.Text("Main/Canvas/biaoti/xianshi"));
        Assert.Equal("100", Host.Text("Main/Canvas/ziyuan"));
        Assert.Equal("6", Host.Text("Main/Canvas/store/baimao/Text"));
        Assert.Equal("12", Host.Text("Main/Canvas/store/heimao/Text"));
        Assert.Equal("11", Host.Text("Main/Canvas/store/jumaoshiyong/Text"));
        Assert.Equal("3", Host.Text("Main/Canvas/store/chuzheng/Text"));
        Assert.Equal("cirmusic", SoundManager.Instance.m_ASBGM.clip.name);
        Assert.Contains("[ads] banner", printed);
        Assert.True(Host.Find("Main/tishi/1").activeSelf);
        foreach (string gone in new[] { "startButtons", "start_image" }) Assert.False(Active(Start + gone));
        Assert.Equal(0, Host.Get<AudioSource>("Main Camera/start").volume);
        Assert.DoesNotContain("Exception", printed);
    }

    [Fact]
    public void StartScreenSpawnsParticlesThenOpensHomeAndClearsItself()
    {
        Application.persistentDataPath = Host.NewSave();
        Scene.Build();
        Program.Wait(1);
        Assert.Contains(Loop.Roots, r => r.name == "lizi" && r.GetComponent<downXiaoshi>() != null);
        Host.Do("call Main Camera/start startGame startGames");
        Assert.True(Host.Get<AudioSource>(Start + "startButtons").isPlaying);
        Assert.True(Active("Main Camera/Main_t") && Active("Main Camera/Tanqiu_t"));
        Assert.Equal("biaotichuxian1", Host.Get<Animator>(Start + "Canvass/biaoti").state);
        Assert.Equal("guangzhaozhuan2", Host.Get<Animator>(Start + "Canvass/GameObject").state);
        Assert.Equal("guangzhaozhuan1", Host.Get<Animator>(Start + "Canvass/GameObject/Image (1)").state);
        Program.Wait(1);
        Assert.True(Host.Get<Image>(Start + "startButtons/beijing").color.a < 0.5f);
        Assert.True(Host.Get<AudioSource>("Main Camera/start").volume < 0.5f);
        Assert.True(Active(Start + "startButtons"));
        Assert.DoesNotContain("Exception", Host.Printed(() => Host.Do("call Main Camera/start startGame startGames")));
        Program.Wait(2.1f);
        foreach (string gone in new[] { "startButtons", "Canvass/biaoti", "start_image", "Canvass/zhuyao" }) Assert.False(Active(Start + gone));
        Assert.Null(Host.Find(Start + "Canvass/newlizi"));
        Assert.Null(Host.Find(Start + "Canvass/newlizi2"));
        Program.Wait(1);
        Assert.DoesNotContain(Loop.Roots, r => r.name == "lizi");
    }

    [Fact]
    public void HomeTutorialWalksNinePagesOpeningStoreAndSettingsAndNeverReturns()
    {
        string save = Host.NewSave();
        Host.Start(save);
        for (int n = 2; n <= 9; n++)
        {
            Host.Do("call Main Camera/Main_t/bg_map GameMain opentishi" + n, "wait 0.5");
            Assert.False(Active("Main/tishi/" + (n - 1)));
            Assert.True(Active("Main/tishi/" + n));
            if (n == 2) Assert.True(Active("Main/Canvas/storeBack"));
            if (n == 5) Assert.False(Active("Main/Canvas/storeBack"));
            if (n == 7) Assert.Equal(1550f, ContentY, 0);
        }
        Host.Do("call Main Camera/Main_t/bg_map GameMain guanbitishi", "wait 1");
        Assert.False(Active("Main/tishi/9") || Active("Main/tishi/Image"));
        Assert.Equal(525.1f, ContentY, 1);
        Host.Start(save);
        Assert.False(Active("Main/tishi/1") || Active("Main/tishi/Image"));
    }

    [Fact]
    public void FeedingCostsFoodGrowsTheCatAndRefusesWhenPoorOrAtTopLevel()
    {
        Host.Start();
        Host.Call("Main/jumao Main_Jumao Big");
        Assert.Equal(89, Host.Food);
        Assert.Equal(1, Host.Jumao.growUp);
        Assert.True(Host.Jumao.transform.localScale.x > 1.004f);
        Assert.True(Host.Find("Main/item_caocong").transform.localScale.x > 0.1f);
        Assert.False(Active("Main/Canvas/LEVEL+1"));
        Host.Jumao.growUp = 4;
        Host.Call("Main/jumao Main_Jumao Big");
        Assert.Equal("Lv+1！", Host.Text("Main/Canvas/LEVEL+1"));
        Assert.True(Active("Main/Canvas/LEVEL+1"));
        string level = Host.Text("Main/Canvas/shezhi/Content/level");
        Host.SetFood(15);
        Host.Call("Main/jumao Main_Jumao Big");
        Assert.Equal("资源不足", Host.Text("Main/Canvas/tishixinxi"));
        Assert.Equal(5, Host.Jumao.growUp);
        Host.Jumao.growUp = 1995;
        Host.SetFood(1000);
        Host.Call("Main/jumao Main_Jumao Big");
        Assert.Equal("已经满级了哟~", Host.Text("Main/Canvas/tishixinxi"));
        Assert.Equal(1000, Host.Food);
        Assert.Equal(1995, Host.Jumao.growUp);
        Assert.Equal("1级", level);
    }

    [Fact]
    public void BuyingAWhiteCatPaysItsPriceOrRollsAYellowOneForFreeOrIsRefused()
    {
        Host.Start();
        Host.Yellow(0);
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Assert.Equal(94, Host.Food);
        Assert.Single(Host.Jumao.baimaoList);
        Assert.Equal(1, Host.Find("Main/maoguanli").transform.childCount);
        Assert.Equal("1", Host.Text("Main/Canvas/maoshu"));
        Host.Yellow(100);
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Assert.Equal(94, Host.Food);
        Assert.Single(Host.Jumao.huangmaoList);
        Assert.Single(Host.Jumao.baimaoList);
        Host.SetFood(6);
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Assert.Equal("资源不足", Host.Text("Main/Canvas/tishixinxi"));
        Assert.Equal(2, Host.Find("Main/maoguanli").transform.childCount);
    }

    [Fact]
    public void TwoWhiteCatsMergeIntoAGreyOneWithParticles()
    {
        Host.Start();
        Host.Yellow(0);
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Host.Call("Main/Canvas/shezhi mUIScript getHeimao");
        Assert.Contains(Loop.Roots, r => r.GetComponent<shengjiMove>() != null);
        Host.Do("wait 0.02");
        Assert.Equal(100 - 6 - 6 - 12, Host.Food);
        Assert.Empty(Host.Jumao.baimaoList);
        Assert.Single(Host.Jumao.heimaoList);
        Assert.Equal(1, Host.Find("Main/maoguanli").transform.childCount);
        Assert.Equal("1", Host.Text("Main/Canvas/maoshu"));
    }

    [Fact]
    public void MergeRefusesWithTooFewCatsOrWithTheCatsOutOnTrips()
    {
        Host.Start();
        Host.Yellow(0);
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Host.Call("Main/Canvas/shezhi mUIScript getHeimao");
        Assert.Equal("没有可以升级的猫咪！\n需要2只小白猫哦~", Host.Text("Main/Canvas/tishixinxi"));
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Host.Press("zuoshang");
        int food = Host.Food;
        Host.Call("Main/Canvas/shezhi mUIScript getHeimao");
        Assert.Equal("猫咪出征中！", Host.Text("Main/Canvas/tishixinxi"));
        Assert.Equal(2, Host.Jumao.baimaoList.Count);
        Assert.Empty(Host.Jumao.heimaoList);
        Assert.Equal(food, Host.Food);
    }

    [Fact]
    public void StoreButtonsSlideOutAndBack()
    {
        Host.Start();
        Transform baimao = Host.Find("Main/Canvas/store/baimao").transform;
        Host.Do("call Main Camera/Main_t/Main/Canvas/shezhi mUIScript openStore", "wait 1");
        Assert.True(baimao.localPosition.x > 50 && baimao.localPosition.y < -50);
        Assert.True(Host.Get<Image>("Main/Canvas/store/baimao").color.a > 0.2f);
        Assert.True(Active("Main/Canvas/store/jumaoshiyong") && Active("Main/Canvas/storeBack"));
        Assert.False(Active("Main/Canvas/jumaoButton"));
        Host.Do("wait 4");
        Assert.Equal(new Vector3(240, -220), baimao.localPosition);
        Assert.Equal(new Vector3(0, 250), Host.Find("Main/Canvas/store/chuzheng").transform.localPosition);
        Host.Do("call Main Camera/Main_t/Main/Canvas/shezhi mUIScript cloceStore", "wait 5");
        Assert.Equal(new Vector3(0, 0), baimao.localPosition);
        Assert.Equal(0, Host.Get<Image>("Main/Canvas/store/baimao").color.a);
        Assert.False(Active("Main/Canvas/store/jumaoshiyong") || Active("Main/Canvas/storeBack"));
        Assert.True(Active("Main/Canvas/jumaoButton"));
        Assert.True(Host.Get<Button>("Main/Canvas/jumaoButton").interactable);
    }

    [Fact]
    public void NestsOpenAtTheFirstAndFifthCatAndHideDuringAMatch()
    {
        Host.Start();
        Host.Yellow(0);
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Assert.True(Active("Main Camera/Main_t/bg_map/maojiao1"));
        Assert.Equal("maojiao0", Host.Get<AudioSource>("Main Camera/Main_t/bg_map/maojiao1").clip.name);
        Assert.False(Active("Main Camera/Main_t/bg_map/maojiao2"));
        for (int i = 0; i < 4; i++) Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Assert.True(Active("Main Camera/Main_t/bg_map/maojiao2"));
        Assert.False(Active("Main Camera/Main_t/bg_map/maojiao3"));
        Host.Call("Main/Canvas/shezhi mUIScript getHeimao");
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Assert.Equal(2, Host.GM.maojiao);
        Host.Do("call Main Camera/Main_t/bg_map GameMain qingzishangchang", "wait 5");
        Assert.False(Active("Main Camera/Main_t/bg_map/maojiao1") || Active("Main Camera/Main_t/bg_map/maojiao2"));
        Host.Do("call Main Camera/Tanqiu_t/Tanqiu/mao shooterSystem backMain", "wait 5");
        Assert.True(Active("Main Camera/Main_t/bg_map/maojiao1") && Active("Main Camera/Main_t/bg_map/maojiao2"));
        Assert.False(Active("Main Camera/Main_t/bg_map/maojiao3"));
    }

    [Fact]
    public void ATripSendsOneFreeCatThatComesBackWithItsAwardOnce()
    {
        Host.Start();
        Host.Yellow(0);
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        int food = Host.Food;
        Host.Press("zuoshang");
        MaoMove cat = Cat(Host.Jumao.baimaoList, 0).obj.GetComponent<MaoMove>();
        Assert.Equal(1, cat.isExe);
        Assert.Equal("chuzheng", Host.Shot);
        Host.Do("wait 9");
        MaoAward award = cat.GetComponent<MaoAward>();
        Assert.True(award.isJIshi);
        Host.Press("zuoshang");
        Assert.Equal("feifacaozuo", Host.Shot);
        Program.Wait(award.jishiTime);
        Assert.Equal(food + award.award, Host.Food);
        Assert.Equal("huode", Host.Shot);
        Assert.Equal(0, cat.isExe);
        Assert.False(Cat(Host.Jumao.baimaoList, 0).isExe);
        Host.Do("wait 5");
        Assert.Equal(food + award.award, Host.Food);
        Host.Press("zuoshang");
        Assert.Equal(1, cat.isExe);
        Host.Press("youxia");
        Assert.Equal("feifacaozuo", Host.Shot);
    }

    [Fact]
    public void ARestartBringsBackFoodGrowthCatsTripsAndCounters()
    {
        string save = Host.NewSave();
        Host.Start(save);
        Host.Yellow(0);
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Host.Call("Main/Canvas/shezhi mUIScript getHeimao");
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Host.Call("Main/Canvas/shezhi mUIScript getBaimao");
        Host.Call("Main/jumao Main_Jumao Big");
        Host.Press("zuoshang");
        Host.Press("youxia");
        Host.GM.curCZsize = 2;
        Host.GM.gameSize = 4;
        Host.GM.saveData();
        Assert.Equal(100 - 6 * 4 - 12 - 11, Host.Food);
        Host.Start(save);
        Assert.Equal(100 - 6 * 4 - 12 - 11, Host.Food);
        Assert.Equal(1, Host.Jumao.growUp);
        Assert.True(Host.Jumao.transform.localScale.x > 1.004f);
        Assert.Equal("3", Host.Text("Main/Canvas/maoshu"));
        Assert.Equal(2, Host.Jumao.baimaoList.Count);
        Assert.Single(Host.Jumao.heimaoList);
        Assert.Equal(2, Host.GM.chuzhengdemao.Count);
        Main_Jumao.MaoXinXi white = Cat(Host.Jumao.baimaoList, 0), grey = Cat(Host.Jumao.heimaoList, 0);
        Assert.True(white.isExe && grey.isExe && !Cat(Host.Jumao.baimaoList, 1).isExe);
        Assert.Equal(Host.GM.zhipaiPoi[0], (Vector2)white.obj.transform.position);
        Assert.Equal(Host.GM.zhipaiPoi[1], (Vector2)grey.obj.transform.position);
        Assert.Equal("第4天", Host.Text("Main/Canvas/biaoti/xianshi"));
        Assert.Equal("1", Host.Text("Main/Canvas/store/chuzheng/Text"));
    }

    [Fact]
    public void HomeSettingsSlideOpenAndShutAndShowWeightLevelAndLock()
    {
        Host.Start();
        Host.Jumao.growUp = 122;
        Host.Do("call Main Camera/Main_t/Main/Canvas/shezhi mUIScript openShezhi", "wait 1");
        Assert.Equal(1550f, ContentY, 0);
        Assert.Equal((2 + 122 / 120f).ToString("0.000"), Host.Text("Main/Canvas/shezhi/Content/tizhong"));
        Assert.Equal("24级", Host.Text("Main/Canvas/shezhi/Content/level"));
        Assert.Equal(0.4f, Host.Get<Slider>("Main/Canvas/shezhi/Content/level/exp").value, 3);
        Assert.True(Active("Main/Canvas/shezhi/Content/otherGame/background"));
        Host.Do("call Main Camera/Main_t/Main/Canvas/shezhi mUIScript openShezhi", "wait 1");
        Assert.Equal(525.1f, ContentY, 1);
        Host.Do("call Main Camera/Main_t/Main/Canvas/shezhi mUIScript openShezhi", "wait 1");
        Host.Do("call Main Camera/Main_t/Main/Canvas/shezhi mUIScript closeShezhi", "wait 1");
        Assert.Equal(525.1f, ContentY, 1);
    }

    [Fact]
    public void VolumeSetsMusicAndEffectsAndSurvivesARestart()
    {
        string save = Host.NewSave();
        Host.Start(save);
        Host.Call("Main/Canvas/shezhi mUIScript musicValue 0.3");
        Assert.Equal(0.3f, SoundManager.Instance.m_ASBGM.volume);
        Assert.Equal(0.3f, SoundManager.Instance.m_ASEffect.volume);
        Host.Start(save);
        Assert.Equal(0.3f, SoundManager.Instance.m_ASBGM.volume, 3);
        Assert.Equal(0.3f, SoundManager.Instance.m_ASEffect.volume, 3);
        Assert.Equal(0.3f, Host.Get<Slider>("Main/Canvas/shezhi/Content/me/music").value, 3);
    }

    [Fact]
    public void HintBoardShowsTheChosenSpriteAndCloses()
    {
        Host.Start();
        Host.Call("Main/Canvas/shezhi mUIScript openTishiban 3");
        Assert.True(Active("Main/Canvas/tishiban_da") && Active("Main/Canvas/tishiban_back"));
        Assert.Equal("tishipai3", Host.Get<Image>("Main/Canvas/tishiban_da").sprite.name);
        Assert.Equal("tishiban_chuxian", Host.Get<Animator>("Main/Canvas/tishiban_da").state);
        Host.Call("Main/Canvas/shezhi mUIScript closeTishiban");
        Assert.Equal("tishiban_guanbi", Host.Get<Animator>("Main/Canvas/tishiban_da").state);
        Assert.False(Active("Main/Canvas/tishiban_back"));
    }

    [Fact]
    public void AboutUsOpensAndCloses()
    {
        Host.Start();
        Host.Call("Main/Canvas/shezhi mUIScript openGuanyuwomen");
        Assert.True(Active("Main/Canvas/guanyuwomen") && Active("Main/Canvas/guangyuwomenguanbi"));
        Assert.Equal("guanyuwomen", Host.Get<Animator>("Main/Canvas/guanyuwomen").state);
        Host.Call("Main/Canvas/shezhi mUIScript closeGuanyuwomen");
        Assert.Equal("guanyuwomen1", Host.Get<Animator>("Main/Canvas/guanyuwomen").state);
        Assert.False(Active("Main/Canvas/guangyuwomenguanbi"));
    }

    [Fact]
    public void AVideoWatchedToTheEndPaysItsReward()
    {
        Host.Start();
        Host.Call("Main/jumao Main_Jumao kanGuanggao");
        Assert.True(Active("Main/Canvas/jiangli") && Active("Main/Canvas/jangliguangbi"));
        Assert.Equal("1000", Host.Text("Main/Canvas/jiangli/Text"));
        Assert.Equal(1100, Host.Food);
        Host.Call("Main/jumao Main_Jumao closeJiangli");
        Assert.False(Active("Main/Canvas/jangliguangbi"));
        Assert.Equal("guanyuwomen1", Host.Get<Animator>("Main/Canvas/jiangli").state);
        Assert.Contains("[ads] interstitial", Host.Printed(() => Host.Call("Main/Canvas/shezhi mUIScript pinglun")));
    }

    [Fact]
    public void TheAdButtonPaysTheShownRewardOnlyForAFinishedVideo()
    {
        Host.Start();
        try
        {
            Advertisement.videoResult = ShowResult.Skipped;
            Host.Call("Main/Canvas/guanggao Guanggao_Click Click");
            Assert.Equal(100, Host.Food);
            Assert.False(Active("Main/Canvas/jiangli"));
        }
        finally { Advertisement.videoResult = ShowResult.Finished; }
        Host.Call("Main/Canvas/guanggao Guanggao_Click Click");
        int shown = int.Parse(Host.Text("Main/Canvas/jiangli/Text"));
        Assert.True(shown > 0);
        Assert.Equal(100 + shown, Host.Food);
    }

    [Fact]
    public void EverySoundHasItsClipOnTheRightSource()
    {
        Host.Start();
        SoundManager sm = SoundManager.Instance;
        foreach (SoundName n in Enum.GetValues(typeof(SoundName))) Assert.Equal(n.ToString(), sm.clips[(int)n].name);
        sm.PlayBGM(SoundName.tanqiubeijing);
        Assert.True(sm.m_ASBGM.loop && sm.m_ASBGM.isPlaying);
        Assert.Equal("tanqiubeijing", sm.m_ASBGM.clip.name);
        sm.PlayEffect(SoundName.hebing);
        Assert.Equal("hebing", Host.Shot);
        Assert.Equal("tanqiubeijing", sm.m_ASBGM.clip.name);
    }

    [Fact]
    public void BallButtonsPlayTheirAnimationAndTheClickSound()
    {
        Host.Start();
        for (int i = 1; i <= 7; i++)
        {
            Host.Do("call " + Start + "Canvass/maoxianqiu/" + i + " qiuButton OnPointerClick");
            Animator a = Host.Get<Animator>(Start + "Canvass/maoxianqiu/" + i);
            Assert.True(a.enabled);
            Assert.Equal(i == 1 ? "maoxianqiu" : "maoxianqiu " + (i - 1), a.state);
            Assert.Equal("click", Host.Shot);
        }
    }

    [Fact]
    public void TestButtonsAddGrowthAndFood()
    {
        Host.Start();
        Host.Call("Main/jumao Main_Jumao ceshiAddGrow");
        Host.Call("Main/jumao Main_Jumao ceshiAddFood");
        Assert.Equal(1, Host.Jumao.growUp);
        Assert.Equal(200, Host.Food);
    }
}
