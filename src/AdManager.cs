using System;
using UnityEngine.Advertisements;

/// <summary>
/// The game's one door to the ad service: a banner, an interstitial, and a rewarded video whose
/// reward runs only when the video finished.
/// </summary>
public class AdManager {

    private static AdManager instance;
    public string gameId = "";
    public string bannerId = "banner";
    public string interId = "video";
    public string rewardId = "rewardedVideo";
    /// <summary>
    /// The reward of a video shown with no handler of its own.
    /// </summary>
    public Action m_RewardVideoFinish;

    public static AdManager Instance {
        get {
            if (instance == null) {
                instance = new AdManager();
            }
            return instance;
        }
    }

    public void Init() {
        Advertisement.Initialize(gameId);
    }

    public void ShowBannerMed() {
        Advertisement.Banner.Show(bannerId);
    }

    public void ShowInter() {
        Advertisement.Show(interId);
    }

    public void ShowRewardAd(Action onFinish) {
        ShowOptions options = new ShowOptions();
        options.resultCallback = result => {
            // A skipped or failed video gives nothing.
            if (result != ShowResult.Finished) {
                return;
            }
            Action jiangli = onFinish != null ? onFinish : m_RewardVideoFinish;
            if (jiangli != null) {
                jiangli();
            }
        };
        Advertisement.Show(rewardId, options);
    }
}
