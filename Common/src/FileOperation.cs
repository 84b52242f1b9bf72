/*
 * Wraps System.IO calls for appending lines, creating, deleting, copying, renaming and trimming
 * files, and reports success as a bool instead of throwing. Files are treated as
 * newline-terminated lines: insertFile appends content plus Environment.NewLine in UTF-8, and
 * BackoutFile rewrites a file without its last lines. The strFilePath folder is shared by
 * InsertFileAnimationTmp and CreateDXFTmp, which write animation.data and dxfTmp.dxf there.
 * ReadControl instead parses Control.data from the base directory itself into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
namespace Common
{
    public class FileOperation
    {
        //业务文件生成位置
        public string strFilePath = AppDomain.CurrentDomain.BaseDirectory + @"Tmp\";
        #region 插入数据到文件中
        /// <summary>
        /// 插入数据到文件中
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="content">插入内容</param>
        /// <returns></returns>
        public bool insertFile(string fileName, string content)
        {
            bool bRet = true;
            try
            {
                // A missing file is first created empty by CreateFile. If that fails, nothing is
                // written and false is returned.
                if (!File.Exists(fileName))
                {
                    //文件不存在则创建
                    if (CreateFile(fileName))
                    {
                        using (FileStream fs = new FileStream(fileName, FileMode.Append, FileAccess.Write))
                        {
                            // Each call writes one line: content "a|b" becomes the UTF-8 bytes of
                            // "a|b" followed by the platform newline, so repeated calls build a
                            // file with one record per line.
                            Byte[] data = System.Text.Encoding.UTF8.GetBytes(content + Environment.NewLine);
                            fs.Write(data, 0, data.Length);
                        }
                    }
                    else
                    {
                        bRet = false;
                    }
                }
                else
                {
                    using (FileStream fs = new FileStream(fileName, FileMode.Append, FileAccess.Write))
                    {
                        Byte[] data = System.Text.Encoding.UTF8.GetBytes(content + Environment.NewLine);
                        fs.Write(data, 0, data.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                bRet = false;
            }
            return bRet;
        }
        #endregion

        #region 创建文件
        /// <summary>
        /// 创建文件
        /// </summary>
        /// <param name="strFileName">文件名</param>
        /// <returns></returns>
        public bool CreateFile(string strFileName)
        {
            bool bRet = true;
            try
            {
                // FileMode.Create truncates an existing file to zero length, so calling this on a
                // file that holds data empties it.
                FileStream fs = new FileStream(strFileName, FileMode.Create);
                fs.Close();
            }
            catch (Exception ex)
            {
                bRet = false;
            }
            return bRet;
        }
        #endregion
        #region 删除文件
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="strFileName">删除文件</param>
        /// <returns></returns>
        public bool DeleteFile(string strFileName)
        {
            bool bRet = true;
            try
            {
                // A missing file counts as already deleted and returns true.
                if (!File.Exists(strFileName))
                {
                    return true;
                }
                File.Delete(strFileName);
            }
            catch (Exception ex)
            {
                bRet = false;
            }
            return bRet;
        }
        #endregion
        #region 拷贝文件
        /// <summary>
        /// 拷贝文件
        /// </summary>
        /// <param name="strFileName">原文件</param>
        /// <param name="strFilenameD">目标文件</param>
        /// <returns></returns>
        public bool CopyFile(string strFileName, string strFilenameD)
        {
            bool bRet = true;
            try
            {
                // A missing source returns false. File.Copy is called without overwrite, so an
                // existing destination throws, which the catch turns into false.
                if (!File.Exists(strFileName))
                {
                    return false;
                }
                File.Copy(strFileName, strFilenameD);
            }
            catch (Exception ex)
            {
                bRet = false;
            }
            return bRet;
        }
        #endregion
        #region 文件更名
        /// <summary>
        /// 文件更名
        /// </summary>
        /// <param name="strFileName">原文件名</param>
        /// <param name="strFileName2">更名后文件名</param>
        /// <returns></returns>
        public bool ReNameFile(string strFileName, string strFileName2)
        {
            bool bRet = true;
            try
            {
                // A missing source returns true without moving anything, so a true result does not
                // show that a rename took place.
                if (!File.Exists(strFileName))
                {
                    return true;
                }
                File.Move(strFileName, strFileName2);
            }
            catch (Exception ex)
            {
                bRet = false;
            }
            return bRet;
        }
        #endregion
        #region 文件回退
        /// <summary>
        /// 文件回退
        /// </summary>
        /// <param name="strFileName">文件名</param>
        /// <param name="iRet">回退行数</param>
        /// <returns></returns>
        public bool BackoutFile(string strFileName, int iRet)
        {
            bool bRet = true;
            try
            {
                // The whole file is read into memory before the truncating open. This order
                // matters, because truncating first would lose the lines.
                string[] strings = File.ReadAllLines(strFileName);
                FileStream myFs = new FileStream(strFileName, FileMode.Truncate, FileAccess.Write);
                StreamWriter sw = new StreamWriter(myFs);
                int iLen = Math.Max(0, strings.Length - Math.Max(0, iRet));
                for (int i = 0; i < iLen; i++)
                {
                    // Lines are rewritten through StreamWriter's default UTF-8 encoding, each
                    // ended with the platform newline.
                    sw.WriteLine(strings[i]);
                }
                sw.Close();
                myFs.Close();
            }
            catch (Exception ex)
            {
                bRet = false;
            }
            return bRet;
        }
        #endregion
        #region 保存动画播放片段文件
        /// <summary>
        /// 保存动画播放片段文件
        /// </summary>
        /// <param name="stringLine"></param>
        /// <returns></returns>
        public bool InsertFileAnimationTmp(string stringLine)
        {
            bool bRet = true;
            try
            {
                // Appends one line to animation.data in strFilePath. insertFile already returns
                // false on its own errors.
                bRet = insertFile(strFilePath + "animation.data", stringLine);
            }
            catch (Exception ex)
            {
                bRet = false;
            }
            return bRet;
        }
        #endregion
        #region 读取Control.data文件
        /// <summary>
        /// 读取Control.data文件
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string[]> ReadControl()
        {
            // Control.data is read from the base directory, not from strFilePath. A missing file
            // is created empty, so the loop reads nothing and an empty dictionary comes back.
            string filePath = AppDomain.CurrentDomain.BaseDirectory + "Control.data";
            if (!File.Exists(filePath))
            {
                CreateFile(filePath);
            }
            Dictionary<string, string[]> dic = new Dictionary<string, string[]>();
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // Decoded with Encoding.Default, not the UTF-8 that insertFile writes.
                    StreamReader sr = new StreamReader(fs, Encoding.Default);
                    while (sr.Peek() != -1)
                    {
                        string strLine = sr.ReadLine();

                        // Each line has the form key|v1|v2. For example, "A|1|2" maps "A" to
                        // ["1","2"], a line without '|' maps to an empty array, and an empty line
                        // maps "" to an empty array. A duplicate key makes Add throw, and the
                        // catch keeps only the entries read before it.
                        string[] strcontent = strLine.Split('|');
                        string[] strZb = new string[strcontent.Length - 1];
                        Array.Copy(strcontent, 1, strZb, 0, strcontent.Length - 1);
                        dic.Add(strcontent[0], strZb);
                    }
                }
            }
            catch (Exception ex)
            {
              
            }
            return dic;
        }
        #endregion
        #region 生成 DXF临时文件
        /// <summary>
        /// 生成 DXF临时文件
        /// </summary>
        /// <param name="strContent"></param>
        /// <returns></returns>
        public bool CreateDXFTmp(string strContent)
        {
            bool bRet = true;
            try
            {
                // FileMode.Create replaces any earlier dxfTmp.dxf, so only the latest content is
                // kept. It is written with StreamWriter's default UTF-8 encoding.
                using (FileStream fs = new FileStream(strFilePath + "dxfTmp.dxf", FileMode.Create, FileAccess.Write))
                {
                    StreamWriter sw = new StreamWriter(fs);
                    sw.Write(strContent);
                    sw.Flush();
                    sw.Close();
                }

            }
            catch (Exception ex)
            {
                bRet = false;
            }
            return bRet;
        }
        #endregion
    }
}
