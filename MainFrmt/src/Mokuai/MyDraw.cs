/*
 * Mode picker: clicking either radio button raises StepEvent with 1 if select is checked, else 0,
 * and getSelect returns the same code.
 */
using System;
using System.Windows.Forms;

namespace MainFrmt.Mokuai
{
  public partial class MyDraw : UserControl
  {
    public MyDraw()
    {
      InitializeComponent();
    }

    public event UpdateFrame StepEvent;
    public delegate void UpdateFrame(int iReturn);
    public int getSelect()
    {
      if (rbSelect.Checked)
        return 1;
      else
        return 0;
    }

    /// <summary>
    /// Both radio buttons share this handler.
    /// </summary>
    private void rbSelect_Click(object sender, EventArgs e)
    {
      if (rbSelect.Checked)
        StepEvent(1);
      else
        StepEvent(0);
    }
  }
}
