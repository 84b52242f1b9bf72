/*
 * Text label record holding port, start position, height, content and control ID; -1 marks unset
 * numbers.
 */
namespace Common
{
    public class ClassText
    {
        public int iPort;//端口号
        public float startX = -1;//x坐标

        public float startY = -1;//y坐标 

        public float Height = -1;//高度 
        public string strContent = "";//内容
        public int iControlID = -1;
    }
}
