using System.Windows.Forms;
using System.Drawing.Imaging;

namespace AnimationSelf.AnimationStyle
{
    /// <summary>
    /// 用户自定义事例,参数由外面传入
    /// </summary>
    /// <param name="ichi">连续演示次数 -1为连续，</param>
    /// <param name="ispeed">动画速度 
    ///  1为匀速
    ///  2为慢快 
    ///  3为快慢 
    ///  4为慢快慢 
    ///  5为急停
    /// </param>
    ///<param name="ieve">动画发生事件的定义
    ///1表示鼠标移动时发生
    ///2表示鼠标按下时发生
    ///3表示鼠标抬起时发生
    ///4表示鼠标单击时发生
    ///5表示鼠标双击时发生
    /// </param>
    ///<param name="iwid">输出库的宽度</param>
    /// <param name="ihei">输出库的高度</param>
    /// <param name="ifx">动画方向
    /// 1是 向 上方向的 相应动作
    /// 2是 向 下方向的 相应动作
    /// 3是 向 左方向的 相应动作
    /// 4是 向 右方向的 相应动作
    /// 5是 左右 对角方向
    /// 6是 上下 对角方向
    /// 7是 左上右下 对角方向
    /// 8是 左下右上 对角方向
    /// 9是 顺时针 方向
    /// 10是 逆时针 方向
    /// </param>
    /// <param name="ixz">像素大小</param>
    /// <param name="ibiankuan">边宽度</param>
    public delegate void ReturnValueHandler(int ichi, int ispeed, int ieve, int iwid, int ihei, int ifx,int ixz,int ibiankuan);
}
