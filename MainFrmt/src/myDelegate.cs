/*
 * Declares callback signatures for frame-step updates, bitmap refreshes taking an integer list, an
 * iFX value and two flags, parameterless notifications, and AVI export progress reports.
 */
using System.Collections.Generic;
using Common;
using System.Windows.Forms;
using System.Drawing;
using MainFrmt.Mokuai;


namespace MainFrmt
{
    public delegate void UpdateFrame(int iStep,int iStep2,int iIndex);
    public delegate void UpdateFrame1(int iStep);
    public delegate void UpdateBitMap(List<int> Tmp,int iFX,bool bnew, bool bZ);
    public delegate void UpdateBitMapPen();
    public delegate void CustomHandler();
    /// <summary>
    /// 导出AVI时当前节目的帧进度：当前帧、总帧数
    /// </summary>
    public delegate void AVIStepSubHandler(int current, int total);
    /// <summary>
    /// 导出时的节目进度（节目序号或帧数）
    /// </summary>
    public delegate void AVIStepMainHandler(int value);
    
}
