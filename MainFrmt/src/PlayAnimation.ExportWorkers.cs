/*
 * Renders scrolling-text preview frames, and turns queued frame bitmaps into per-port LED byte
 * buffers for export. UPdateTxtAnimation composites an optional animation frame, the text bitmap
 * bpTEXT and the overlay bpAnimation into a new bitmap, shifting the text by an offset that grows
 * with the frame number. SetListBitmap11 to SetListBitmap14 are endless polling loops, each
 * draining its own queue (listWorkCont1 to listWorkCont4) from the head. For each head entry, the
 * bitmap is sampled at the centre of every LED on every port of every controller in
 * Common.NowParam.dicControlPortLine, then channel-reordered and gamma-mapped. The result is
 * appended to that controller's dicEp entry under a program/channel/frame address. The workers
 * share Common.NowParam and dicEp, and none of them returns, so each needs its own thread.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using ICSharpCode.SharpZipLib.GZip;
using ExportDLL;
using Common;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using AxShockwaveFlashObjects;
using System.Net.Sockets;

namespace MainFrmt
{
    public partial class PlayAnimation
    {
        /// <summary>
        /// Returns a new bitmap the size of bpAnimation, or null if any step throws, for example a
        /// modulo by zero when Txticount is 0 or when the text and display sizes add up to 0. The
        /// display rectangle is the current item's RectDisplay scaled by fAnimationScala; mov picks
        /// the scroll direction, iFrame the position, and bAni whether an animation frame goes
        /// beneath the text. The caller owns the returned bitmap and disposes it.
        /// </summary>
        private Bitmap UPdateTxtAnimation(int mov, int iFrame, bool bAni)//播放动画
        {
            try
            {
                // dd receives every layer in back-to-front order, so the last DrawImage call,
                // bpAnimation, ends up on top.
                Bitmap dd = new Bitmap(bpAnimation.Width, bpAnimation.Height);
                Graphics g = Graphics.FromImage(dd);
                // These three settings favour speed over smoothness, since a whole new canvas is
                // drawn for every frame.
                g.SmoothingMode = SmoothingMode.HighSpeed;
                g.InterpolationMode = InterpolationMode.Low;
                g.CompositingQuality = CompositingQuality.HighSpeed;
                // White shows wherever neither the animation frame nor the text covers the canvas.
                g.Clear(Color.White);
                int iPIDWdith = Convert.ToInt32(Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.Width * fAnimationScala);
                int iPIDHeight = Convert.ToInt32(Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.Height * fAnimationScala);


                int ntop = 0;
                int nleft = 0;

                // Length of one full scroll cycle: the text travels its own length plus the
                // display length, so it enters completely and leaves completely. Example: text 300
                // wide and display 100 wide give a horizontal cycle of 400 pixels.
                int iTxtiWidth = bpTEXT.Width + iPIDWdith;
                int iTxtiHeight = bpTEXT.Height + iPIDHeight;

                // RECTDIS is the destination on the canvas, and its width and height equal
                // iPIDWdith and iPIDHeight, so the visible window matches the sizes used in the
                // cycle lengths above.
                Rectangle RECTDIS = new Rectangle(Convert.ToInt32(Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.X * fAnimationScala),
                                                Convert.ToInt32(Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.Y * fAnimationScala),
                                                Convert.ToInt32(Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.Width * fAnimationScala),
                                                Convert.ToInt32(Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].RectDisplay.Height * fAnimationScala));
                // nleft and ntop are the text's offset inside RECTDIS; the source window later
                // starts at (-nleft, -ntop). A mov value outside 0 to 4 leaves both at 0, which is
                // the same as case 4.
                switch (mov)
                {
                    case 0:
                        // Right-to-left scroll. * and % bind tighter than -, so this is iPIDWdith
                        // - ((iPro*iFrame) % iTxtiWidth), which runs from iPIDWdith down to
                        // -bpTEXT.Width+1. Example: iPro 5, iFrame 10, cycle 400 and display 100
                        // give nleft 50, so the text's left edge appears 50 pixels inside the
                        // rectangle.
                        nleft = iPIDWdith - Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].iPro * iFrame % iTxtiWidth;
                        ntop = 0;
                        break;
                    case 1:
                        // Left-to-right scroll. It starts with nleft = -bpTEXT.Width (source x
                        // equals the text width, so the text sits just off the left side) and
                        // rises to iPIDWdith-1 before wrapping.
                        nleft = -bpTEXT.Width + Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].iPro * iFrame % iTxtiWidth;
                        ntop = 0;
                        break;
                    case 2:
                        // Bottom-to-top counterpart of case 0, using heights: ntop runs from
                        // iPIDHeight down to -bpTEXT.Height+1.
                        ntop = iPIDHeight - Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].iPro * iFrame % iTxtiHeight;
                        nleft = 0;
                        break;
                    case 3:
                        // Top-to-bottom counterpart of case 1: ntop runs from -bpTEXT.Height up to
                        // iPIDHeight-1.
                        ntop = -bpTEXT.Height + Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].iPro * iFrame % iTxtiHeight;
                        nleft = 0;
                        break;
                    // Static text: for every frame, the top-left of bpTEXT sits at the top-left of
                    // the display rectangle.
                    case 4:
                        ntop = 0;
                        nleft = 0;
                        break;
                }
                // The animation frame is drawn before the text so that the text lies over it.
                if (bAni)
                {
                    Bitmap bpPIC = null;
                    // There are two frame sources: TOL returns a frame already at text size, while
                    // fa's frame is resized below. The fa path reads frame (step+1) % Txticount
                    // rather than step % Txticount, so for the same iFrame the two sources pick
                    // indices one apart.
                    if (TOL != null)
                    {
                        bpPIC = TOL.ReadBitmapParam(Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].iPro * iFrame % Txticount, bpTEXT.Width, bpTEXT.Height);
                    }
                    else
                    {
                        Bitmap bpFrame = fa.getBitmap(iKey, (Common.NowParam.dicAniationList[iJieMu].DicAniList[iKey].iPro * iFrame + 1) % Txticount);//读动画
                        // Resizing to bpTEXT's size lets both images use the same -nleft/-ntop
                        // source window, so the animation scrolls in step with the text. Only the
                        // resized copy is drawn, so the original frame is disposed at once.
                        bpPIC = KiResizeImage(bpFrame, bpTEXT.Width, bpTEXT.Height);
                        bpFrame.Dispose();
                    }
                    // The source rectangle starts at (-nleft, -ntop) and is mapped onto RECTDIS;
                    // bpPIC is created on every call, so it is disposed right after this draw.
                    g.DrawImage(bpPIC, RECTDIS, -nleft, -ntop, RECTDIS.Width, RECTDIS.Height, GraphicsUnit.Pixel);
                    bpPIC.Dispose();
                }
                // Uses the same source window as the animation frame, so the text crop and the
                // animation crop line up pixel for pixel.
                g.DrawImage(bpTEXT, RECTDIS, -nleft, -ntop, RECTDIS.Width, RECTDIS.Height, GraphicsUnit.Pixel);
                // bpAnimation is drawn at full size over the whole canvas, on top of both cropped
                // layers.
                g.DrawImage(bpAnimation, 0, 0); //画边框
                g.Dispose();
                return dd;

            }
            catch (Exception ex)
            {
                // A failure yields null rather than a partly drawn frame, so callers check for
                // null.
                return null;
            }


        }
         /// <summary>
         /// Worker for listWorkCont1. Each pass sleeps 1 ms and then, if the queue has entries,
         /// exports exactly one head entry while holding a lock on the list. The entry's ikey and
         /// iZhen become the program index and frame index of every buffer built from its bitmap.
         /// </summary>
         private void SetListBitmap11()
         {
             // There is no exit condition; the loop runs until its thread is ended from outside.
             while (true)
             {
                 Thread.Sleep(1);
                 // Count is read before the lock is taken; the lock then serializes reading and
                 // removing the head with any other code that locks this same list object.
                 if (listWorkCont1.Count > 0)
                 {
                     // The lock is held for the whole export of the entry, so other code locking
                     // the list waits until this frame is finished.
                     lock (listWorkCont1)
                     {
                         Bitmap dicBp = null;
                         int ikey = -1;
                         Color[,] arrcb = null;
                         int iZhen = -1;
                         dicBp = listWorkCont1[0].dicBp;
                         ikey = listWorkCont1[0].ikey;
                         arrcb = listWorkCont1[0].arrcb;
                         iZhen = listWorkCont1[0].iZhen;
                         // An entry without a bitmap is dropped without export; continue leaves
                         // the lock and goes back to the sleep at the top of the loop.
                         if (dicBp == null)
                         {
                             if (listWorkCont1[0] != null)
                             {
                                 listWorkCont1.RemoveAt(0);
                             }
                             continue;
                         }
                         int dwidth = dicBp.Width;
                         int dheight = dicBp.Height;

                         Color colorgrb = Color.Empty;
                         System.Drawing.Imaging.BitmapData Iptr = null;

                         try
                         {
                             // Format24bppRgb stores 3 bytes per pixel in B, G, R memory order,
                             // which the three reads below rely on. Rows are Stride bytes apart,
                             // and Stride can exceed Width*3 because GDI+ pads each row to a
                             // multiple of 4 bytes.
                             Iptr = dicBp.LockBits(new Rectangle(0, 0, dicBp.Width, dicBp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                             unsafe
                             {

                                 byte* ptrbyte;
                                 ptrbyte = (byte*)Iptr.Scan0;

                                 int Iremain = Iptr.Stride - Iptr.Width * 3;
                                 // For each controller ic and each of its ports, one buffer is
                                 // built and appended to dicEp[ic], so a single queued bitmap
                                 // produces one Append per port.
                                 foreach (int ic in Common.NowParam.dicControlPortLine.Keys)
                                 {
                                     foreach (int iallprot in Common.NowParam.dicControlPortLine[ic].dicPortLine.Keys)
                                     {
                                         ExportDLL.FramAddr dic1 = new ExportDLL.FramAddr();
                                         try
                                         {
                                             // Port keys are treated as 1-based: port 1 becomes
                                             // channel 0.
                                             dic1.mProgramIndex = (uint)ikey;
                                             dic1.mChannlIndex = (uint)(iallprot - 1);
                                             dic1.mFrameIndex = (uint)iZhen;
                                         }
                                         catch (System.Exception ex)
                                         {
                                         }
                                         // Planar layout: three consecutive blocks of Count bytes,
                                         // filled from colorgrb.R, then G, then B. Example with 3
                                         // LEDs: length 9; LED 0 writes indices 0, 3 and 6, LED 1
                                         // writes 1, 4 and 7, and LED 2 writes 2, 5 and 8.
                                         byte[] bf1 = new byte[Common.NowParam.dicControlPortLine[ic].dicPortLine[iallprot].Count * 3];
                                         int Ibytepoint1 = (Common.NowParam.dicControlPortLine[ic].dicPortLine[iallprot].Count);//G
                                         int Ibytepoint2 = Ibytepoint1 * 2;//B
                                         int Ibytepoint3 = 0;
                                         // The order in which the port's list enumerates its LEDs
                                         // fixes each LED's position within every block.
                                         foreach (ClassLED l in Common.NowParam.dicControlPortLine[ic].dicPortLine[iallprot])
                                         {
                                             byte* bpr;
                                             // Address of the pixel under the LED centre: CenterY
                                             // rows of Stride bytes plus CenterX pixels of 3
                                             // bytes, counted from Scan0. Example: Stride 300 and
                                             // centre (10, 2) give byte offset 2*300 + 10*3 = 630.
                                             // Centres must lie inside the locked bitmap, because
                                             // the address is used as computed.
                                             bpr = (byte*)(Convert.ToInt32(l.CenterY) * Iptr.Stride + Convert.ToInt32(l.CenterX) * 3 + (int)ptrbyte);
                                             byte bprB = *bpr;
                                             byte bprG = *(byte*)((int)bpr + 1);
                                             byte bprR = *(byte*)((int)bpr + 2);
                                             colorgrb = Color.Empty;
                                             // Common.NowParam.RGB chooses which pixel channel
                                             // fills each output slot; for example "GRB" sends
                                             // green to the first block, red to the second and
                                             // blue to the third. A string that matches no case
                                             // leaves colorgrb as Color.Empty, so all three slots
                                             // read 0.
                                             switch (Common.NowParam.RGB)
                                             {
                                                 case "RGB":
                                                     colorgrb = Color.FromArgb(bprR, bprG, bprB);
                                                     break;
                                                 case "RBG":
                                                     colorgrb = Color.FromArgb(bprR, bprB, bprG);
                                                     break;
                                                 case "GRB":
                                                     colorgrb = Color.FromArgb(bprG, bprR, bprB);
                                                     break;
                                                 case "GBR":
                                                     colorgrb = Color.FromArgb(bprG, bprB, bprR);
                                                     break;
                                                 case "BRG":
                                                     colorgrb = Color.FromArgb(bprB, bprR, bprG);
                                                     break;
                                                 case "BGR":
                                                     colorgrb = Color.FromArgb(bprB, bprG, bprR);
                                                     break;
                                             }

                                             // Each slot goes through its own gamma table, indexed
                                             // by the reordered value (0 to 255). With "GRB", the
                                             // first block therefore holds gamaR[green], not
                                             // gamaR[red].
                                             bf1[Ibytepoint3++] = (byte)Common.NowParam.gamaR[colorgrb.R];
                                             bf1[Ibytepoint1++] = (byte)Common.NowParam.gamaG[colorgrb.G];
                                             bf1[Ibytepoint2++] = (byte)Common.NowParam.gamaB[colorgrb.B];
                                         }
                                         // dicEp must hold an entry for every controller key in
                                         // dicControlPortLine. A missing key throws, and the catch
                                         // drops the entry after any earlier ports of the frame
                                         // have already been appended.
                                         dicEp[ic].Append(dic1, bf1);
                                     }
                                 }
                             }
                             // The head entry is removed once the whole frame has been exported.
                             // If an exception occurs, the catch unlocks the bitmap and drops the
                             // entry, so later frames are not blocked.
                             dicBp.UnlockBits(Iptr);
                             if (listWorkCont1[0] != null)
                             {
                                 listWorkCont1.RemoveAt(0);
                             }
                         }
                         catch (Exception ex)
                         {
                             // Iptr is non-null only if LockBits succeeded, so the bitmap is
                             // unlocked only when it was actually locked.
                             if (Iptr != null)
                             {
                                 dicBp.UnlockBits(Iptr);
                             }
                             // The failed entry is dropped so the queue keeps moving; Append calls
                             // already made for earlier ports of this frame are not undone.
                             listWorkCont1.RemoveAt(0);
                         }
                     }
                 }
             }
         }
         /// <summary>
         /// Second worker, like SetListBitmap11 but draining listWorkCont2 and sleeping 2 ms per
         /// pass. Each worker has its own queue, and nothing here orders frames in one queue
         /// relative to frames in another.
         /// </summary>
         private void SetListBitmap12()
         {
             while (true)
             {
                 Thread.Sleep(2);
                 if (listWorkCont2.Count > 0)
                 {
                     lock (listWorkCont2)
                     {
                         Bitmap dicBp = null;
                         int ikey = -1;
                         Color[,] arrcb = null;
                         int iZhen = -1;
                         dicBp = listWorkCont2[0].dicBp;
                         ikey = listWorkCont2[0].ikey;
                         arrcb = listWorkCont2[0].arrcb;
                         iZhen = listWorkCont2[0].iZhen;
                         // As in the first worker, an entry with a null bitmap is removed
                         // unexported before any LockBits call.
                         if (dicBp == null)
                         {
                             if (listWorkCont2[0] != null)
                             {
                                 listWorkCont2.RemoveAt(0);
                             }
                             continue;
                         }
                         int dwidth = dicBp.Width;
                         int dheight = dicBp.Height;

                         Color colorgrb = Color.Empty;
                         System.Drawing.Imaging.BitmapData Iptr = null;

                         try
                         {
                             // Locked read-only as 24-bit B, G, R; the bits are unlocked on both
                             // the success path and the catch path.
                             Iptr = dicBp.LockBits(new Rectangle(0, 0, dicBp.Width, dicBp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                             unsafe
                             {

                                 byte* ptrbyte;
                                 ptrbyte = (byte*)Iptr.Scan0;

                                 int Iremain = Iptr.Stride - Iptr.Width * 3;
                                 // One Append per (controller, port) pair, keyed by controller in
                                 // dicEp.
                                 foreach (int ic in Common.NowParam.dicControlPortLine.Keys)
                                 {
                                     foreach (int iallprot in Common.NowParam.dicControlPortLine[ic].dicPortLine.Keys)
                                     {
                                         ExportDLL.FramAddr dic1 = new ExportDLL.FramAddr();
                                         try
                                         {
                                             dic1.mProgramIndex = (uint)ikey;
                                             // Port number minus one gives the zero-based channel
                                             // index stored in the frame address.
                                             dic1.mChannlIndex = (uint)(iallprot - 1);
                                             dic1.mFrameIndex = (uint)iZhen;
                                         }
                                         catch (System.Exception ex)
                                         {
                                         }
                                         // Same planar R-block, G-block, B-block layout as in
                                         // SetListBitmap11; the three cursors start at 0, Count
                                         // and 2*Count.
                                         byte[] bf1 = new byte[Common.NowParam.dicControlPortLine[ic].dicPortLine[iallprot].Count * 3];
                                         int Ibytepoint1 = (Common.NowParam.dicControlPortLine[ic].dicPortLine[iallprot].Count);//G
                                         int Ibytepoint2 = Ibytepoint1 * 2;//B
                                         int Ibytepoint3 = 0;
                                         foreach (ClassLED l in Common.NowParam.dicControlPortLine[ic].dicPortLine[iallprot])
                                         {
                                             byte* bpr;
                                             // Byte offset is CenterY*Stride + CenterX*3 from
                                             // Scan0, and the three bytes that follow are blue,
                                             // green, red.
                                             bpr = (byte*)(Convert.ToInt32(l.CenterY) * Iptr.Stride + Convert.ToInt32(l.CenterX) * 3 + (int)ptrbyte);
                                             byte bprB = *bpr;
                                             byte bprG = *(byte*)((int)bpr + 1);
                                             byte bprR = *(byte*)((int)bpr + 2);

                                             colorgrb = Color.Empty;
                                             // Remaps the pixel's channels according to
                                             // Common.NowParam.RGB; an unmatched string gives all
                                             // zeros.
                                             switch (Common.NowParam.RGB)
                                             {
                                                 case "RGB":
                                                     colorgrb = Color.FromArgb(bprR, bprG, bprB);
                                                     break;
                                                 case "RBG":
                                                     colorgrb = Color.FromArgb(bprR, bprB, bprG);
                                                     break;
                                                 case "GRB":
                                                     colorgrb = Color.FromArgb(bprG, bprR, bprB);
                                                     break;
                                                 case "GBR":
                                                     colorgrb = Color.FromArgb(bprG, bprB, bprR);
                                                     break;
                                                 case "BRG":
                                                     colorgrb = Color.FromArgb(bprB, bprR, bprG);
                                                     break;
                                                 case "BGR":
                                                     colorgrb = Color.FromArgb(bprB, bprG, bprR);
                                                     break;
                                             }

                                             // The per-slot gamma tables are indexed by 0 to 255
                                             // values taken from the remapped colour.
                                             bf1[Ibytepoint3++] = (byte)Common.NowParam.gamaR[colorgrb.R];
                                             bf1[Ibytepoint1++] = (byte)Common.NowParam.gamaG[colorgrb.G];
                                             bf1[Ibytepoint2++] = (byte)Common.NowParam.gamaB[colorgrb.B];
                                         }
                                         // The buffer is handed to the exporter of the same
                                         // controller whose ports were just read.
                                         dicEp[ic].Append(dic1, bf1);
                                     }
                                 }
                             }
                             dicBp.UnlockBits(Iptr);
                             // The head entry is removed after a successful export. If an
                             // exception occurs, the catch unlocks the bitmap and drops it.
                             if (listWorkCont2[0] != null)
                             {
                                 listWorkCont2.RemoveAt(0);
                             }
                         }
                         catch (Exception ex)
                         {
                             // LockBits may have failed, in which case Iptr is still null and
                             // there is nothing to unlock.
                             if (Iptr != null)
                             {
                                 dicBp.UnlockBits(Iptr);
                             }
                             // Dropping the head after a failure keeps one bad frame from stalling
                             // the rest of listWorkCont2.
                             listWorkCont2.RemoveAt(0);
                         }
                     }
                 }
             }
         }
         /// <summary>
         /// Third worker, like SetListBitmap11 but draining listWorkCont3 and sleeping 3 ms per
         /// pass. The entry's bitmap is sampled at every LED centre, and one buffer per port is
         /// appended to dicEp.
         /// </summary>
         private void SetListBitmap13()
         {
             while (true)
             {
                 Thread.Sleep(3);
                 if (listWorkCont3.Count > 0)
                 {
                     lock (listWorkCont3)
                     {
                         Bitmap dicBp = null;
                         int ikey = -1;
                         Color[,] arrcb = null;
                         int iZhen = -1;
                         dicBp = listWorkCont3[0].dicBp;
                         ikey = listWorkCont3[0].ikey;
                         arrcb = listWorkCont3[0].arrcb;
                         iZhen = listWorkCont3[0].iZhen;
                         // A null bitmap means there is nothing to sample; the entry is removed
                         // and the loop goes on.
                         if (dicBp == null)
                         {
                             if (listWorkCont3[0] != null)
                             {
                                 listWorkCont3.RemoveAt(0);
                             }
                             continue;
                         }
                         int dwidth = dicBp.Width;
                         int dheight = dicBp.Height;
                         Color colorgrb = Color.Empty;
                         int iNowRadiu = (int)listled[0].Radiu;
                         System.Drawing.Imaging.BitmapData Iptr = null;
                         try
                         {
                             // 24bppRgb lock: pixel bytes appear in memory as blue, green, red,
                             // and rows are Stride bytes apart.
                             Iptr = dicBp.LockBits(new Rectangle(0, 0, dicBp.Width, dicBp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                             unsafe
                             {

                                 byte* ptrbyte;
                                 ptrbyte = (byte*)Iptr.Scan0;

                                 int Iremain = Iptr.Stride - Iptr.Width * 3;
                                 // The controller and port dictionaries are walked in their
                                 // enumeration order, which sets the order of the Append calls.
                                 foreach (int ic in Common.NowParam.dicControlPortLine.Keys)
                                 {
                                     foreach (int iallprot in Common.NowParam.dicControlPortLine[ic].dicPortLine.Keys)
                                     {
                                         ExportDLL.FramAddr dic1 = new ExportDLL.FramAddr();
                                         try
                                         {
                                             dic1.mProgramIndex = (uint)ikey;
                                             // Channel index is the port key minus one, so ports
                                             // are expected to be numbered from 1.
                                             dic1.mChannlIndex = (uint)(iallprot - 1);
                                             dic1.mFrameIndex = (uint)iZhen;
                                         }
                                         catch (System.Exception ex)
                                         {
                                         }

                                         // Count*3 bytes: three planar blocks of Count bytes each,
                                         // with LED i written at i, Count+i and 2*Count+i.
                                         byte[] bf1 = new byte[Common.NowParam.dicControlPortLine[ic].dicPortLine[iallprot].Count * 3];
                                         int Ibytepoint1 = (Common.NowParam.dicControlPortLine[ic].dicPortLine[iallprot].Count);//G
                                         int Ibytepoint2 = Ibytepoint1 * 2;//B
                                         int Ibytepoint3 = 0;

                                         foreach (ClassLED l in Common.NowParam.dicControlPortLine[ic].dicPortLine[iallprot])
                                         {
                                             byte* bpr;
                                             // Pixel under the LED centre; for example, with
                                             // Stride 300, centre (0, 1) gives offset 300, the
                                             // first pixel of the second row.
                                             bpr = (byte*)(Convert.ToInt32(l.CenterY) * Iptr.Stride + Convert.ToInt32(l.CenterX) * 3 + (int)ptrbyte);
                                             byte bprB = *bpr;
                                             byte bprG = *(byte*)((int)bpr + 1);
                                             byte bprR = *(byte*)((int)bpr + 2);
                                             colorgrb = Color.Empty;
                                             // Channel order from Common.NowParam.RGB; "BGR", for
                                             // example, puts blue into the first block and red
                                             // into the third.
                                             switch (Common.NowParam.RGB)
                                             {
                                                 case "RGB":
                                                     colorgrb = Color.FromArgb(bprR, bprG, bprB);
                                                     break;
                                                 case "RBG":
                                                     colorgrb = Color.FromArgb(bprR, bprB, bprG);
                                                     break;
                                                 case "GRB":
                                                     colorgrb = Color.FromArgb(bprG, bprR, bprB);
                                                     break;
                                                 case "GBR":
                                                     colorgrb = Color.FromArgb(bprG, bprB, bprR);
                                                     break;
                                                 case "BRG":
                                                     colorgrb = Color.FromArgb(bprB, bprR, bprG);
                                                     break;
                                                 case "BGR":
                                                     colorgrb = Color.FromArgb(bprB, bprG, bprR);
                                                     break;
                                             }

                                             // Gamma tables are applied after the reorder, so each
                                             // table acts on output slots, not on the pixel's
                                             // original channels.
                                             bf1[Ibytepoint3++] = (byte)Common.NowParam.gamaR[colorgrb.R];
                                             bf1[Ibytepoint1++] = (byte)Common.NowParam.gamaG[colorgrb.G];
                                             bf1[Ibytepoint2++] = (byte)Common.NowParam.gamaB[colorgrb.B];
                                         }
                                         // Appended under program ikey, channel iallprot-1 and
                                         // frame iZhen taken from this queue entry.
                                         dicEp[ic].Append(dic1, bf1);
                                     }
                                 }
                             }
                             dicBp.UnlockBits(Iptr);
                             // The head entry is removed after a successful export. If an
                             // exception occurs, the catch unlocks the bitmap and drops it.
                             if (listWorkCont3[0] != null)
                             {
                                 listWorkCont3.RemoveAt(0);
                             }
                         }
                         catch (Exception ex)
                         {
                             // Unlock only if the lock was obtained, then drop the head entry so
                             // the queue advances.
                             if (Iptr != null)
                             {
                                 dicBp.UnlockBits(Iptr);
                             }
                             listWorkCont3.RemoveAt(0);
                         }
                     }
                 }
             }
         }
         /// <summary>
         /// Fourth worker, like SetListBitmap11 but draining listWorkCont4 and sleeping 2 ms per
         /// pass; it follows the same steps of lock, sample, remap, gamma and append for each port.
         /// </summary>
         private void SetListBitmap14()
         {
             while (true)
             {
                 Thread.Sleep(2);
                 if (listWorkCont4.Count > 0)
                 {
                     lock (listWorkCont4)
                     {
                         Bitmap dicBp = null;
                         int ikey = -1;
                         Color[,] arrcb = null;
                         int iZhen = -1;
                         dicBp = listWorkCont4[0].dicBp;
                         ikey = listWorkCont4[0].ikey;
                         arrcb = listWorkCont4[0].arrcb;
                         iZhen = listWorkCont4[0].iZhen;
                         // An entry without a bitmap is discarded, and no frame is exported for
                         // it.
                         if (dicBp == null)
                         {
                             if (listWorkCont4[0] != null)
                             {
                                 listWorkCont4.RemoveAt(0);
                             }
                             continue;
                         }
                         int dwidth = dicBp.Width;
                         int dheight = dicBp.Height;
                         Color colorgrb = Color.Empty;
                         System.Drawing.Imaging.BitmapData Iptr = null;
                         try
                         {
                             // Read-only 24-bit lock over the whole bitmap; unlocked after the
                             // loops or in the catch.
                             Iptr = dicBp.LockBits(new Rectangle(0, 0, dicBp.Width, dicBp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                             unsafe
                             {

                                 byte* ptrbyte;
                                 ptrbyte = (byte*)Iptr.Scan0;

                                 int Iremain = Iptr.Stride - Iptr.Width * 3;
                                 foreach (int ic in Common.NowParam.dicControlPortLine.Keys)
                                 {
                                     foreach (int iallprot in Common.NowParam.dicControlPortLine[ic].dicPortLine.Keys)
                                     {
                                         ExportDLL.FramAddr dic1 = new ExportDLL.FramAddr();
                                         try
                                         {
                                             // ikey and iZhen come from the head entry and are
                                             // shared by every port buffer built from this bitmap.
                                             dic1.mProgramIndex = (uint)ikey;
                                             dic1.mChannlIndex = (uint)(iallprot - 1);
                                             dic1.mFrameIndex = (uint)iZhen;
                                         }
                                         catch (System.Exception ex)
                                         {
                                         }
                                         // Planar buffer: with 2 LEDs the length is 6, and LED 0
                                         // writes 0, 2, 4 while LED 1 writes 1, 3, 5.
                                         byte[] bf1 = new byte[Common.NowParam.dicControlPortLine[ic].dicPortLine[iallprot].Count * 3];
                                         int Ibytepoint1 = (Common.NowParam.dicControlPortLine[ic].dicPortLine[iallprot].Count);//G
                                         int Ibytepoint2 = Ibytepoint1 * 2;//B
                                         int Ibytepoint3 = 0;
                                         foreach (ClassLED l in Common.NowParam.dicControlPortLine[ic].dicPortLine[iallprot])
                                         {
                                             byte* bpr;
                                             // Byte address of the LED's centre pixel; the first
                                             // byte is blue, then green, then red.
                                             bpr = (byte*)(Convert.ToInt32(l.CenterY) * Iptr.Stride + Convert.ToInt32(l.CenterX) * 3 + (int)ptrbyte);
                                             byte bprB = *bpr;
                                             byte bprG = *(byte*)((int)bpr + 1);
                                             byte bprR = *(byte*)((int)bpr + 2);

                                             colorgrb = Color.Empty;
                                             // Output slot order follows Common.NowParam.RGB; a
                                             // value matching no case yields zeros in all three
                                             // slots.
                                             switch (Common.NowParam.RGB)
                                             {
                                                 case "RGB":
                                                     colorgrb = Color.FromArgb(bprR, bprG, bprB);
                                                     break;
                                                 case "RBG":
                                                     colorgrb = Color.FromArgb(bprR, bprB, bprG);
                                                     break;
                                                 case "GRB":
                                                     colorgrb = Color.FromArgb(bprG, bprR, bprB);
                                                     break;
                                                 case "GBR":
                                                     colorgrb = Color.FromArgb(bprG, bprB, bprR);
                                                     break;
                                                 case "BRG":
                                                     colorgrb = Color.FromArgb(bprB, bprR, bprG);
                                                     break;
                                                 case "BGR":
                                                     colorgrb = Color.FromArgb(bprB, bprG, bprR);
                                                     break;
                                             }

                                             // Each slot is mapped through its own gamma table
                                             // before being stored in its block.
                                             bf1[Ibytepoint3++] = (byte)Common.NowParam.gamaR[colorgrb.R];
                                             bf1[Ibytepoint1++] = (byte)Common.NowParam.gamaG[colorgrb.G];
                                             bf1[Ibytepoint2++] = (byte)Common.NowParam.gamaB[colorgrb.B];
                                         }
                                         // One Append per port for this controller, all with the
                                         // same program and frame index.
                                         dicEp[ic].Append(dic1, bf1);
                                     }
                                 }
                             }
                             dicBp.UnlockBits(Iptr);
                             // The head entry is removed after a successful export. If an
                             // exception occurs, the catch unlocks the bitmap and drops it.
                             if (listWorkCont4[0] != null)
                             {
                                 listWorkCont4.RemoveAt(0);
                             }
                         }
                         catch (Exception ex)
                         {
                             // The bitmap is unlocked only when LockBits succeeded.
                             if (Iptr != null)
                             {
                                 dicBp.UnlockBits(Iptr);
                             }
                             // The failed head entry is removed so later entries in listWorkCont4
                             // can be processed.
                             listWorkCont4.RemoveAt(0);
                         }
                     }
                 }
             }
         }
    }
}
