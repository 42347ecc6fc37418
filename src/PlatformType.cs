/// <summary>
/// String tags for platforms. Elmetra equals the default PlatformManager.platType, so changing one
/// does not change the other.
/// </summary>
public class PlatformType
{
    public const string Elmetra = "79testinner";
    public const string Game79External = "79test";
    public const string Evaluating = "Evaluating";
    public const string Ferry = "FERRY";
    public const string FerryTest = "FERRYTest";
    public const string IOS = "IOS";
    public const string IOSTest = "IOSTest";
    public const string IOS_SG = "IOS_SG";
    public const string AnySDK1 = "ANYSDK1";
    public const string AnySDK1Test = "ANYSDK1Test";
    public const string AnySDK2 = "ANYSDK2";
    public const string AnySDK2Test = "ANYSDK2Test";
    public const string UC = "UC";
    public const string UCTest = "UCTest";
    public const string PPS = "PPS";
    /// <summary>
    /// Test tags are not built one way: PPS, QIHOO and XIAOMI add _TEST, while the rest append Test
    /// with no separator, so a test tag can't be derived from its release tag.
    /// </summary>
    public const string PPSTest = "PPS_TEST";
    public const string QIHOO = "QIHOO";
    public const string QIHOO_TEST = "QIHOO_TEST";
    public const string XIAOMI = "XIAOMI";
    public const string XIAOMI_TEST = "XIAOMI_TEST";

    /// <summary>
    /// Instances can be created, but they carry no state; every member is a constant read through
    /// the type.
    /// </summary>
    public PlatformType()
    {
    }
}
