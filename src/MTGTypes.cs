/*
 * Plain data describing ads: enums for ad category, source and template type, and one struct per
 * ad format that carries an ad unit id plus settings for that format.
 */
using System;

[Serializable]
public enum MTGAdCategory
{
    MTGAD_CATEGORY_ALL = 0,
    MTGAD_CATEGORY_GAME = 1,
    MTGAD_CATEGORY_APP = 2,
}

/// <summary>
/// Numbering starts at 1, so this enum's default value 0 matches no member; the same holds for
/// MTGAdTemplateType, which starts at 2.
/// </summary>
public enum MTGAdSourceType
{
    MTGAD_SOURCE_API_OFFER = 1,
    MTGAD_SOURCE_MY_OFFER = 2,
    MTGAD_SOURCE_FACEBOOK = 3,
    MTGAD_SOURCE_MINTEGRAL = 4,
    MTGAD_SOURCE_PUBNATIVE = 5,
    MTGAD_SOURCE_ADMOB = 6,
    MTGAD_SOURCE_MYTARGET = 7,
    MTGAD_SOURCE_NATIVEX = 8,
    MTGAD_SOURCE_APPLOVIN = 9,
}

public enum MTGAdTemplateType
{
    MTGAD_TEMPLATE_BIG_IMAGE = 2,
    MTGAD_TEMPLATE_ONLY_ICON = 3,
}

public struct MTGInterActiveInfo
{
    public string adUnitId;
}

public struct MTGInterstitialInfo
{
    public string adUnitId;
    public MTGAdCategory adCategory;
}

public struct MTGInterstitialVideoInfo
{
    public string adUnitId;
}

public struct MTGNativeInfo
{
    public string adUnitId;
    public string fb_placement_id;
    public bool autoCacheImage;
    public MTGAdCategory adCategory;
    /// <summary>
    /// Each MTGTemplate pairs a template type with an ad count.
    /// </summary>
    public MTGTemplate[] supportedTemplate;
}

public struct MTGOfferWallAlertTips
{
    public string leftButtonTitle;
    public string rightButtonTitle;
    public string alertContent;
}

public struct MTGOfferWallInfo
{
    public string adUnitId;
    public string userId;
    public MTGOfferWallAlertTips alertTips;
    public MTGAdCategory adCategory;
}

/// <summary>
/// [Serializable] lets Unity serialize this struct, for example when it is used in inspector
/// fields.
/// </summary>
[Serializable]
public struct MTGTemplate
{
    public MTGAdTemplateType templateType;
    public int adsNum;
}
