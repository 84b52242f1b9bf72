// Stand-in for the outside library netDxf: only AciColor, the AutoCAD Color Index (ACI) to RGB
// mapping that the program uses (netDxf.AciColor.FromCadIndex(short).ToColor()).
using System;
using System.Drawing;

namespace netDxf
{
    /// <summary>
    /// AutoCAD 颜色索引 (ACI)：0 = ByBlock，256 = ByLayer，1..255 为调色板颜色。
    /// </summary>
    public class AciColor
    {
        private static readonly Color[] IndexRgb = BuildTable();

        private readonly short index;

        private AciColor(short index)
        {
            this.index = index;
        }

        /// <summary>
        /// Colour from an ACI index; accepted values are 0 (ByBlock) to 256 (ByLayer).
        /// </summary>
        public static AciColor FromCadIndex(short index)
        {
            if (index < 0 || index > 256)
            {
                throw new ArgumentOutOfRangeException("index", index, "Accepted color index values range from 0 to 256.");
            }
            return new AciColor(index);
        }

        /// <summary>
        /// RGB value of the index. ByBlock (0) and ByLayer (256) give white.
        /// </summary>
        public Color ToColor()
        {
            if (index < 1 || index > 255)
            {
                return Color.White;
            }
            return IndexRgb[index];
        }

        // The standard ACI palette:
        //   1..9     fixed colours;
        //   10..249  24 hues in 15° steps (index / 10 - 1), each with 5 brightness levels
        //            (255, 204, 153, 127, 76); even index = full saturation, odd index = half
        //            saturation (each channel between V/2 and V);
        //   250..255 greys from 51 to 255.
        private static Color[] BuildTable()
        {
            Color[] t = new Color[256];
            t[0] = Color.FromArgb(0, 0, 0);
            t[1] = Color.FromArgb(255, 0, 0);
            t[2] = Color.FromArgb(255, 255, 0);
            t[3] = Color.FromArgb(0, 255, 0);
            t[4] = Color.FromArgb(0, 255, 255);
            t[5] = Color.FromArgb(0, 0, 255);
            t[6] = Color.FromArgb(255, 0, 255);
            t[7] = Color.FromArgb(255, 255, 255);
            t[8] = Color.FromArgb(128, 128, 128);
            t[9] = Color.FromArgb(192, 192, 192);

            int[] levels = { 255, 204, 153, 127, 76 };
            for (int i = 10; i < 250; i++)
            {
                double hue = (i / 10 - 1) * 15.0;
                double v = levels[(i % 10) / 2];
                bool half = (i % 2) == 1;

                // Full-saturation HSV channel fractions for this hue.
                double r, g, b;
                double h = hue / 60.0;
                int sector = (int)Math.Floor(h);
                double f = h - sector;
                switch (sector)
                {
                    case 0: r = 1; g = f; b = 0; break;
                    case 1: r = 1 - f; g = 1; b = 0; break;
                    case 2: r = 0; g = 1; b = f; break;
                    case 3: r = 0; g = 1 - f; b = 1; break;
                    case 4: r = f; g = 0; b = 1; break;
                    default: r = 1; g = 0; b = 1 - f; break;
                }
                if (half)
                {
                    r = 0.5 + r / 2;
                    g = 0.5 + g / 2;
                    b = 0.5 + b / 2;
                }
                t[i] = Color.FromArgb((int)(v * r), (int)(v * g), (int)(v * b));
            }

            for (int i = 250; i < 256; i++)
            {
                int grey = (int)(51 + (i - 250) * 40.8);
                t[i] = Color.FromArgb(grey, grey, grey);
            }
            return t;
        }
    }
}
