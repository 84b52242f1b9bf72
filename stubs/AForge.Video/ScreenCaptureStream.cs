// Stand-in for the outside library AForge.Video: ScreenCaptureStream, which captures a screen
// region at a fixed interval on a background thread (Graphics.CopyFromScreen) and raises NewFrame
// for each capture.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

namespace AForge.Video
{
    public class ScreenCaptureStream
    {
        private Rectangle region;
        private int frameInterval;
        private Thread thread;
        private ManualResetEvent stopEvent;

        public event NewFrameEventHandler NewFrame;

        /// <param name="region">屏幕区域</param>
        /// <param name="frameInterval">两帧之间的间隔 (ms)，0 表示尽快</param>
        public ScreenCaptureStream(Rectangle region, int frameInterval)
        {
            this.region = region;
            this.frameInterval = Math.Max(0, frameInterval);
        }

        /// <summary>
        /// Starts capturing on a background thread; does nothing if it is already running.
        /// </summary>
        public void Start()
        {
            if (thread != null && thread.IsAlive)
            {
                return;
            }
            stopEvent = new ManualResetEvent(false);
            thread = new Thread(WorkerThread);
            thread.Name = "ScreenCaptureStream";
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Asks the capture thread to stop; it ends after the current frame.
        /// </summary>
        public void SignalToStop()
        {
            if (thread != null && stopEvent != null)
            {
                stopEvent.Set();
            }
        }

        private void WorkerThread()
        {
            ManualResetEvent stop = stopEvent;
            int width = region.Width;
            int height = region.Height;
            int x = region.Location.X;
            int y = region.Location.Y;
            Size size = region.Size;

            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                while (!stop.WaitOne(0, false))
                {
                    DateTime start = DateTime.Now;
                    try
                    {
                        graphics.CopyFromScreen(x, y, 0, 0, size, CopyPixelOperation.SourceCopy);
                        NewFrameEventHandler handler = NewFrame;
                        if (handler != null)
                        {
                            handler(this, new NewFrameEventArgs(bitmap));
                        }
                    }
                    catch (Exception)
                    {
                        // A failed capture or handler skips this frame; capturing goes on.
                    }

                    if (frameInterval > 0)
                    {
                        int wait = frameInterval - (int)(DateTime.Now - start).TotalMilliseconds;
                        if (wait > 0 && stop.WaitOne(wait, false))
                        {
                            break;
                        }
                    }
                }
            }
        }
    }
}
