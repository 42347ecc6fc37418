/// <summary>
/// 庄园配置信息 
/// </summary>
public class ManorConfig : DataObject {
    /// <summary>
    /// Holds only the scene name, on top of the base data object.
    /// </summary>
    public ManorConfig() : base() { }

    /// <summary>
    /// 所对应的美术场景资源文件，为StreamingAssets/AssetBundles/AlienCity/Scenes里的资源
    /// </summary>
    public string sceneName { get; set; }

    
}
