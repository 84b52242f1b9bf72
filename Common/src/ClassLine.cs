namespace Common
{
    public class ClassLine
    {
        public bool bRed = false;//是否为红色
        public bool bLine=false;//是否为线条；
        /// <summary>
        /// Endpoints start at -1 until assigned.
        /// </summary>
        public float startX = -1;//x坐标

        public float startY = -1;//y坐标 

        public float endX = -1;//x中间坐标

        public float endY = -1; //y中间坐标
        public int iPort;//该线条端口号
        public int iControlID = -1;
    }
}
