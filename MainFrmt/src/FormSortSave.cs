/*
 * Shows a small borderless window, centered on screen and kept out of the taskbar, that tells the
 * user to wait while a project file is saved. The message comes from the shared resource manager
 * when one is loaded and otherwise from built-in text. A 300 ms timer adds trailing dots while it
 * runs, and double-clicking the window stops the timer and closes it.
 */
using Common;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace MainFrmt
{
	public class FormSortSave : Form
	{
		private IContainer components;

		private Label label1;

		private Timer timer1;

		/// <summary>
		/// Counts timer ticks and is reset to 0 once it passes 3.
		/// </summary>
		private int i;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			label1 = new System.Windows.Forms.Label();
			timer1 = new System.Windows.Forms.Timer(components);
			SuspendLayout();
			label1.AutoSize = true;
			label1.Font = new System.Drawing.Font("隶书", 18f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
			label1.ForeColor = System.Drawing.Color.Blue;
			label1.Location = new System.Drawing.Point(47, 36);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(504, 24);
			label1.TabIndex = 0;
			label1.Text = "--------------------------------------";
			timer1.Interval = 300;
			timer1.Tick += new System.EventHandler(timer1_Tick);
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(758, 102);
			base.Controls.Add(label1);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			base.Name = "FormSort";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "FormSort";
			base.Load += new System.EventHandler(FormSort_Load);
			DoubleClick += new System.EventHandler(FormSort_DoubleClick);
			FormClosed += new System.Windows.Forms.FormClosedEventHandler(FormSort_FormClosed);
			ResumeLayout(false);
			PerformLayout();
		}

		public FormSortSave()
		{
			InitializeComponent();
			string str = "正在保存工程文件请稍等";
			// Falls back to the built-in text when no resource manager has been loaded.
			if (NowParam.rm != null)
			{
				str = NowParam.rm.GetString("Tip_sortwait");
			}
			label1.Text = str + "......";
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			i++;
			string str = "正在保存工程文件请稍等";
			if (NowParam.rm != null)
			{
				str = NowParam.rm.GetString("Tip_sortwait");
			}
			if (i > 3)
			{
				i = 0;
				label1.Text = str + "..............";
			}
			if (i > 2)
			{
				label1.Text = str + "..........";
			}
			if (i > 1)
			{
				label1.Text = str + "......";
			}
			if (i >= 0)
			{
				label1.Text = str + "...";
			}
		}

		private void FormSort_DoubleClick(object sender, System.EventArgs e)
		{
			timer1.Stop();
			// The timer is stopped before closing, and FormClosed stops it again on any other way
			// of closing.
			Close();
		}

		private void FormSort_Load(object sender, System.EventArgs e)
		{
		}

		private void FormSort_FormClosed(object sender, FormClosedEventArgs e)
		{
			timer1.Stop();
		}
	}
}
