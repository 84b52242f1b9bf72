/*
 * Plain data holders with defaults from field initialisers and no behaviour. AnimationList groups
 * areas, keyed by int, with a separate background AnimationInfo in AnimationMain. ClassFullColor
 * stores one single-colour frame, LedLineInfo describes a controller with lamp chains per port,
 * and ReturnImgHandler is a callback type that receives an image together with a tip string.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Common
{
    /// <summary>
    /// 一个节目：背景动画和各分区
    /// </summary>
    public class AnimationList
    {
        /// <summary>
        /// Areas keyed by an int id; the background is not in this dictionary but in AnimationMain.
        /// </summary>
        public Dictionary<int, AnimationInfo> DicAniList = new Dictionary<int, AnimationInfo>();
        public AnimationInfo AnimationMain = new AnimationInfo();
        public int iZhenPin = 10;
        public int iPlaySet;
        public int iPlayODD = -1;
        public bool bExport = true;
    }

    /// <summary>
    /// 分区（或节目背景）
    /// </summary>
    public class AnimationInfo
    {
        public string strFileName = "";
        public string strBackFileName = "";
        public string strName = "";
        public RectangleF RectDisplay;
        public Point ptLocation;
        public Color clTxt = Color.Red;
        public Font TxtFont;
        public int iRet;
        public int iPro = 1;
        public int iMove;
        public bool bShu;
        public Color BackColor = Color.Empty;
        public int iStart = -1;
        public int iEnd = -1;
        public List<int> listPlay = new List<int>();
        public int iCount;
        public bool bOne;
        public int iRow, iCol;
        // 背景默认为动画：播放器选定背景文件时以新的 AnimationInfo 替换 AnimationMain，靠此默认值保持动画背景
        public bool bBackD = true;
        /// <summary>
        /// One entry per frame in single-colour mode.
        /// </summary>
        public List<ClassFullColor> listFullColor = new List<ClassFullColor>();
    }

    /// <summary>
    /// 统一色模式的一帧：帧间隔和各灯颜色（键为灯序号）
    /// </summary>
    public class ClassFullColor
    {
        public int JG;
        /// <summary>
        /// Colour per lamp index; a lamp without an entry simply has no key here.
        /// </summary>
        public Dictionary<int, Color> dircr = new Dictionary<int, Color>();
    }

    /// <summary>
    /// 一个控制器及其各端口的灯链
    /// </summary>
    public class LedLineInfo
    {
        /// <summary>
        /// Lamp chains keyed by port number.
        /// </summary>
        public Dictionary<int, List<ClassLED>> dicPortLine = new Dictionary<int, List<ClassLED>>();
        public int iControlID;
        public string iControlname = "";
        public int iPortNum;
        public int iPortLedNum;
        public int iConten;
        public string strValue = "";
        public int iConnectType;
        public int iBus;
        public int iColor;
        public string FileName = "";
    }

    public class ClassAniLed
    {
    }

    /// <summary>
    /// Callback receiving a produced image plus a text tip to show with it.
    /// </summary>
    public delegate void ReturnImgHandler(Image e, string strTip);
}
