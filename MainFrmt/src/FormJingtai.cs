/*
 * Picks a static effect that is either an image file or a solid colour. The caller reads the
 * choice from the public fields strfilepath, statecolor and bcolor. The radio buttons choose which
 * kind bt_Map asks for. Each successful pick clears the other kind, so at most one of them is set.
 * The OK button checks the kind currently selected, records it in bcolor, and closes with OK only
 * when that kind has a value.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace MainFrmt
{
    public partial class FormJingtai : Form
    {
        public FormJingtai()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both radio buttons share this handler, and it only changes the label. A value already
        /// picked is kept until bt_Map replaces it.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                lb_BackSelect.Text = "图片路径:";
            }
            else
            {
                lb_BackSelect.Text = "颜色:";
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                // A path shorter than 3 characters counts as unset, which covers the empty default
                // and the value after a colour pick.
                if (strfilepath.Length<3)
                {
                    MessageBox.Show(this, "请设置图片的路径!");
                    return;
                }
                bcolor = false;
            }
            else
            {
                // Color.Empty marks "no colour picked", both at start and after an image is
                // chosen.
                if (statecolor==Color.Empty)
                {
                    MessageBox.Show(this, "请选择颜色!");
                    return;
                }
                bcolor = true;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void bt_Map_Click(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                OpenFileDialog opfdlg = new OpenFileDialog();
                if (Common.NowParam.rm != null)
                {//多语言
                    // Only the title comes from resources; the filter keeps the same three
                    // extensions in both branches.
                    opfdlg.Title = Common.NowParam.rm.GetString("Tip_SeleImg");
                    opfdlg.Filter = "JPG|*.jpg|BMP|*.bmp|PNG|*.png";
                }
                else
                {
                    opfdlg.Title = "选择图片(jpg,bmp）";
                    opfdlg.Filter = "JPG文件|*.jpg|BMP文件|*.bmp|PNG文件|*.png";
                }
                opfdlg.Multiselect = false;
                if (opfdlg.ShowDialog() == DialogResult.OK && opfdlg.FileName.Length > 0)
                {
                    strfilepath = opfdlg.FileName;
                    txtBack.BackColor = SystemColors.Control;
                    txtBack.ForeColor = SystemColors.WindowText;
                    txtBack.Text = strfilepath;
                    // Clearing the colour keeps only one kind of choice stored.
                    statecolor = Color.Empty;
                }
            }
            else
            {
                ColorDialog colordlg = new ColorDialog();
                if (colordlg.ShowDialog() == DialogResult.OK)
                {
                    txtBack.BackColor = colordlg.Color;
                    // Each channel is inverted so the text stays readable on the chosen
                    // background, for example (200,50,0) gives (55,205,255).
                    txtBack.ForeColor = Color.FromArgb(255 - colordlg.Color.R, 255 - colordlg.Color.G, 255 - colordlg.Color.B);
                    txtBack.Text = string.Format("RGB({0},{1},{2})", colordlg.Color.R, colordlg.Color.G, colordlg.Color.B);
                    statecolor = colordlg.Color;
                    strfilepath = string.Empty;
                }
            }
        }

    }
}
