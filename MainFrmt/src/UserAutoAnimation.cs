/*
 * Provides the frame-control strip for one animation. setMaxValue binds it to an animation (ijm,
 * plus iKey, where -1 means the main animation) and sizes the scrollbar. Scrolling shows the
 * one-based current frame and raises StepEvent with the zero-based index. The delete button asks
 * FormDelZhen for a range, removes those frames from the bound play list, resets its play bounds,
 * then raises updateAni; setMaxValue must run first so ijm and iKey point at the right list.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace MainFrmt
{
    public partial class UserAutoAnimation : UserControl
    {
        public event UpdateFrame1 StepEvent;

        /// <summary>
        /// 刷新数据
        /// </summary>
        public event MethodInvoker updateAni;


        int ijm, iKey;
        public UserAutoAnimation()
        {
            InitializeComponent();
        }

        public void EnumControls(Control ctt)
        {
            if (Common.NowParam.rm == null)
            {
                lb_current.Text = "当前帧:";
                lb_count.Text = "总帧数:";
                gb_Zhen.Text = "帧操作";
                bt_del.Text = "删除帧";
                return;
            }
            foreach (Control c in ctt.Controls)
            {
                // Each control's text is looked up under "AUTANI_" plus its name, descending into
                // child controls.
                c.Text = Common.NowParam.rm.GetString("AUTANI_" + c.Name);
                if (c.Controls.Count > 0)
                {
                    this.EnumControls(c);
                }
            }
        }

        private void radioButton2_Click(object sender, EventArgs e)
        {


        }
        public void setVisable(bool bt)
        {
            gb_Zhen.Enabled = bt;
        }
        public void setMaxValue(int jm, int key, int maxvalue)
        {
            ijm = jm;
            iKey = key;
            // A user can scroll an HScrollBar only to Maximum - LargeChange + 1; with the default
            // LargeChange of 10 that is maxvalue. For example, maxvalue 4 gives Maximum 13, so the
            // last frame shows as 5 of 5.
            hScrollBar1.Maximum = maxvalue + 9;
            hScrollBar1.Value = 0;
            this.txt_count.Text = (maxvalue + 1).ToString();
            this.txt_current.Text = "1";
        }
        public void setValue(int iValue)
        {
            // Values outside the scrollbar's Minimum..Maximum throw ArgumentOutOfRangeException.
            hScrollBar1.Value = iValue;
            txt_current.Text = (hScrollBar1.Value + 1).ToString();
        }

        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            txt_current.Text = (hScrollBar1.Value + 1).ToString();
            StepEvent(hScrollBar1.Value);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            int imax = -1;
            if (iKey == -1)
                imax = Common.NowParam.dicAniationList[ijm].AnimationMain.listPlay.Count;
            else
                imax = Common.NowParam.dicAniationList[ijm].DicAniList[iKey].listPlay.Count;
            // An empty play list opens no dialog.
            if (imax < 1)
                return;
            FormDelZhen f = new FormDelZhen(ijm, iKey);
            if (f.ShowDialog() == DialogResult.OK)
            {
                // The dialog's one-based, inclusive bounds become zero-based: frames 2..4 become
                // indices 1..3, and DelZhen removes 3 items.
                DelZhen(f.iStart - 1, f.iEnd - 1, ijm, iKey);
            }
        }
        private void DelZhen(int iStart, int iEnd, int jm, int key)
        {
            if (iKey == -1)
            {
                Common.NowParam.dicAniationList[jm].AnimationMain.listPlay.RemoveRange(iStart, iEnd - iStart + 1);
                // The play range then spans the remaining list; if no frames remain, iEnd becomes
                // -1.
                Common.NowParam.dicAniationList[jm].AnimationMain.iEnd = Common.NowParam.dicAniationList[jm].AnimationMain.listPlay.Count - 1;
                Common.NowParam.dicAniationList[jm].AnimationMain.iStart = 0;
            }
            else
            {
                Common.NowParam.dicAniationList[jm].DicAniList[key].listPlay.RemoveRange(iStart, iEnd - iStart + 1);
                Common.NowParam.dicAniationList[jm].DicAniList[key].iEnd = Common.NowParam.dicAniationList[jm].DicAniList[iKey].listPlay.Count - 1;
                Common.NowParam.dicAniationList[jm].DicAniList[key].iStart = 0;
            }
            updateAni();

        }

    }
}
