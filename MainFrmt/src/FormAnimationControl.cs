/*
 * Hosts one hidden Flash player per integer key on a form that is never shown, and renders chosen
 * frames of loaded SWF movies into bitmaps. A key must first go through initState, which creates
 * its player once (later calls reuse it), sizes it, loads the movie and stops it. getState then
 * reports whether the movie has frames, and getBitmap seeks to a one-based frame that wraps into
 * range and draws the player into a new bitmap. Each of the three methods catches every exception
 * and reports it as false or null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AxShockwaveFlashObjects;

namespace MainFrmt
{
    /// <summary>
    /// SWF动画取帧窗体（不显示）：每个键一个Flash播放器。
    /// 键 -1 为节目背景，其他键为分区。帧号从1开始。
    /// </summary>
    public class FormAnimationControl : Form
    {
        private IContainer components = null;
        /// <summary>
        /// Players keyed by caller id; each one is also a child control of this form. No code here
        /// removes entries, so a key keeps the same player for the form's lifetime.
        /// </summary>
        private Dictionary<int, AxShockwaveFlash> dicPlayer = new Dictionary<int, AxShockwaveFlash>();

        public FormAnimationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 在键key的播放器里加载SWF，播放器大小为 w x h
        /// </summary>
        /// <returns>加载成功返回true</returns>
        public bool initState(int key, int w, int h, string swfPath)
        {
            try
            {
                if (!this.IsHandleCreated)
                {
                    // Forces a window handle even though the form is never shown, so the player
                    // added below has a parent window to attach to.
                    this.CreateHandle();
                }
                AxShockwaveFlash player;
                if (!dicPlayer.TryGetValue(key, out player))
                {
                    player = new AxShockwaveFlash();
                    ((ISupportInitialize)(player)).BeginInit();
                    player.Location = new Point(0, 0);
                    player.Name = "flash" + key.ToString();
                    this.Controls.Add(player);
                    ((ISupportInitialize)(player)).EndInit();
                    dicPlayer[key] = player;
                }
                else
                {
                    // A reused player is stopped before its movie is replaced.
                    player.StopPlay();
                }
                // Guards against zero or negative sizes, e.g. w=0, h=-5 gives 1x1, so the Bitmap
                // built from this size in getBitmap always has a valid size.
                player.Size = new Size(Math.Max(w, 1), Math.Max(h, 1));
                player.Movie = swfPath;
                // 不自动播放，取帧时用GotoFrame定位
                player.StopPlay();
                return true;
            }
            catch (Exception)
            {
                // A player created before the failure stays in the dictionary.
                return false;
            }
        }

        /// <summary>
        /// 键key的播放器是否已加载好动画
        /// </summary>
        public bool getState(int key)
        {
            try
            {
                AxShockwaveFlash player;
                if (!dicPlayer.TryGetValue(key, out player))
                {
                    return false;
                }
                // A movie counts as ready once it reports at least one frame; an exception while
                // reading it counts as not ready.
                return player.TotalFrames > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 取键key的播放器第frame帧的图片（帧号从1开始，超出总帧数时循环，0为最后一帧）
        /// </summary>
        public Bitmap getBitmap(int key, int frame)
        {
            try
            {
                AxShockwaveFlash player;
                if (!dicPlayer.TryGetValue(key, out player))
                {
                    return null;
                }
                int total = player.TotalFrames;
                // Flash控件的帧号从0开始
                int f = frame - 1;
                if (total > 0)
                {
                    f = ((f % total) + total) % total;
                }
                else
                {
                    // With no frames reported, the player is sent to its first frame anyway.
                    f = 0;
                }
                player.GotoFrame(f);
                // The bitmap takes the player's current size from initState and belongs to the
                // caller.
                Bitmap bp = new Bitmap(player.Width, player.Height);
                player.DrawToBitmap(bp, new Rectangle(0, 0, bp.Width, bp.Height));
                return bp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormAnimationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormAnimationControl";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormAnimationControl";
            this.ResumeLayout(false);
        }
    }
}
