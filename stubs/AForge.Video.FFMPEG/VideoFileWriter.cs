// Stand-in for the outside library AForge.Video.FFMPEG: VideoFileWriter. Frames go as raw bgr24
// through a pipe to ffmpeg, which encodes them (MPEG4 or FLV1) into the file; the container is
// chosen by ffmpeg from the file name's extension (.avi, .swf, .flv ...).
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace AForge.Video.FFMPEG
{
    public class VideoFileWriter : IDisposable
    {
        private readonly object sync = new object();
        private Process ffmpeg;
        private Stream input;
        private int width;
        private int height;
        private byte[] buffer;

        /// <summary>
        /// Creates the video file. Width and height must be even.
        /// </summary>
        public void Open(string fileName, int width, int height, int frameRate, VideoCodec codec)
        {
            lock (sync)
            {
                Close();
                if ((width & 1) != 0 || (height & 1) != 0)
                {
                    throw new ArgumentException("Video file resolution must be a multiple of two.");
                }
                string vcodec = codec == VideoCodec.FLV1 ? "flv" : "mpeg4";
                string args = string.Format(CultureInfo.InvariantCulture,
                    "-hide_banner -loglevel error -y -f rawvideo -pix_fmt bgr24 -s {0}x{1} -r {2} -i - -c:v {3} -b:v 400k -pix_fmt yuv420p {4}",
                    width, height, frameRate, vcodec, FFmpegProcess.Quote(fileName));
                ffmpeg = FFmpegProcess.Start("ffmpeg", args, true, false);
                input = ffmpeg.StandardInput.BaseStream;
                this.width = width;
                this.height = height;
                buffer = new byte[width * height * 3];
            }
        }

        /// <summary>
        /// Writes one frame; it must have the size given to Open.
        /// </summary>
        public void WriteVideoFrame(Bitmap frame)
        {
            lock (sync)
            {
                if (ffmpeg == null)
                {
                    throw new IOException("A video file was not opened yet.");
                }
                if (frame.Width != width || frame.Height != height)
                {
                    throw new ArgumentException("Bitmap size must be of the same as video size, which was specified on opening video file.");
                }
                BitmapData data = frame.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    byte[] row = new byte[width * 4];
                    int o = 0;
                    for (int y = 0; y < height; y++)
                    {
                        Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, row.Length);
                        for (int x = 0; x < width; x++)
                        {
                            buffer[o++] = row[x * 4];
                            buffer[o++] = row[x * 4 + 1];
                            buffer[o++] = row[x * 4 + 2];
                        }
                    }
                }
                finally
                {
                    frame.UnlockBits(data);
                }
                input.Write(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Finishes the file: ends ffmpeg's input and waits for it to write the file.
        /// </summary>
        public void Close()
        {
            lock (sync)
            {
                if (ffmpeg == null)
                {
                    return;
                }
                try
                {
                    input.Close();
                }
                catch (IOException)
                {
                    // ffmpeg has already ended.
                }
                ffmpeg.WaitForExit();
                ffmpeg.Dispose();
                ffmpeg = null;
                input = null;
                buffer = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
