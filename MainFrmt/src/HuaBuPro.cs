/*
 * Edits canvas properties: an image path, a width and a height. The caller passes in the starting
 * values and reads the public fields after the dialog returns OK. Choosing an image fills the size
 * boxes with that image's own dimensions. Typing in the size boxes accepts only digits and
 * backspace. When a resource manager is present, control captions are replaced by localized
 * strings.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace MainFrmt
{
    public partial class HuaBuPro : Form
    {
        public HuaBuPro(string strfi, int iw, int ih)
        {
            InitializeComponent();
            strFilePath = strfi;
            iWidth = iw;
            iHeight = ih;
            textBox1.Text = strFilePath;
            txt_Width.Text = iWidth.ToString();
            txt_Hei.Text = iHeight.ToString();
            if (Common.NowParam.rm != null)
            {//多语言
                // Text boxes are skipped inside EnumControls, so the seeded path and sizes survive
                // localization.
                EnumControls(this);
            }
        }

        /// <summary>
        /// Sets each control's Text, except the boxes holding the path and size, to the resource
        /// string keyed "HBP_" plus its Name, and recurses into containers such as gb_size.
        /// </summary>
        void EnumControls(System.Windows.Forms.Control ctMain)
        {
            this.Text = Common.NowParam.rm.GetString("HBP_" + this.Name);
            foreach (Control cttemp in ctMain.Controls)
            {
                if (cttemp is TextBox)
                {
                    continue;
                }
                cttemp.Text = Common.NowParam.rm.GetString("HBP_" + cttemp.Name);
                if (cttemp.Controls.Count > 0)
                    EnumControls(cttemp); 
            }

        }
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                strFilePath = textBox1.Text.Trim();
                // TryParse writes 0 when the text does not parse, so an empty width box yields
                // iWidth 0 rather than an exception.
                int.TryParse(txt_Width.Text.Trim(), out iWidth);
                int.TryParse(txt_Hei.Text.Trim(), out iHeight);
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message.ToString()); }
        }

        private void txt_Width_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Char 8 is backspace and is let through so digits can be deleted.
            if (e.KeyChar != (char)8)
            {
                if ((e.KeyChar < '0') || (e.KeyChar > '9'))
                    e.Handled = true;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The using block disposes the image, which releases the lock Image.FromFile
                    // holds on the file.
                    using (System.Drawing.Image img = System.Drawing.Image.FromFile(dlg.FileName))
                    {
                        txt_Width.Text = img.Width.ToString();
                        txt_Hei.Text = img.Height.ToString();
                    }
                    // These are set only after the image loaded, so a failed read leaves the
                    // earlier path and sizes unchanged.
                    textBox1.Text = dlg.FileName;
                    strFilePath = dlg.FileName;
                }
                catch (Exception)
                {
                    MessageBox.Show(this, "图片信息读取失败！");
                }
            }
        }


    }
}
