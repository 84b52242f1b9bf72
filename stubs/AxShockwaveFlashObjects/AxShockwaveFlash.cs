// Stand-in for the outside library AxShockwaveFlashObjects (the Shockwave Flash ActiveX player).
// No Flash renderer is rebuilt: this is a plain control that paints its BackColor (so
// DrawToBitmap gives a blank frame). It keeps the movie path, the play state and the current
// frame, and takes TotalFrames from the SWF file header of Movie (FWS or CWS).
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace AxShockwaveFlashObjects
{
    public class AxShockwaveFlash : Control, ISupportInitialize
    {
        private string movie = "";
        private int totalFrames;
        private int currentFrame;
        private bool playing;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Path of the SWF file. Setting it loads the movie: frame 0, frame count from its header.
        /// </summary>
        public string Movie
        {
            get { return movie; }
            set
            {
                movie = value ?? "";
                currentFrame = 0;
                totalFrames = ReadFrameCount(movie);
                playing = totalFrames > 0;
                Invalidate();
            }
        }

        /// <summary>
        /// Number of frames of the loaded movie (0 when none is loaded).
        /// </summary>
        public int TotalFrames
        {
            get { return totalFrames; }
        }

        public void Play()
        {
            playing = totalFrames > 0;
        }

        public void StopPlay()
        {
            playing = false;
        }

        /// <summary>
        /// Goes to frame (0-based); a frame past the end goes to the last frame.
        /// </summary>
        public void GotoFrame(int frame)
        {
            if (totalFrames > 0)
            {
                currentFrame = Math.Max(0, Math.Min(frame, totalFrames - 1));
                Invalidate();
            }
        }

        /// <summary>
        /// Current frame (0-based).
        /// </summary>
        public int CurrentFrame()
        {
            return currentFrame;
        }

        // Frame count from the SWF header: signature FWS (plain) or CWS (zlib after byte 8), then
        // after the 8-byte file header the stage RECT (5-bit field size, 4 fields), the frame rate
        // (2 bytes) and the frame count (UInt16, little-endian). 0 if the file cannot be read.
        private static int ReadFrameCount(string path)
        {
            try
            {
                byte[] head;
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    byte[] sig = new byte[8];
                    if (fs.Read(sig, 0, 8) != 8 || sig[1] != 'W' || sig[2] != 'S')
                    {
                        return 0;
                    }
                    Stream body = fs;
                    if (sig[0] == 'C')
                    {
                        fs.ReadByte(); // zlib header
                        fs.ReadByte();
                        body = new DeflateStream(fs, CompressionMode.Decompress);
                    }
                    else if (sig[0] != 'F')
                    {
                        return 0;
                    }
                    head = new byte[21]; // largest RECT (17 bytes) + frame rate + frame count
                    int got = 0;
                    int n;
                    while (got < head.Length && (n = body.Read(head, got, head.Length - got)) > 0)
                    {
                        got += n;
                    }
                    int nBits = head[0] >> 3;
                    int pos = (5 + nBits * 4 + 7) / 8 + 2;
                    if (pos + 2 > got)
                    {
                        return 0;
                    }
                    return head[pos] | (head[pos + 1] << 8);
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
