/*
 * Lets callers enable or disable the whole control and check one of three radio buttons by index.
 */
using System;
using System.Windows.Forms;

namespace MainFrmt
{
    public partial class UserControlEdit : UserControl
    {
        /// <summary>
        /// 是否可操作（手工工具选中时不可用）
        /// </summary>
        public void setVisable(bool bt)
        {
            this.Enabled = bt;
        }

        /// <summary>
        /// 设置选中项：0 手点，1 批量，2 删除（与StepEvent返回值一致）
        /// </summary>
        public void setValueRadio(int i)
        {
            // Values other than 0, 1 or 2 change nothing, so the button already checked stays
            // checked.
            switch (i)
            {
                case 0:
                    radioButton1.Checked = true;
                    break;
                case 1:
                    radioButton2.Checked = true;
                    break;
                case 2:
                    radioButton3.Checked = true;
                    break;
            }
        }
    }
}
