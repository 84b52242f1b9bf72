/*
 * Holds three color bytes, with the fields laid out blue, green, red.
 */
namespace MainFrmt
{
    public struct Pixel
    {
        public byte B;
        public byte G;
        public byte R;
    }
    
}
