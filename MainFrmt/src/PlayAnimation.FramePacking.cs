/*
 * Packs one rendered animation frame into per-port byte buffers for LED controllers. getBitmapData
 * takes a WorkBitmap, which carries the bitmap, the program key, the frame number and an optional
 * colour grid. For each LED mapped to a port of a controller in NowParam.dicControlPortLine, it
 * reads a colour from the locked 24bpp pixel data or, in dot-matrix mode, from the grid. There are
 * two layouts: a one-byte-per-LED layout, where consecutive LEDs supply the channels of one output
 * colour, and a full-colour layout, where each LED yields three or four bytes. Channels are
 * reordered by NowParam.RGB and NowParam.RGBW, cut off or scaled by brightness or gamma tables,
 * given a derived white channel for RGBW chips, and for most chips passed through shift_fun2,
 * which reverses and inverts a byte's bits. Each port buffer becomes a ClassFrame addressed by
 * program, channel and frame, and each controller's list is appended to dicEp under its key.
 */
using ExportDLL;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using Common;
using System;

namespace MainFrmt
{
    public partial class PlayAnimation
    {
        //导出
        public unsafe void getBitmapData(object wp)
        {
            // Packing is skipped entirely while playback is stopped; unlike the negative-key case
            // below, eventX is not signalled on this path.
            if (NowParam.bStopState)
            {
                return;
            }
            // Every exception raised below is caught and ignored, so a failure part way stops
            // packing for the rest of this frame, while controllers already appended to dicEp keep
            // their lists.
            try
            {
                // wp arrives as object, so a null or non-WorkBitmap argument leaves wrk null, the
                // next line throws, and the outer catch swallows it with nothing appended.
                WorkBitmap wrk = wp as WorkBitmap;
                // A negative program key is a signal rather than a frame: eventX is set and no
                // buffers are built for it.
                if (wrk.ikey < 0)
                {
                    eventX.Set();
                    return;
                }
                Bitmap dicBp = wrk.dicBp;
                // ikey and iZhen are copied into the address of every port buffer built for this
                // frame.
                int ikey1 = wrk.ikey;
                int iZhen = wrk.iZhen;
                int width = dicBp.Width;
                int height = dicBp.Height;
                Color color = Color.Empty;
                // arrcb is the colour grid used in dot-matrix mode; when it is null, the pixel
                // data is read instead even if bDianZhen is set.
                Color[,] arrcb = wrk.arrcb;
                // Locked as 24bpp, each pixel occupies three bytes stored blue, green, red, and
                // each row begins stride bytes after the previous one, which can be more than
                // width times three because of row padding.
                BitmapData bitmapdata = dicBp.LockBits(new Rectangle(0, 0, dicBp.Width, dicBp.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                try
                {
                // scan0 is valid only until UnlockBits runs in the finally block, and every
                // pointer read below is computed from it.
                byte* scan0 = (byte*)(void*)bitmapdata.Scan0;
                int stride = bitmapdata.Stride;
                int width1 = bitmapdata.Width;
                // For each controller key outdipid, one ClassFrame per port is collected in cas,
                // and the whole list is handed to dicEp once that controller's ports are done.
                foreach (int outdipid in NowParam.dicControlPortLine.Keys)
                {
                    List<ExportDLL.ClassFrame> cas = new List<ExportDLL.ClassFrame>();
                    foreach (int port in NowParam.dicControlPortLine[outdipid].dicPortLine.Keys)
                    {
                        // The address ties the buffer to the program (ikey), a zero-based channel
                        // and the frame number; port numbers start at 1, so port 1 becomes channel
                        // 0.
                        ExportDLL.FramAddr f = new ExportDLL.FramAddr();
                        // The casts sit in their own try block; if one fails, the remaining fields
                        // keep their defaults and the buffer is still built and sent.
                        try
                        {
                            f.mProgramIndex = (uint)ikey1;
                            f.mChannlIndex = (uint)(port - 1);
                            f.mFrameIndex = (uint)iZhen;
                        }
                        catch (Exception)
                        {
                        }
                        // This default of one byte per LED is replaced in both branches below
                        // before anything is written.
                        byte[] sendbuffer = new byte[NowParam.dicControlPortLine[outdipid].dicPortLine[port].Count];
                        // The controller's strValue is parsed as an integer port type; a
                        // non-numeric string throws and the outer catch drops the rest of the
                        // frame. Type 9 gets its own padded layout in the one-byte branch.
                        int portkind = Convert.ToInt32(NowParam.dicControlPortLine[outdipid].strValue);//点对点端口类型
                        // One-byte branch: each LED contributes a single byte, either the byte two
                        // past its pixel offset or the red component of its grid colour.
                        // Consecutive LEDs are grouped, so three of them (four for chip 11) make
                        // up one output colour.
                        if (NowParam.Export1to3||NowParam.iD12hMode==0)
                        {
                            if (portkind == 9)
                            {
                                // Type 9 buffers hold one byte per LED plus 96+136 more, leaving
                                // room for a leading gap of zero bytes and for the zero pairs
                                // inserted every 48 bytes.
                                sendbuffer = new byte[NowParam.dicControlPortLine[outdipid].dicPortLine[port].Count+96+136];
                            }
                            else
                            {
                                sendbuffer = new byte[NowParam.dicControlPortLine[outdipid].dicPortLine[port].Count];
                            }

                            // k is the write position in sendbuffer and a is the read position in
                            // the LED list; for type 9 writing starts at 49, so indexes 0 to 48
                            // stay zero.
                            int k = 0;
                            int a = 0;
                            if(portkind==9)
                            {
                                k = 49;
                            }
                            // Each pass consumes up to three LEDs: LED a becomes b2, the next two
                            // become b3 and b4 if they exist, and for chip 11 a fourth LED becomes
                            // the white value b1. With 7 LEDs and no chip 11, the groups are
                            // (0,1,2), (3,4,5) and (6,none,none), and the missing bytes stay 0.
                            while (a < NowParam.dicControlPortLine[outdipid].dicPortLine[port].Count)
                            {
                                byte b1 = 0;
                                byte b2 = 0;
                                byte b3 = 0;
                                byte b4 = 0;
                                ClassLED led = NowParam.dicControlPortLine[outdipid].dicPortLine[port][a];
                                if (bDianZhen && arrcb != null)
                                {
                                    // In dot-matrix mode, the LED's sequence number iSunXu is
                                    // split by iDianRow into the two grid indexes; with iDianRow
                                    // 10 and iSunXu 23, the colour comes from arrcb[3, 2]. Only
                                    // its red component is used in this branch.
                                    int cbkey = led.iSunXu;
                                    int cbRow = cbkey % NowParam.iDianRow;//列  - 宽
                                    int cbCol = cbkey / NowParam.iDianRow;//行  - 高
                                    Color cr = arrcb[cbRow, cbCol];
                                    b2 = cr.R;
                                }
                                else
                                {
                                    // The address is scan0 + iAniPointY*stride + iAniPointX, so
                                    // iAniPointX acts as a byte offset within the row rather than
                                    // a pixel index, and the value taken is the byte two beyond
                                    // it.
                                    byte* curpos = led.iAniPointY * stride + led.iAniPointX + scan0;
                                    b2 = *(curpos + 2);
                                }
                                a += 1;
                                // The second and third LEDs of a group are optional; when the list
                                // ends early, their bytes stay 0 but the group is still written.
                                if (a <= NowParam.dicControlPortLine[outdipid].dicPortLine[port].Count - 1)
                                {
                                    led = NowParam.dicControlPortLine[outdipid].dicPortLine[port][a];
                                    if (bDianZhen && arrcb != null)
                                    {
                                        int cbkey = led.iSunXu;
                                        int cbRow = cbkey % NowParam.iDianRow;//列  - 宽
                                        int cbCol = cbkey / NowParam.iDianRow;//行  - 高
                                        Color cr = arrcb[cbRow, cbCol];
                                        b3 = cr.R;
                                    }
                                    else
                                    {
                                        byte* curpos = led.iAniPointY * stride + led.iAniPointX + scan0;
                                        b3 = *(curpos + 2);
                                    }
                                }
                                a += 1;
                                if (a <= NowParam.dicControlPortLine[outdipid].dicPortLine[port].Count - 1)
                                {
                                    led = NowParam.dicControlPortLine[outdipid].dicPortLine[port][a];
                                    if (bDianZhen && arrcb != null)
                                    {
                                        int cbkey = led.iSunXu;
                                        int cbRow = cbkey % NowParam.iDianRow;//列  - 宽
                                        int cbCol = cbkey / NowParam.iDianRow;//行  - 高
                                        Color cr = arrcb[cbRow, cbCol];
                                        b4 = cr.R;
                                    }
                                    else
                                    {
                                        byte* curpos = led.iAniPointY * stride + led.iAniPointX + scan0;
                                        b4 = *(curpos + 2);
                                    }
                                }
                                // a now points past the group's third LED, and only chip 11 reads
                                // one more LED, as the white value.
                                a += 1;
                                if (NowParam.iChipID == 11)
                                {
                                    // For chip 11, a group is emitted only when all four LEDs
                                    // exist; if the list runs out before the fourth, the loop
                                    // breaks and the three bytes already read are dropped.
                                    if (a > NowParam.dicControlPortLine[outdipid].dicPortLine[port].Count - 1)
                                    {
                                        break;
                                    }
                                    led = NowParam.dicControlPortLine[outdipid].dicPortLine[port][a];
                                    if (bDianZhen && arrcb != null)
                                    {
                                        int cbkey = led.iSunXu;
                                        int cbRow = cbkey % NowParam.iDianRow;//列  - 宽
                                        int cbCol = cbkey / NowParam.iDianRow;//行  - 高
                                        Color cr = arrcb[cbRow, cbCol];
                                        b1 = cr.R;
                                    }
                                    else
                                    {
                                        byte* curpos = led.iAniPointY * stride + led.iAniPointX + scan0;
                                        b1 = *(curpos + 2);
                                    }
                                    a += 1;
                                }
                                // color1 stays Color.Empty, with all components 0, when
                                // NowParam.RGB is null or not one of the six orders, so the group
                                // is sent as black.
                                Color color1 = Color.Empty;
                                string str = NowParam.RGB;
                                string s = str;
                                if (str != null)
                                {
                                    // The group bytes are taken as channels in the order
                                    // NowParam.RGB names them; with "GRB", the first LED (b2) is
                                    // green, so color1 gets R=b3, G=b2, B=b4.
                                    switch (s)
                                    {
                                        case "RGB":
                                            color1 = Color.FromArgb(b2, b3, b4);
                                            break;
                                        case "RBG":
                                            color1 = Color.FromArgb(b2, b4, b3);
                                            break;
                                        case "GRB":
                                            color1 = Color.FromArgb(b3, b2, b4);
                                            break;
                                        case "GBR":
                                            color1 = Color.FromArgb(b3, b4, b2);
                                            break;
                                        case "BRG":
                                            color1 = Color.FromArgb(b4, b2, b3);
                                            break;
                                        case "BGR":
                                            color1 = Color.FromArgb(b4, b3, b2);
                                            break;
                                    }
                                }
                                byte r = color1.R;
                                byte g = color1.G;
                                byte b = color1.B;
                                byte w = b1;
                                // Values below 6 are forced to 0 in all four channels, so a byte
                                // of 5 is sent as 0 while 6 passes unchanged.
                                if (color1.R < 6)
                                {
                                    r = 0;
                                }
                                if (color1.G < 6)
                                {
                                    g = 0;
                                }
                                if (color1.B < 6)
                                {
                                    b = 0;
                                }
                                if (w < 6)
                                {
                                    w = 0;
                                }
                                // liangD is a brightness percentage applied after the cutoff.
                                // Convert.ToInt32 rounds half to even, so at liangD 50 a value of
                                // 255 becomes 127.5 and then 128, and 7 becomes 3.5 and then 4.
                                if (NowParam.liangD != 100)
                                {
                                    float fBrightness = NowParam.liangD / 100f;
                                    r = (byte)Convert.ToInt32(r * fBrightness);
                                    g = (byte)Convert.ToInt32(g * fBrightness);
                                    b = (byte)Convert.ToInt32(b * fBrightness);
                                    w = (byte)Convert.ToInt32(w * fBrightness);
                                }
                                

                                // Chip 11 writes four bytes per group in the order set by
                                // NowParam.RGBW, and a null or unrecognised RGBW leaves sRgb all
                                // zero. Traced per case: WXXX sends w,r,g,b; XWXX sends r,w,g,b;
                                // XXWX sends g,r,w,b; XXXW sends g,r,b,w.
                                if (NowParam.iChipID == 11)
                                {
                                    byte[] sRgb = new byte[4];
                                    str = NowParam.RGBW;
                                    s = str;
                                    if (str != null)
                                    {
                                        switch (s)
                                        {
                                            case "WXXX":
                                                sRgb[0] = w;
                                                sRgb[1] = r;
                                                sRgb[2] = g;
                                                sRgb[3] = b;
                                                break;
                                            case "XWXX":
                                                sRgb[0] = r;
                                                sRgb[1] = w;
                                                sRgb[2] = g;
                                                sRgb[3] = b;
                                                break;
                                            case "XXWX":
                                                sRgb[0] = g;
                                                sRgb[1] = r;
                                                sRgb[2] = w;
                                                sRgb[3] = b;
                                                break;
                                            case "XXXW":
                                                sRgb[0] = g;
                                                sRgb[1] = r;
                                                sRgb[2] = b;
                                                sRgb[3] = w;
                                                break;
                                        }
                                    }
                                    // Every byte goes through shift_fun2 before storage, so a w of
                                    // 0 is stored as 0xFF.
                                    sendbuffer[k++] = shift_fun2(sRgb[0]);
                                    sendbuffer[k++] = shift_fun2(sRgb[1]);
                                    sendbuffer[k++] = shift_fun2(sRgb[2]);
                                    sendbuffer[k++] = shift_fun2(sRgb[3]);

                                }
                                else if (portkind == 9)
                                {
                                    // Before each of r, g and b, two zero bytes are inserted when
                                    // (k+1) is a multiple of 48. Starting at k=49, colour fills 49
                                    // to 94, zeros go to 95 and 96, and colour resumes at 97, so
                                    // each later 48-byte block carries 46 colour bytes and two
                                    // zeros. Type 9 bytes skip shift_fun2.
                                    if ((k+1)% 48 ==0)
                                    {
                                        sendbuffer[k++] = 0;//第3个 fai070
                                        sendbuffer[k++] = 0;//第3个 fai070
                                    }
                                    // The bounds check guards only the colour byte itself; a
                                    // colour byte whose position falls past the end of the buffer
                                    // is not written.
                                    if (k <= (sendbuffer.Length - 1))
                                    {
                                        sendbuffer[k++] = r;
                                    }
                                    if ((k + 1) % 48 == 0)
                                    {
                                        sendbuffer[k++] = 0;//第3个 fai070
                                        sendbuffer[k++] = 0;//第3个 fai070
                                    }
                                    if (k <= (sendbuffer.Length - 1))
                                    {
                                        sendbuffer[k++] = g;
                                    }
                                    if ((k + 1) % 48 == 0)
                                    {
                                        sendbuffer[k++] = 0;//第3个 fai070
                                        sendbuffer[k++] = 0;//第3个 fai070
                                    }
                                    if (k <= (sendbuffer.Length - 1))
                                    {
                                        sendbuffer[k++] = b;
                                    }
                                }
                                else
                                {
                                    // Other chips in the one-byte branch write three reversed and
                                    // inverted bytes per group; unlike the full-colour branch, no
                                    // gamma table is applied here.
                                    sendbuffer[k++] = shift_fun2(r);
                                    sendbuffer[k++] = shift_fun2(g);
                                    sendbuffer[k++] = shift_fun2(b);
                                }

                            }

                        }
                        else
                        {
                            // Full-colour branch: each LED yields one colour from its own three
                            // pixel bytes or its grid cell. The buffer is three bytes per LED, or
                            // four when chip 11 or DMX mode 3 adds a white channel.
                            sendbuffer = new byte[NowParam.dicControlPortLine[outdipid].dicPortLine[port].Count * 3];
                            if (NowParam.iChipID == 11||NowParam.iDmxMode==3)
                            {
                                sendbuffer = new byte[NowParam.dicControlPortLine[outdipid].dicPortLine[port].Count * 4];
                            }
                            int k = 0;
                            
                            foreach (ClassLED led in NowParam.dicControlPortLine[outdipid].dicPortLine[port])
                            {
                                byte r=0;
                                byte g = 0;
                                byte b = 0;
                                
                                // In dot-matrix mode, all three components of the grid colour are
                                // used, with the same iSunXu split into grid indexes as in the
                                // one-byte branch.
                                if (bDianZhen && arrcb != null)
                                {
                                    int cbkey = led.iSunXu;
                                    int cbRow = cbkey % NowParam.iDianRow;//列  - 宽
                                    int cbCol = cbkey / NowParam.iDianRow;//行  - 高
                                    Color cr = arrcb[cbRow, cbCol];
                                    r = cr.R;
                                    g = cr.G;
                                    b = cr.B;
                                }
                                else
                                {
                                    // The three bytes starting at the LED's offset are read as
                                    // blue, green and red, matching the storage order of a 24bpp
                                    // locked bitmap.
                                    byte* curpos = led.iAniPointY * stride + led.iAniPointX + scan0;
                                    b = *curpos;
                                    g = *(curpos + 1);
                                    r = *(curpos + 2);
                                }
                                // As in the one-byte branch, a null or unknown RGB order leaves
                                // color1 black; otherwise the LED's r, g, b are permuted, so "BGR"
                                // makes color1.R the pixel's blue byte.
                                Color color1 = Color.Empty;
                                string str = NowParam.RGB;
                                string s = str;
                                if (str != null)
                                {
                                    switch (s)
                                    {
                                        case "RGB":
                                            color1 = Color.FromArgb(r, g, b);
                                            break;
                                        case "RBG":
                                            color1 = Color.FromArgb(r, b, g);
                                            break;
                                        case "GRB":
                                            color1 = Color.FromArgb(g, r, b);
                                            break;
                                        case "GBR":
                                            color1 = Color.FromArgb(g, b, r);
                                            break;
                                        case "BRG":
                                            color1 = Color.FromArgb(b, r, g);
                                            break;
                                        case "BGR":
                                            color1 = Color.FromArgb(b, g, r);
                                            break;
                                    }
                                }

                                // Chip ids 16 and above send gamma-corrected bytes without
                                // shift_fun2. With iDmxMode 3 they add a fourth, white byte
                                // derived by WMode; otherwise they send three bytes per LED. Each
                                // gamma table is indexed by the 0-255 channel value and its entry
                                // is cast to byte.
                                if (NowParam.iChipID >= 16)
                                {
                                    if (NowParam.iDmxMode == 3)
                                    {
                                        // White derivation works on the gamma-corrected values,
                                        // not on the raw pixel bytes.
                                        byte iR = (byte)NowParam.gamaR[color1.R];
                                        byte iG = (byte)NowParam.gamaG[color1.G];
                                        byte iB = (byte)NowParam.gamaB[color1.B];
                                        byte iW = 0;
                                        // WMode picks how the white byte is made: 0 leaves it 0, 1
                                        // moves everything to white by luma, 2 adds the fixed
                                        // WValue, and 3 converts only pure white. Modes 4 and 5
                                        // split a shared amount between white and the colour
                                        // channels. Any other value leaves W at 0 and RGB
                                        // unchanged.
                                        switch (NowParam.WMode)
                                        {
                                            case 0:
                                                iW = 0;
                                                break;
                                            case 1:
                                                // The luma weights 0.30, 0.59 and 0.11 sum to 1, so
                                                // W stays within 0-255; a gray of 100,100,100 gives
                                                // W 100, and the colour channels are then cleared.
                                                iW = (byte)Convert.ToInt16((0.30 * iR + 0.59 * iG + 0.11 * iB));
                                                iR = 0;
                                                iG = 0;
                                                iB = 0;
                                                break;
                                            case 2:
                                                // WValue is cast straight to byte, and the colour
                                                // channels are kept, so the white is added on top of
                                                // them.
                                                iW = (byte)NowParam.WValue;
                                                break;
                                            case 3:
                                                // Only an exact 255,255,255 after gamma is
                                                // converted; 255,255,254 stays colour-only with W 0.
                                                if (iR == 255 && iG == 255 && iB == 255)
                                                {
                                                    iR = 0;
                                                    iG = 0;
                                                    iB = 0;
                                                    iW = 255;
                                                }
                                                break;
                                            case 4:
                                                // Mode 4 sets W to the smallest channel and scales
                                                // each channel by 1 + min/max before subtracting W.
                                                // This keeps the largest channel unchanged and every
                                                // result between 0 and max. For 200,100,50 the ratio
                                                // is 0.25 and W is 50, giving R 200, G 75 and B
                                                // 12.5, rounded half to even to 12. Black (max 0) is
                                                // left as is, with W 0.
                                                int min = 255;
                                                int max = 0;
                                                if (iR > max)
                                                {
                                                    max = iR;
                                                }
                                                if (iG > max)
                                                {
                                                    max = iG;
                                                }
                                                if (iB > max)
                                                {
                                                    max = iB;
                                                }
                                                if (iR < min)
                                                {
                                                    min = iR;
                                                }
                                                if (iG < min)
                                                {
                                                    min = iG;
                                                }
                                                if (iB < min)
                                                {
                                                    min = iB;
                                                }
                                                if (max > 0)
                                                {
                                                    float fMinRatio = (float)min / max;
                                                    iW = (byte)min;
                                                    iR = (byte)Convert.ToInt32((float)((1.0 + fMinRatio) * iR - iW));
                                                    iG = (byte)Convert.ToInt32((float)((1.0 + fMinRatio) * iG - iW));
                                                    iB = (byte)Convert.ToInt32((float)((1.0 + fMinRatio) * iB - iW));
                                                }
                                                break;
                                            case 5:
                                                // Despite their names, mins ends up as the largest
                                                // channel and maxs as the smallest. If the smallest
                                                // is 254 or more, the colour becomes pure white 255.
                                                // Otherwise W is smallest*(smallest/largest), and
                                                // each channel is scaled by (largest+W)/largest and
                                                // then reduced by W.
                                                int maxs = 255;
                                                int mins = 0;
                                                if (iR > mins)
                                                {
                                                    mins = iR;
                                                }
                                                if (iG > mins)
                                                {
                                                    mins = iG;
                                                }
                                                if (iB > mins)
                                                {
                                                    mins = iB;
                                                }
                                                if (iR < maxs)
                                                {
                                                    maxs = iR;
                                                }
                                                if (iG < maxs)
                                                {
                                                    maxs = iG;
                                                }
                                                if (iB < maxs)
                                                {
                                                    maxs = iB;
                                                }
                                                if (mins > 0)
                                                {
                                                    if (maxs >= 254)
                                                    {
                                                        iW = 255;
                                                        iR = 0;
                                                        iG = 0;
                                                        iB = 0;
                                                    }
                                                    else
                                                    {
                                                        // Tracing 200,100,50: saturation (200-50)/200 is
                                                        // 0.75, W is 50*0.25=12.5, rounded to 12, and the
                                                        // scale is 212/200=1.06. So R becomes 212-12=200, G
                                                        // 106-12=94 and B 53-12=41, and the largest channel
                                                        // keeps its value.
                                                        float fSaturation = (float)(mins - maxs) / mins;
                                                        iW = (byte)Convert.ToInt32(maxs * (1.0f - fSaturation));
                                                        float fScale = (float)(mins + iW) / mins;
                                                        iR = (byte)Convert.ToInt32((float)((double)fScale * iR) - iW);
                                                        iG = (byte)Convert.ToInt32((float)((double)fScale * iG) - iW);
                                                        iB = (byte)Convert.ToInt32((float)((double)fScale * iB) - iW);
                                                    }
                                                }
                                                break;
                                        }
                                        // The four bytes follow NowParam.RGBW, which puts white
                                        // first, second, third or last, with R, G, B in that order
                                        // around it; a null or unknown value sends four zero
                                        // bytes.
                                        byte[] sRgb = new byte[4];
                                        str = NowParam.RGBW;
                                        s = str;
                                        if (str != null)
                                        {
                                            switch (s)
                                            {
                                                case "WXXX":
                                                    sRgb[0] = iW;
                                                    sRgb[1] = iR;
                                                    sRgb[2] = iG;
                                                    sRgb[3] = iB;
                                                    break;
                                                case "XWXX":
                                                    sRgb[0] = iR;
                                                    sRgb[1] = iW;
                                                    sRgb[2] = iG;
                                                    sRgb[3] = iB;
                                                    break;
                                                case "XXWX":
                                                    sRgb[0] = iR;
                                                    sRgb[1] = iG;
                                                    sRgb[2] = iW;
                                                    sRgb[3] = iB;
                                                    break;
                                                case "XXXW":
                                                    sRgb[0] = iR;
                                                    sRgb[1] = iG;
                                                    sRgb[2] = iB;
                                                    sRgb[3] = iW;
                                                    break;
                                            }
                                        }
                                        // Chips 16 and above store these four bytes as they are,
                                        // with no bit reversal.
                                        sendbuffer[k++] = sRgb[0];
                                        sendbuffer[k++] = sRgb[1];
                                        sendbuffer[k++] = sRgb[2];
                                        sendbuffer[k++] = sRgb[3];
                                    }
                                    else
                                    {
                                        // Three gamma-corrected bytes per LED, in the R, G, B
                                        // order of color1, with no bit reversal.
                                        sendbuffer[k++] = (byte)NowParam.gamaR[color1.R];
                                        sendbuffer[k++] = (byte)NowParam.gamaG[color1.G];
                                        sendbuffer[k++] = (byte)NowParam.gamaB[color1.B];
                                    }
                                }
                                else if (NowParam.iChipID == 11)
                                {
                                    // Chip 11 repeats the white derivation of the iDmxMode 3 path
                                    // above, with the same WModes and RGBW orders, but passes
                                    // every byte through shift_fun2. Its buffer holds four bytes
                                    // per LED whatever iDmxMode is.
                                    byte iR = (byte)NowParam.gamaR[color1.R];
                                    byte iG = (byte)NowParam.gamaG[color1.G];
                                    byte iB = (byte)NowParam.gamaB[color1.B];
                                    byte iW = 0;
                                    switch (NowParam.WMode)
                                    {
                                        case 0:
                                            iW = 0;
                                            break;
                                        case 1:
                                            iW = (byte)Convert.ToInt16((0.30 * iR + 0.59 * iG + 0.11 * iB));
                                            iR = 0;
                                            iG = 0;
                                            iB = 0;
                                            break;
                                        case 2:
                                            iW = (byte)NowParam.WValue;
                                            break;
                                        case 3:
                                            if (iR == 255 && iG == 255 && iB == 255)
                                            {
                                                iR = 0;
                                                iG = 0;
                                                iB = 0;
                                                iW = 255;
                                            }
                                            break;
                                        case 4:
                                            int min = 255;
                                            int max = 0;
                                            if (iR > max)
                                            {
                                                max = iR;
                                            }
                                            if (iG > max)
                                            {
                                                max = iG;
                                            }
                                            if (iB > max)
                                            {
                                                max = iB;
                                            }
                                            if (iR < min)
                                            {
                                                min = iR;
                                            }
                                            if (iG < min)
                                            {
                                                min = iG;
                                            }
                                            if (iB < min)
                                            {
                                                min = iB;
                                            }
                                            if (max > 0)
                                            {
                                                float fMinRatio = (float)min / max;
                                                iW = (byte)min;
                                                iR = (byte)Convert.ToInt32((float)((1.0 + fMinRatio) * iR - iW));
                                                iG = (byte)Convert.ToInt32((float)((1.0 + fMinRatio) * iG - iW));
                                                iB = (byte)Convert.ToInt32((float)((1.0 + fMinRatio) * iB - iW));
                                            }
                                            break;
                                        case 5:
                                            int maxs = 255;
                                            int mins = 0;
                                            if (iR > mins)
                                            {
                                                mins = iR;
                                            }
                                            if (iG > mins)
                                            {
                                                mins = iG;
                                            }
                                            if (iB > mins)
                                            {
                                                mins = iB;
                                            }
                                            if (iR < maxs)
                                            {
                                                maxs = iR;
                                            }
                                            if (iG < maxs)
                                            {
                                                maxs = iG;
                                            }
                                            if (iB < maxs)
                                            {
                                                maxs = iB;
                                            }
                                            if (mins > 0)
                                            {
                                                if (maxs >= 254)
                                                {
                                                    iW = 255;
                                                    iR = 0;
                                                    iG = 0;
                                                    iB = 0;
                                                }
                                                else
                                                {
                                                    float fSaturation = (float)(mins - maxs) / mins;
                                                    iW = (byte)Convert.ToInt32(maxs * (1.0f - fSaturation));
                                                    float fScale = (float)(mins + iW) / mins;
                                                    iR = (byte)Convert.ToInt32((float)((double)fScale * iR) - iW);
                                                    iG = (byte)Convert.ToInt32((float)((double)fScale * iG) - iW);
                                                    iB = (byte)Convert.ToInt32((float)((double)fScale * iB) - iW);
                                                }
                                            }
                                            break;
                                    }
                                    byte[] sRgb = new byte[4];
                                    str = NowParam.RGBW;
                                    s = str;
                                    if (str != null)
                                    {
                                        switch (s)
                                        {
                                            case "WXXX":
                                                sRgb[0] = iW;
                                                sRgb[1] = iR;
                                                sRgb[2] = iG;
                                                sRgb[3] = iB;
                                                break;
                                            case "XWXX":
                                                sRgb[0] = iR;
                                                sRgb[1] = iW;
                                                sRgb[2] = iG;
                                                sRgb[3] = iB;
                                                break;
                                            case "XXWX":
                                                sRgb[0] = iR;
                                                sRgb[1] = iG;
                                                sRgb[2] = iW;
                                                sRgb[3] = iB;
                                                break;
                                            case "XXXW":
                                                sRgb[0] = iR;
                                                sRgb[1] = iG;
                                                sRgb[2] = iB;
                                                sRgb[3] = iW;
                                                break;
                                        }
                                    }
                                    // After reversal and inversion, an iW of 255 is stored as 0x00
                                    // and an iW of 0 as 0xFF.
                                    sendbuffer[k++] = shift_fun2(sRgb[0]);
                                    sendbuffer[k++] = shift_fun2(sRgb[1]);
                                    sendbuffer[k++] = shift_fun2(sRgb[2]);
                                    sendbuffer[k++] = shift_fun2(sRgb[3]);
                                }
                                else
                                {
                                    // This path looks up each channel in its own gamma table.
                                    sendbuffer[k++] = shift_fun2((byte)NowParam.gamaR[color1.R]);
                                    sendbuffer[k++] = shift_fun2((byte)NowParam.gamaG[color1.G]);
                                    sendbuffer[k++] = shift_fun2((byte)NowParam.gamaB[color1.B]);
                                }

                            }
                        }
                        // The finished buffer is wrapped with its address, and ports are added to
                        // cas in the order dicPortLine enumerates them.
                        ExportDLL.ClassFrame fx = new ExportDLL.ClassFrame();
                        fx.fr = f;
                        fx.data = sendbuffer;
                        cas.Add(fx);
                    }
                    // Each controller's list is appended in one call after all its ports are
                    // packed, so a controller's buffers for this frame arrive together.
                    dicEp[outdipid].Append(cas);
                }
                }
                finally
                {
                // Unlocking happens once the loops have finished or failed, because scan0 is
                // read throughout the loops.
                dicBp.UnlockBits(bitmapdata);
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Reverses the bit order of a byte by swapping nibbles, then bit pairs, then single bits,
        /// and finally inverts every bit. For 0x03, the reversal gives 0xC0 and the inversion 0x3F;
        /// 0xF0 reverses to 0x0F and inverts back to 0xF0.
        /// </summary>
        private byte shift_fun2(byte data1)
        {
            byte c = data1;
            // Swap the high and low nibbles, so 0x12 becomes 0x21; the byte cast drops the bits
            // shifted above bit 7.
            c = (byte)((c << 4) | (c >> 4));
            // Within each nibble, swap its two bit pairs using the masks 0xCC and 0x33.
            c = (byte)((c << 2) & 0xCC | (c >> 2) & 0x33);
            // Swap neighbouring bits using the masks 0xAA and 0x55, which completes the reversal.
            c = (byte)((c << 1) & 0xAA | (c >> 1) & 0x55);
            // Invert all bits; the byte cast is needed because ~ applied to a byte yields an int.
            c = (byte)(~c);
            return c;
        }
    }
}
