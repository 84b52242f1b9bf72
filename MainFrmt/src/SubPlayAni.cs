using System.Collections.Generic;
using System.Drawing;
using AForge.Video.FFMPEG;
using MainFrmt.Animation;

namespace MainFrmt
{
    /// <summary>
    /// 节目播放时的一个图层：背景(subMain)或一个分区
    /// </summary>
    public class SubPlayAni
    {
        /// <summary>
        /// 图层位置和大小（已按显示比例缩放）
        /// </summary>
        public Rectangle rect;
        /// <summary>
        /// 是否有背景动画
        /// </summary>
        public bool bBackD;
        /// <summary>
        /// 背景视频文件路径
        /// </summary>
        public string strAviName = "";
        /// <summary>
        /// 静态背景、图片或文字图片
        /// </summary>
        public Bitmap bp;
        public Color BackColor;
        /// <summary>
        /// TOL动画
        /// </summary>
        public ClassTol CT = new ClassTol();
        /// <summary>
        /// JSD动画
        /// </summary>
        public JsdAnimation JA = new JsdAnimation();
        public Image gif;
        public VideoFileReader videoReader;
        /// <summary>
        /// 播放帧序列
        /// </summary>
        public List<int> listPlay = new List<int>();
        public int iStart;
        public int iEnd;
        /// <summary>
        /// 0:SWF动画 1:TOL动画 2:图片 3:文字
        /// </summary>
        public int iRet;
        /// <summary>
        /// 动画帧数
        /// </summary>
        public int AniCount;
        /// <summary>
        /// 文字移动步数
        /// </summary>
        public int textCount;
        public int iMove;
        public int iPro;
        /// <summary>
        /// 动画播放器的键
        /// </summary>
        public int ikey;
        /// <summary>
        /// 文字只播放一遍
        /// </summary>
        public bool bOne;
        /// <summary>
        /// 文字里填充动画
        /// </summary>
        public bool bTextAni;
    }
}
