/*
 * Saves and loads lists of ClassLED centre points as plain-text files named after a given string,
 * with extension .mz, in an MZ folder under the application base directory. Each line of a file
 * holds one point as "X-Y". WriteBin overwrites a file with the points, and WriteBinNew only
 * creates an empty file that must not exist yet. ReadBin parses the lines back into ClassLED
 * objects and chains them as a doubly linked list with a head flag. ReadBinZero parses the same
 * lines and shifts the points so that the smallest X and Y become 0. DelBin removes a file.
 */
using Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
namespace MainFrmt.Mokuai
{
    public class ClassBin
    {
        /// <summary>
        /// FileMode.Create truncates any existing file of that name. Any exception, such as an
        /// invalid name, gives false with no message.
        /// </summary>
        public bool WriteBin(List<ClassLED> _list, string strname)
        {
            try
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "MZ"))
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "MZ");
                    directoryInfo.Create();
                }
                FileStream fileStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "MZ\\" + strname + ".mz", FileMode.Create, FileAccess.Write);
                StreamWriter streamWriter = new StreamWriter(fileStream);
                foreach (ClassLED current in _list)
                {
                    // Format matches what the readers expect: one "CenterX-CenterY" line per LED,
                    // split on '-' when read back.
                    streamWriter.WriteLine("{0}-{1}", current.CenterX, current.CenterY);
                }
                streamWriter.Close();
                fileStream.Close();
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// FileMode.CreateNew throws if the file already exists; the catch shows the exception text
        /// and returns false, so an existing layout is never overwritten here.
        /// </summary>
        public bool WriteBinNew(string strname)
        {
            try
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "MZ"))
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "MZ");
                    directoryInfo.Create();
                }
                FileStream fileStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "MZ\\" + strname + ".mz", FileMode.CreateNew);
                fileStream.Close();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return false;
        }
        public List<ClassLED> ReadBin(string strname)
        {
            List<ClassLED> list = new List<ClassLED>();
            // A missing MZ folder gives an empty list. A missing file inside an existing folder is
            // created empty by OpenOrCreate.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "MZ"))
            {
                return list;
            }
            FileStream fileStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "MZ\\" + strname + ".mz", FileMode.OpenOrCreate);
            StreamReader streamReader = new StreamReader(fileStream);
            try
            {
                while (streamReader.Peek() != -1)
                {
                    string text = streamReader.ReadLine();
                    // Blank lines are skipped; a line without a '-' or with non-numeric parts
                    // throws, and the catch returns only the points parsed before it, unlinked.
                    if (text.Length > 0)
                    {
                        string[] arrXY = text.Split(new char[]
                        {
                            '-'
                        });
                        ClassLED classLED = new ClassLED();
                        classLED.CenterX = Convert.ToInt32(arrXY[0].Trim());
                        classLED.CenterY = Convert.ToInt32(arrXY[1].Trim());
                        list.Add(classLED);
                    }
                }
                // An empty file makes list[0] throw, and the catch then returns the empty list.
                // Otherwise the first point is marked as head and neighbours are linked both ways;
                // for three points, 0.next is 1, 1.previous is 0, 1.next is 2 and 2.previous is 1.
                list[0].bHead = true;
                for (int i = 1; i < list.Count; i++)
                {
                    list[i - 1].next = list[i];
                    list[i].previous = list[i - 1];
                }
                streamReader.Close();
                fileStream.Close();
            }
            catch (Exception)
            {
                streamReader.Close();
                fileStream.Close();
            }
            return list;
        }
        // 无间距读取
        public List<ClassLED> ReadBinZero(string strname)
        {
            List<ClassLED> list = new List<ClassLED>();
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "MZ"))
            {
                return list;
            }
            FileStream fileStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "MZ\\" + strname + ".mz", FileMode.OpenOrCreate);
            StreamReader streamReader = new StreamReader(fileStream);
            try
            {
                while (streamReader.Peek() != -1)
                {
                    string text = streamReader.ReadLine();
                    if (text.Length > 0)
                    {
                        string[] arrXY = text.Split(new char[]
                        {
                            '-'
                        });
                        ClassLED classLED = new ClassLED();
                        classLED.CenterX = Convert.ToInt32(arrXY[0].Trim());
                        classLED.CenterY = Convert.ToInt32(arrXY[1].Trim());
                        list.Add(classLED);
                    }
                }

                // Minimums start at int.MaxValue, so the first point always replaces them.
                int iminX = int.MaxValue;
                int iminY = int.MaxValue;
                foreach (var item in list)
                {
                    if(item.CenterX < iminX)
                    {
                        iminX = (int)item.CenterX;
                    }
                    if(item.CenterY < iminY)
                    {
                        iminY = (int)item.CenterY;
                    }
                }

                

                // Only the head flag is set here; next and previous are left unlinked, unlike in
                // ReadBin.
                list[0].bHead = true;
                for (int i = 0; i < list.Count; i++)
                {
                    // Shifts each point by the minimums, so the bounding box starts at 0,0; for
                    // example, points (5,7) and (8,3) have minimum X 5 and minimum Y 3 and become
                    // (0,4) and (3,0).
                    list[i].CenterX = list[i].CenterX - iminX;
                    list[i].CenterY = list[i].CenterY - iminY;
                }
                streamReader.Close();
                fileStream.Close();
            }
            catch (Exception)
            {
                streamReader.Close();
                fileStream.Close();
            }
            return list;
        }
        /// <summary>
        /// File.Delete does not throw for a file that does not exist, so that case returns true;
        /// false comes only from an exception such as an invalid path or denied access.
        /// </summary>
        public bool DelBin(string strname)
        {
            try
            {
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "MZ\\" + strname + ".mz");
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
