// Stand-in for the outside library AForge.Video.FFMPEG: VideoFileReader. ffprobe gives the size
// and frame count; ffmpeg decodes the file to raw bgr24 frames on a pipe, read one frame at a time.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace AForge.Video.FFMPEG
{
    /// <summary>
    /// Unlike the AForge class, this stub exposes only FrameCount: it has no Width, Height,
    /// FrameRate, CodecName or IsOpen properties.
    /// </summary>
    public class VideoFileReader : IDisposable
    {
        private Process ffmpeg;
        private Stream output;
        private int width;
        private int height;
        private long frameCount;
        private byte[] buffer;

        /// <summary>
        /// Number of frames in the video stream.
        /// </summary>
        public long FrameCount
        {
            get { return frameCount; }
        }

        public void Open(string fileName)
        {
            Close();
            Probe(fileName);
            string args = "-hide_banner -loglevel error -nostdin -i " + FFmpegProcess.Quote(fileName) +
                " -map 0:v:0 -f rawvideo -pix_fmt bgr24 -";
            ffmpeg = FFmpegProcess.Start("ffmpeg", args, false, true);
            output = ffmpeg.StandardOutput.BaseStream;
            buffer = new byte[width * height * 3];
        }

        // width, height and frame count of the first video stream. The frame count is the
        // container's (nb_frames) where it has one, otherwise the counted packets.
        private void Probe(string fileName)
        {
            string args = "-v error -select_streams v:0 -count_packets -show_entries stream=width,height,nb_frames,nb_read_packets -of default=noprint_wrappers=1 " +
                FFmpegProcess.Quote(fileName);
            string text;
            using (Process p = FFmpegProcess.Start("ffprobe", args, false, true))
            {
                text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
            long nbFrames = 0, nbPackets = 0;
            width = height = 0;
            foreach (string line in text.Split('\n'))
            {
                string[] kv = line.Trim().Split('=');
                if (kv.Length != 2)
                {
                    continue;
                }
                long v;
                if (!long.TryParse(kv[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                {
                    continue;
                }
                switch (kv[0])
                {
                    case "width": width = (int)v; break;
                    case "height": height = (int)v; break;
                    case "nb_frames": nbFrames = v; break;
                    case "nb_read_packets": nbPackets = v; break;
                }
            }
            if (width <= 0 || height <= 0)
            {
                throw new IOException("Cannot find video stream in the file: " + fileName);
            }
            frameCount = nbFrames > 0 ? nbFrames : nbPackets;
        }

        /// <summary>
        /// The next frame (24 bpp), or null at the end of the video.
        /// </summary>
        public Bitmap ReadVideoFrame()
        {
            if (ffmpeg == null)
            {
                throw new IOException("Cannot read video frames since video file is not open.");
            }
            int got = 0;
            while (got < buffer.Length)
            {
                int n = output.Read(buffer, got, buffer.Length - got);
                if (n <= 0)
                {
                    return null;
                }
                got += n;
            }
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            try
            {
                int rowBytes = width * 3;
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(buffer, y * rowBytes, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), rowBytes);
                }
            }
            finally
            {
                bmp.UnlockBits(data);
            }
            return bmp;
        }

        public void Close()
        {
            if (ffmpeg == null)
            {
                return;
            }
            try
            {
                if (!ffmpeg.HasExited)
                {
                    ffmpeg.Kill();
                }
                ffmpeg.WaitForExit();
            }
            catch (InvalidOperationException)
            {
                // already ended
            }
            ffmpeg.Dispose();
            ffmpeg = null;
            output = null;
            buffer = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
