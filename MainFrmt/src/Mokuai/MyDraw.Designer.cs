namespace MainFrmt.Mokuai
{
    partial class MyDraw
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.rbSelect = new System.Windows.Forms.RadioButton();
            this.rbAddci = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rbSelect
            // 
            this.rbSelect.Image = global::MainFrmt.Properties.Resources._07_21_;
            this.rbSelect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rbSelect.Location = new System.Drawing.Point(85, 3);
            this.rbSelect.Name = "rbSelect";
            this.rbSelect.Size = new System.Drawing.Size(80, 28);
            this.rbSelect.TabIndex = 8;
            this.rbSelect.Text = "选择";
            this.rbSelect.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbSelect.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.rbSelect.UseVisualStyleBackColor = true;
            this.rbSelect.Click += new System.EventHandler(this.rbSelect_Click);
            // 
            // rbAddci
            // 
            this.rbAddci.Checked = true;
            this.rbAddci.Image = global::MainFrmt.Properties.Resources._17_10____副本;
            this.rbAddci.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rbAddci.Location = new System.Drawing.Point(6, 3);
            this.rbAddci.Name = "rbAddci";
            this.rbAddci.Size = new System.Drawing.Size(80, 28);
            this.rbAddci.TabIndex = 11;
            this.rbAddci.TabStop = true;
            this.rbAddci.Text = "添加圆";
            this.rbAddci.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbAddci.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.rbAddci.UseVisualStyleBackColor = true;
            this.rbAddci.Click += new System.EventHandler(this.rbSelect_Click);
            // 
            // MyDraw
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.rbSelect);
            this.Controls.Add(this.rbAddci);
            this.Name = "MyDraw";
            this.Size = new System.Drawing.Size(153, 27);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RadioButton rbSelect;
        private System.Windows.Forms.RadioButton rbAddci;
    }
}
