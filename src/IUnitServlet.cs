/*
 * Contract for a unit's visual and audio component. It holds the model, fire points, effects,
 * sounds, HP bar and shadow layout, scale and color. It also keeps a pose list with the current
 * index and next pose time. Its methods play attack, die, idle and run animations, change colors,
 * materials and layers, run build animations, and return screen positions on the UI.
 */
using UnityEngine;

public interface IUnitServlet {
    GameObject m_model { get; set; }
    string m_configDataLabel { get; set; }
    float audioVolumn { get; set; }

    #region 战斗中使用到的变量(有新的请放到这里，复根般的不要用)
    //开火点
    Transform m_firePoint { get; set; }
    //备用开火点
    Transform[] m_firePointList { get; set; }
    //开火特效
    GameObject m_fireEffect { get; set; }
    //炮塔
    Transform m_turretTransform { get; set; }
    //子弹
    GameObject m_bullet { get; set; }
    //击中效果 
    GameObject m_hitEffect { get; set; }
    //死亡特效
    GameObject m_deadEffect { get; set; }
    //攻击声音
    AudioClip m_attackAudioClip { get; set; }
    //死亡声音
    AudioClip m_deadAudioClip { get; set; }
    //选中声音
    AudioClip m_selectAudio { get; set; }
    //连接的战斗模块的label
    string battleServlet { get; set; }
    int countPerAttack { get; set; }    //每次攻击射击子弹数量
    //血条长度
    float HPBarLength { get; set; }

    Vector3 HPBarPosition { get; set; }

    //影子半径
    float shadowRadius { get; set; }
    //附件挂点
    Transform[] accessoryPoints { get; set; }
    //Mecanim动画
    Animation m_animation { get; set; }
    //最小角度
    float turnMinAngle { get; set; }
    //护盾高度    
    float shieldY { get; set; }
    //高度
    float height { get; set; }
    //半径
    float radius { get; set; }
    //镜头距离
    float cameraDistance { get; set; }
    //原始比例
    Vector3 orgScale { get; set; }
    //颜色
    Color color { get; set; }
    #endregion

    #region //动作组
    string[] poseList { get; set; }
    //当前动作序号
    int currentPose { get; set; }
    //下一动作时间
    float nextPoseTime { get; set; }
    int buildingAnimationStep { get; set; }
    bool playingPose { get; set; }
    #endregion

    #region 函数

    /// <summary>
    /// These use Unity's message names; a MonoBehaviour implementor must make them public to
    /// satisfy this interface.
    /// </summary>
    void Awake();
    void Start();
    void Update();

    //显示脚印（双足型）
    void showFootstep(Component self, bool show);
    //缩放
    void changeScale(float scale);
    //播放动作
    void playPose();		//动作
    void stopPose();		//停止动作
    void nextPose();		//下一个动作
    //攻击
    void unitActionAttack();
    //死亡
    void unitActionDie();
    //休息
    void unitActionIdle();
    //运动
    void unitActionRun(bool forward = true);
    //停止
    void stopAnimation();
    //改颜色
    void changeColor(Color newColor);        //改颜色
    /// <summary>
    /// changeColor has both a Color overload and an int overload, and setUnitColor also takes an
    /// int.
    /// </summary>
    void changeColor(int intColor);        //改颜色
    void setUnitColor(int newColor);       //改颜色
    //添加红颜色材质
    void addRedMaterial(bool has);
    //添加橙颜色材质
    void addOrangeMaterial(bool has);
    //添加材质
    void addMaterial(Material mat);    //增加材质

    /// <summary>
    /// startBuildingAnimation's bTime parameter defaults to 3.
    /// </summary>
    void completeBuildAnimation();

    //给建造中的改颜色
    void startBuildingAnimation(int bColor, float bTime = 3);    
    //给建造中的改成材质
    void changeBuildingMaterial(bool change);
    //改材质颜色
    void changeMaterial(Material mat);
    //获取UI坐标
    Vector2 getPositionOnUI(Transform selfTrans);
    /// <summary>
    /// This overload adds a Vector3 offset to the position taken from selfTrans.
    /// </summary>
    Vector2 getPositionOnUI(Transform selfTrans, Vector3 offset);
    //获取血条UI坐标
    Vector2 getHPBarPositionOnUI(Transform selfTrans);
    //改颜色
    void changeColorAndLayer(Component self, Color newColor, string layer = null);
    //改变层级
    void changeLayer(Component self, string layer);
    //本servlet包含了哪些sub servlets，比如TurretMechServlet包含了一个主servlet和4个从servlet
    void setSubUnitServlets(UnitServlet[] servlets);
    //获取所有的sub unit servlets
    UnitServlet[] getSubServlets();

    #endregion
}
