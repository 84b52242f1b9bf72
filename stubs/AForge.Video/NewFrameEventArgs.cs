// Stand-in for the outside library AForge.Video: the new-frame event arguments and delegate used
// by ScreenCaptureStream.
using System;
using System.Drawing;

namespace AForge.Video
{
    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);

    public class NewFrameEventArgs : EventArgs
    {
        private readonly Bitmap frame;

        public NewFrameEventArgs(Bitmap frame)
        {
            this.frame = frame;
        }

        /// <summary>
        /// The new frame. It belongs to the video source, which may reuse it for the next frame.
        /// </summary>
        public Bitmap Frame
        {
            get { return frame; }
        }
    }
}
