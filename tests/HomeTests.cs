using Xunit;

public class HomeTests
{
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
        Assert.DoesNotContain("Exception", printed);
    }
}
