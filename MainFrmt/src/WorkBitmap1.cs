/*
 * Bundles a two-dimensional Color grid with two integer counters.
 */
namespace MainFrmt
{
    public class WorkBitmap1
    {
        public System.Drawing.Color[,] arrcb;
        public int iZhen;
        public int iCount;
    }

}
