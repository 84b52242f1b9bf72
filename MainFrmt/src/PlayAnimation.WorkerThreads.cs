/*
 * Two endless worker loops turn queued bitmaps into per-port LED colour data: each loop repeatedly
 * takes the head item of its own work list, reads a program key, a frame number and a bitmap from
 * it, and samples the bitmap at every LED centre listed in NowParam.dicControlPortLine. For each
 * port address it builds a FramAddr and a byte block of gamma-corrected colours and passes both to
 * the dicEp entry of that control port. The head item is removed only after its conversion
 * finishes or fails, and the list stays locked while that happens. The two loops differ only in
 * the list they drain and their sleep time.
 */
using Common;
using ExportDLL;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

namespace MainFrmt
{
    public partial class PlayAnimation
    {
        #region "线程"
        /// <summary>
        /// Drains listWorkCont5 one frame per pass; meant to run for the life of its thread, since
        /// the loop has no exit.
        /// </summary>
        private unsafe void SetListBitmap15()
        {
            while (true)
            {
                // Sleeping 1 ms per pass keeps the polling loop from spinning a CPU core while the
                // list is empty.
                Thread.Sleep(1);
                if (listWorkCont5.Count > 0)
                {
                    lock (listWorkCont5)
                    {
                        Bitmap workingBitmap = null;
                        int iKey = -1, iZhen = -1;
                        workingBitmap = listWorkCont5[0].dicBp;
                        iKey = listWorkCont5[0].ikey;
                        iZhen = listWorkCont5[0].iZhen;
                        // A queued item with no bitmap is dropped; continue leaves the lock block,
                        // so the lock is released before the next poll.
                        if (workingBitmap == null)
                        {
                            if (listWorkCont5[0] != null)
                                listWorkCont5.RemoveAt(0);
                            continue;
                        }
                        int BWidth = workingBitmap.Width;
                        int BHeight = workingBitmap.Height;
                        BitmapData bm = null;
                        Color color = Color.Empty;
                        try
                        {
                            // Locking as Format24bppRgb gives three bytes per pixel in memory
                            // order blue, green, red, whatever the bitmap's own format.
                            bm = workingBitmap.LockBits(new Rectangle(0, 0, BWidth, BHeight), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                            var p0 = (byte*)(void*)bm.Scan0;
                            int largeur = bm.Stride;
                            int wi = bm.Width;
                            foreach (int controlPort in NowParam.dicControlPortLine.Keys)
                            {
                                foreach (int portAddr in NowParam.dicControlPortLine[controlPort].dicPortLine.Keys)
                                {
                                    FramAddr fa = new FramAddr();
                                    try
                                    {
                                        fa.mProgramIndex = (uint)iKey;
                                        // Port addresses are treated as 1-based, so port 1 becomes
                                        // channel index 0.
                                        fa.mChannlIndex = (uint)(portAddr - 1);
                                        fa.mFrameIndex = (uint)iZhen;
                                    }
                                    catch (Exception) { }
                                    // Dat is planar: with 4 LEDs it is 12 bytes, reds in 0–3,
                                    // greens in 4–7 and blues in 8–11, which is why the three
                                    // write cursors start at 0, Count and 2 × Count.
                                    byte[] Dat = new byte[NowParam.dicControlPortLine[controlPort].dicPortLine[portAddr].Count * 3];
                                    int iYWidth = NowParam.dicControlPortLine[controlPort].dicPortLine[portAddr].Count;
                                    int iLowWidth = iYWidth * 2;
                                    int NightYinNumber = 0;
                                    foreach (var eachLED in NowParam.dicControlPortLine[controlPort].dicPortLine[portAddr])
                                    {
                                        // Rows are addressed with Stride, which includes row
                                        // padding, not Width × 3; for Stride 3000 and centre (10,
                                        // 2) the pixel starts 2 × 3000 + 10 × 3 = 6030 bytes past
                                        // Scan0.
                                        byte* ptr1 = (byte*)(Convert.ToInt32(eachLED.CenterY) * bm.Stride + Convert.ToInt32(eachLED.CenterX) * 3 + (long)p0);
                                        // Because of the 24bpp memory order, the byte read into R
                                        // is the pixel's blue and the byte read into B is its red.
                                        byte R = *(ptr1);
                                        byte G = *(ptr1 + 1);
                                        byte B = *(ptr1 + 2);
                                        Color color1 = color;
                                        // For "RGB", FromArgb(B, G, R) puts the pixel's red into
                                        // color1.R, so the image colour is kept unchanged; each
                                        // other setting places a different source channel in each
                                        // output slot. Any other string leaves color1 as
                                        // Color.Empty, whose channels are 0.
                                        switch (NowParam.RGB)
                                        {
                                            case "RGB":
                                                color1 = Color.FromArgb(B, G, R); break;
                                            case "RBG":
                                                color1 = Color.FromArgb(B, R, G); break;
                                            case "GRB":
                                                color1 = Color.FromArgb(G, B, R); break;
                                            case "GBR":
                                                color1 = Color.FromArgb(G, R, B); break;
                                            case "BRG":
                                                color1 = Color.FromArgb(R, B, G); break;
                                            case "BGR":
                                                color1 = Color.FromArgb(R, G, B); break;
                                        }
                                        // Each channel value 0–255 indexes its own gamma table,
                                        // and the table entry is cast to a byte.
                                        Dat[NightYinNumber++] = (byte)NowParam.gamaR[color1.R];
                                        Dat[iYWidth++] = (byte)NowParam.gamaG[color1.G];
                                        Dat[iLowWidth++] = (byte)NowParam.gamaB[color1.B];
                                    }
                                    // One call per port address, carrying every LED of that port
                                    // for this frame.
                                    dicEp[controlPort].Append(fa, Dat);
                                }
                            }
                            // bm is cleared after unlocking so the catch block cannot unlock the
                            // same BitmapData a second time.
                            workingBitmap.UnlockBits(bm);
                            bm = null;
                            // The item is removed only now, so it stays at the head of the list
                            // for the whole conversion.
                            if (listWorkCont5[0] != null)
                                listWorkCont5.RemoveAt(0);
                        }
                        catch (Exception)
                        {
                            // Any failure, such as an LED centre outside the bitmap or a missing
                            // dicEp key, still unlocks the bitmap and drops the item, so one bad
                            // frame is not retried forever.
                            if (bm != null)
                                workingBitmap.UnlockBits(bm);
                            if (listWorkCont5.Count > 0)
                                listWorkCont5.RemoveAt(0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same conversion as SetListBitmap15 but fed from listWorkCont6 and polling every 3 ms;
        /// any change to the pixel sampling, colour order or Dat layout has to be made in both
        /// methods.
        /// </summary>
        private unsafe void SetListBitmap16()
        {
            while (true)
            {
                Thread.Sleep(3);
                // Count is checked before taking the lock; the lock then covers reading the head
                // item, converting it and removing it.
                if (listWorkCont6.Count > 0)
                {
                    lock (listWorkCont6)
                    {
                        Bitmap bp = null;
                        int iKey = -1, iZhen = -1;
                        bp = listWorkCont6[0].dicBp;
                        iKey = listWorkCont6[0].ikey;
                        iZhen = listWorkCont6[0].iZhen;
                        // Items without a bitmap are removed and skipped, and the lock is released
                        // on continue.
                        if (bp == null)
                        {
                            if (listWorkCont6[0] != null)
                                listWorkCont6.RemoveAt(0);
                            continue;
                        }
                        int BWidth = bp.Width;
                        int BHeight = bp.Height;
                        BitmapData bm = null;
                        Color color = Color.Empty;
                        try
                        {
                            // The bitmap is read in 24bpp form, blue first in each pixel, whatever
                            // its stored format.
                            bm = bp.LockBits(new Rectangle(0, 0, BWidth, BHeight), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                            var p0 = (byte*)(void*)bm.Scan0;
                            int largeur = bm.Stride;
                            int wi = bm.Width;
                            foreach (int controlPort in NowParam.dicControlPortLine.Keys)
                            {
                                foreach (int portAddr in NowParam.dicControlPortLine[controlPort].dicPortLine.Keys)
                                {
                                    FramAddr fa = new FramAddr();
                                    try
                                    {
                                        fa.mProgramIndex = (uint)iKey;
                                        fa.mChannlIndex = (uint)(portAddr - 1);
                                        fa.mFrameIndex = (uint)iZhen;
                                    }
                                    catch (Exception) { }
                                    // Planar layout: all red bytes first, then all green bytes,
                                    // then all blue bytes, each block one byte per LED.
                                    byte[] Dat = new byte[NowParam.dicControlPortLine[controlPort].dicPortLine[portAddr].Count * 3];
                                    int iYWidth = NowParam.dicControlPortLine[controlPort].dicPortLine[portAddr].Count;
                                    int iLowWidth = iYWidth * 2;
                                    int NightYinNumber = 0;
                                    foreach (var eachLED in NowParam.dicControlPortLine[controlPort].dicPortLine[portAddr])
                                    {
                                        // Each LED centre is converted with Convert.ToInt32 and
                                        // offset by row Stride plus three bytes per column from
                                        // Scan0.
                                        byte* ptr1 = (byte*)(Convert.ToInt32(eachLED.CenterY) * bm.Stride + Convert.ToInt32(eachLED.CenterX) * 3 + (long)p0);
                                        byte R = *(ptr1);
                                        byte G = *(ptr1 + 1);
                                        byte B = *(ptr1 + 2);
                                        Color color1 = color;
                                        // The six orders mirror the first worker exactly; an
                                        // unmatched setting sends zero channels through the gamma
                                        // tables.
                                        switch (NowParam.RGB)
                                        {
                                            case "RGB":
                                                color1 = Color.FromArgb(B, G, R); break;
                                            case "RBG":
                                                color1 = Color.FromArgb(B, R, G); break;
                                            case "GRB":
                                                color1 = Color.FromArgb(G, B, R); break;
                                            case "GBR":
                                                color1 = Color.FromArgb(G, R, B); break;
                                            case "BRG":
                                                color1 = Color.FromArgb(R, B, G); break;
                                            case "BGR":
                                                color1 = Color.FromArgb(R, G, B); break;
                                        }
                                        // The three cursors advance together, so after n LEDs they
                                        // sit at n, Count + n and 2 × Count + n.
                                        Dat[NightYinNumber++] = (byte)NowParam.gamaR[color1.R];
                                        Dat[iYWidth++] = (byte)NowParam.gamaG[color1.G];
                                        Dat[iLowWidth++] = (byte)NowParam.gamaB[color1.B];
                                    }
                                    // The block for this port is handed to the dicEp entry of the
                                    // control port that owns it.
                                    dicEp[controlPort].Append(fa, Dat);
                                }
                            }
                            // Unlocking and clearing bm before removal keeps the catch path from
                            // unlocking twice.
                            bp.UnlockBits(bm);
                            bm = null;
                            if (listWorkCont6[0] != null)
                                listWorkCont6.RemoveAt(0);
                        }
                        catch (Exception)
                        {
                            // On failure the bitmap is unlocked if still locked and the head item
                            // removed so the loop can move on.
                            if (bm != null)
                                bp.UnlockBits(bm);
                            if (listWorkCont6.Count > 0)
                                listWorkCont6.RemoveAt(0);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
