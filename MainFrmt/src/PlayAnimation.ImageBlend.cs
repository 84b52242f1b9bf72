/*
 * Builds frame bitmaps for playback. Two helpers stack an array of layers onto a 32-bit ARGB
 * canvas the size of layer 0: the first draws each layer at its own size, the second stretches it.
 * The third method builds a 24-bit image from per-lamp colours, placing each colour at the lamp's
 * sample point found in NowParam.dicControlPortLine. It then hands that image to getBitmapData as
 * an ordinary frame. An exception anywhere in that method ends it silently, without rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Common;

namespace MainFrmt
{
    public partial class PlayAnimation
    {
        /// <summary>
        /// 图片缩放（最近邻，保持每个灯的像素块边缘清晰），失败返回null
        /// </summary>
        Bitmap KiResizeImage(Image bmp, int newW, int newH)
        {
            // The work is delegated to NowParam, so the scaling behaviour and any null result come
            // from there.
            return NowParam.KiResizeImage(bmp, newW, newH);
        }

        /// <summary>
        /// 图层合成：第0层在最下面，后面的依次按透明度叠在上面，各层按原大小画在(0,0)
        /// </summary>
        Bitmap BlendImage1(Bitmap[] bps)
        {
            // The canvas size comes from layer 0, so an empty array throws here.
            Bitmap bp = new Bitmap(bps[0].Width, bps[0].Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bp))
            {
                g.CompositingMode = CompositingMode.SourceOver;
                g.CompositingQuality = CompositingQuality.HighSpeed;
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                for (int i = 0; i < bps.Length; i++)
                {
                    // Layers larger than layer 0 are clipped, and smaller ones cover only the
                    // top-left corner.
                    g.DrawImageUnscaled(bps[i], 0, 0);
                }
            }
            return bp;
        }

        /// <summary>
        /// 图层合成：第0层在最下面，后面的依次按透明度叠在上面，各层拉伸到第0层的大小
        /// </summary>
        Bitmap BlendImage2(Bitmap[] bps)
        {
            Bitmap bp = new Bitmap(bps[0].Width, bps[0].Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bp))
            {
                g.CompositingMode = CompositingMode.SourceOver;
                g.CompositingQuality = CompositingQuality.HighSpeed;
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                // Half-pixel offset lines up source and target pixel centres, so nearest-neighbour
                // stretching does not shift the image by half a pixel.
                g.PixelOffsetMode = PixelOffsetMode.Half;
                for (int i = 0; i < bps.Length; i++)
                {
                    g.DrawImage(bps[i], 0, 0, bp.Width, bp.Height);
                }
            }
            return bp;
        }

        /// <summary>
        /// 统一色模式导出一帧：按灯序号(iSunXu)把cbarr里的颜色画到各灯的取样点上，再按普通帧打包输出
        /// </summary>
        public unsafe void getBitmapDataColorFull(object wp)
        {
            try
            {
                WorkBitmap wrk = wp as WorkBitmap;
                int width = 1;
                int height = 1;
                foreach (LedLineInfo li in NowParam.dicControlPortLine.Values)
                {
                    foreach (List<ClassLED> lines in li.dicPortLine.Values)
                    {
                        foreach (ClassLED led in lines)
                        {
                            // iAniPointX is a byte offset at 3 bytes per pixel, so it is divided
                            // by 3 to get the pixel column. For example, offset 9 is pixel 3,
                            // which needs a width of at least 4.
                            width = Math.Max(width, led.iAniPointX / 3 + 1);
                            height = Math.Max(height, led.iAniPointY + 1);
                        }
                    }
                }
                Bitmap bp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                // Rows are padded to the stride: a width of 5 pixels gives 15 bytes, padded to 16.
                // Addresses therefore use stride, not width times 3.
                BitmapData bitmapdata = bp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                byte* scan0 = (byte*)(void*)bitmapdata.Scan0;
                int stride = bitmapdata.Stride;
                foreach (LedLineInfo li in NowParam.dicControlPortLine.Values)
                {
                    foreach (List<ClassLED> lines in li.dicPortLine.Values)
                    {
                        foreach (ClassLED led in lines)
                        {
                            Color cr;
                            // Negative points, a missing colour table and lamps with no colour
                            // entry are skipped and leave that pixel untouched.
                            if (led.iAniPointX < 0 || led.iAniPointY < 0 || wrk.cbarr == null || !wrk.cbarr.TryGetValue(led.iSunXu, out cr))
                            {
                                continue;
                            }
                            // 24位图每个像素按 B、G、R 存放，iAniPointX 已是字节偏移
                            byte* curpos = scan0 + led.iAniPointY * stride + led.iAniPointX;
                            *curpos = cr.B;
                            *(curpos + 1) = cr.G;
                            *(curpos + 2) = cr.R;
                        }
                    }
                }
                // The bits must be unlocked before getBitmapData can read the bitmap.
                bp.UnlockBits(bitmapdata);

                WorkBitmap wb = new WorkBitmap();
                wb.dicBp = bp;
                wb.iZhen = wrk.iZhen;
                wb.ikey = wrk.ikey;
                getBitmapData(wb);
                // The bitmap is disposed as soon as getBitmapData returns, so that call must not
                // keep a reference to it.
                bp.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}
