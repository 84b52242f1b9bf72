/*
 * Lets the user pick a DMX field mode and an optional write offset, and stores the result in the
 * shared Common.NowParam settings. The constructor presets mode 3 and an offset of 3. The OK
 * button turns the checked mode into iDmxMode (0 to 3) and scales the spin value by the field
 * count. The hidden advanced button marks a repeating pattern of port-line entries as written,
 * then opens FormDmxPro.
 */
using System;
using System.Windows.Forms;

namespace MainFrmt
{
    /// <summary>
    /// dmx偏移截取
    /// </summary>
    public partial class FormDmxSet : Form
    {
        public FormDmxSet()
        {
            InitializeComponent();
            // Preset 3 equals the default spin value of 1 times the three fields of mode 3.
            Common.NowParam.iOffset = 3;
            this.rb_mode3.Checked = true;
            nb_Offset.Value = 1;
            checkBox1.Checked = false; ;
            // Starts disabled to match the unchecked box; checkBox1_CheckedChanged keeps the two
            // in step afterward.
            nb_Offset.Enabled = false;

        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (rb_mode1.Checked)
                Common.NowParam.iDmxMode = 0;
            else if (rb_mode2.Checked)
                Common.NowParam.iDmxMode = 1;
            else if (rb_mode3.Checked)
                Common.NowParam.iDmxMode = 2;
            else if (rb_mode4.Checked)
                Common.NowParam.iDmxMode = 3;
            // Fields per light is iDmxMode + 1, so a spin value of 2 in mode 3 (iDmxMode 2) gives
            // 2 × 3 = 6. This runs even when the offset box is unchecked. If no mode is checked,
            // the previous iDmxMode is used.
            Common.NowParam.iOffset = Convert.ToInt32(nb_Offset.Value * (Common.NowParam.iDmxMode + 1)); ;
            this.DialogResult = DialogResult.OK;
        }

        private void rb_mode4_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
                nb_Offset.Enabled = true;
            else
                nb_Offset.Enabled = false;
        }

        private void button2_Click(object sender, EventArgs e)
        { FormDmxPro fm = new FormDmxPro();
        int iModValue = Convert.ToInt32(nb_Offset.Value);
        foreach (int iControlkey in Common.NowParam.dicControlPortLine.Keys)
        {
            foreach (int iPortkey in Common.NowParam.dicControlPortLine[iControlkey].dicPortLine.Keys)
            {
                for (int i = 0; i < Common.NowParam.dicControlPortLine[iControlkey].dicPortLine[iPortkey].Count; i++)
                {
                    // With a spin value of 3, indexes 0, 3, 6, … get bWrite true and every other
                    // index gets false.
                    if (i % iModValue == 0)
                        Common.NowParam.dicControlPortLine[iControlkey].dicPortLine[iPortkey][i].bWrite = true;
                    else
                        Common.NowParam.dicControlPortLine[iControlkey].dicPortLine[iPortkey][i].bWrite = false;
                }
            }
        }
        fm.ShowDialog();
        }
    }
}
