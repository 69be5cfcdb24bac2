using UnityEngine;

//这是一个工具类
public static class MyDefine
{
    /// <summary>
    /// Pc选项，这个选项控制输入条件。在PC上使用鼠标控制，在Android上使用加速器和方向盘
    /// </summary>
    public static bool PC = true;
    /// <summary>
    /// 是否显示广告
    /// </summary>
    public static bool showAdd=true;
    public static bool Andrio=false;
    /// <summary>
    /// 是否暂停游戏
    /// </summary>
    public static bool stoped=false;
    /// <summary>
    /// 声音选项：默认是1f
    /// </summary>    
    public static float volumn=1f;
    /// <summary>
    /// 是否显示想玩的游戏
    /// </summary>
    public static bool showMoreApp;
    /// <summary>
    /// When true, Tank.Start reads life from "life1", "life2" or "life3" as chosen by loadGameID.
    /// </summary>
    public static bool isLoadSavedGame;
    public static int loadGameID;
    /// <summary>
    /// 是不是处于静音状态
    /// </summary>
    public static bool isMut;

    /// <summary>
    /// 需要跳转到的界面的id
    /// </summary>
    public static int panelID;
    public static int levelID;
    /// <summary>
    /// Statics keep their values across scene loads, so the buttons reset stoped themselves.
    /// </summary>
    public static bool isFirstMusicOn;
    /// <summary>
    /// 是否退回到刚启动游戏时的画面
    /// </summary>
    public static bool isBackToWelcomScene;
}
