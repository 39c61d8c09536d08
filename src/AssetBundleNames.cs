/// <summary>
/// Names five asset bundle kinds with fixed values 0 through 4.
/// </summary>
public enum AssetBundleNames
{
    gamedatas = 0,
    textures = 1,
    prefabs = 2,
    sounds = 3,
    others = 4,
}
