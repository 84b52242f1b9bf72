using System.Windows.Forms;

namespace AnimationSelf
{
    /// <summary>
    /// 画图的
    /// </summary>
    /// <param name="r">重复</param>
    /// <param name="c">连接</param>
    public delegate void Darw(int r, int c);

    /// <summary>
    /// 画图的
    /// </summary>
    /// <param name="iTmp"></param>
    public delegate void DarwDele(object iTmp);

    /// <summary>
    /// 设置提示文本显示
    /// </summary>
    /// <param name="iTmp">0是显示坐标，1是显示刷子样式</param>
    public delegate void SetTipText(int iTmp);
}
