/*
 * Builds a binary export file through a producer/consumer queue. Each Append overload turns a
 * parameter set or frame data into a byte record whose last byte is a tag, and adds it to a shared
 * list under a lock. A foreground thread started by the constructor takes the records in order and
 * seeks for some tags: the controller block goes to 0, LED parameters to 160 and the program table
 * to 512. It writes everything except the tag byte, and for frame and frame-parameter records it
 * notes where they landed. On the end record it writes those positions back into the program table
 * and the frame-parameter tables, closes the file and raises ExportEndEvent or ErrorEndEvent, so
 * ExportEnd must be queued last.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using Common;

namespace ExportDLL
{
    /// <summary>
    /// One queued record. data holds the bytes to write plus a trailing tag byte, which WritOut
    /// reads to choose a position and then drops. fr and ZhenCount carry program index and frame
    /// count for frame-parameter records, and list carries one FramAddr per piece of a batched
    /// frame record.
    /// </summary>
    public class ClassFrame
    {
        public FramAddr fr;
        public byte[] data;
        public bool bFirst;
        public int addLen=0;
        public int ZhenCount;
        public List<FramAddr> list = new List<FramAddr>();
    }

    /// <summary>
    /// File position of one written frame piece, kept until the end record so GetNextFrameParam can
    /// store it in the matching frame-parameter slot.
    /// </summary>
    public class ClassData
    {
        public bool bOK;
        public long Add;
        public FramAddr fr;
    }

    public class ClassEnd
    {

        public byte[] data1;
        public byte[] data2;
        public byte[] data3;
        public byte[] data4;
        public byte[] data5;
        public byte[] data6;
        public byte[] data7;
        public byte[] data8;

    }
    /// <summary>
    /// Controller settings serialized by Export.Append(ClassCtrl) into the 512-byte block at the
    /// start of the file; the byte order there follows that method, not the declaration order here.
    /// </summary>
    public class ClassCtrl
    {
        public byte CtrlName;
        public byte ComEn;
        public byte CtrlID = (byte)0;
        public byte mLedType;

        public byte channelcount = 0;

        public byte usedchannelcount = 0;

        /// <summary>
        /// Stored as two little-endian bytes at 12–13 of the controller block.
        /// </summary>
        public ushort ChannelCapacity = 0;

        /// <summary>
        /// Written as two little-endian bytes right after the channel list, so its position moves
        /// with listchannel.Count.
        /// </summary>
        public ushort playcount = 0;

        public uint mNextAddr = 0;

        public byte bR = 0;
        public byte bG = 0;
        public byte bB = 0;
        public byte bW = 0;

        public byte offset = 0;

        /// <summary>
        /// Written at byte 1 of the controller block; stays 0x55 unless the caller sets it.
        /// </summary>
        public byte CtrlType = (byte)0x55;
        /// <summary>
        /// Each entry becomes two little-endian bytes from byte 14 on; non-positive values give a
        /// low byte of 0 because LoByte(int) clamps them.
        /// </summary>
        public List<int> listchannel = new List<int>();

    }

    /// <summary>
    /// Owns the output FileStream for the whole export; callers queue records with the Append
    /// methods and finish with ExportEnd, while WritOut does all file I/O.
    /// </summary>
    public class Export
    {


        private const byte RW = 0XFF;	///< 内容无关位默认赋值
        private const byte NA = 0X00;	///< 未指定默认赋值
        /// <summary>
        /// Placeholder for checksum slots; most builders overwrite it with GetChecksum, but
        /// Append(FramePara, int) leaves it as 0.
        /// </summary>
        private const byte CS = 0X00;	///< 校验和默认赋值

        public delegate void setStepValue(int iV);//设置进度条
        public event setStepValue setBarVal;
        public int iChannelCount = 0;
        /// <summary>
        /// Opened by the constructor and closed by WritOut, which also locks on it while writing
        /// each record.
        /// </summary>
        public volatile FileStream udiskFile = null;//打开的文件句柄
        //导出节目结束事件
        public event EventHandler ExportEndEvent;
        public event EventHandler ErrorEndEvent;

        /// <summary>
        /// Checked by WritOut on each pass; once true the loop exits and the file is closed.
        /// </summary>
        public bool bEnd = false;//导出线程结束标志
        public bool bError = false;//导出出错标志

        private SysParam SP;//系统参数

        /// <summary>
        /// Tag values sit in the last byte of each queued record and are never written. Tags with
        /// no case in WritOut (GUID, name, GPS, PROGRAM1) are written at the current file position.
        /// </summary>
        private const byte TAG_GUID = 0;
        private const byte TAG_CTRLER = 3;
        private const byte TAG_CHANNEL = 4;
        private const byte TAG_PROGRAM = 5;
        private const byte TAG_PROGRAM1 = 82;
        private const byte TAG_FRAME = 6;
        private const byte TAG_FRAMEPARAM = 8;
        private const byte TAG_LEDPARAM = 7;
        private const byte TAG_NAMEPARAM = 17;
        private const byte TAG_GPS = 18;
        private const byte TAG_END = 16;

        /// <summary>
        /// FIFO of records waiting for WritOut; producers add under lock(link), and WritOut removes
        /// index 0 only after writing it.
        /// </summary>
        private volatile List<ClassFrame> link = new List<ClassFrame>();

        private List<long> ListProgramAddr = new List<long>();

        private List<long> ListDataAddr = new List<long>();

        private List<long> ListFrameAddr = new List<long>();

        private List<FramAddr> listFrm = new List<FramAddr>();

        /// <summary>
        /// Filled by WritOut with one entry per piece of a batched TAG_FRAME record, and read back
        /// by GetNextFrameParam.
        /// </summary>
        private volatile List<ClassData> listData = new List<ClassData>();

        //帧参数首地址
        private Dictionary<int, FramParamAddr> dicFirstAdd = new Dictionary<int, FramParamAddr>();

        public string strFilese = string.Empty;

        //输出一行点数统计
        public Dictionary<int, List<ClassLED>> dicPortLine1 = new Dictionary<int, List<ClassLED>>();

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="strFilename"></param>
        public Export(ClassCtrl ctrler, string strFilename, Dictionary<int, List<ClassLED>> tmp, SysParam sp)
        {
            // A failure here, such as the file not opening, lands in the catch, which shows the
            // message and releases the file; the writer thread is then not started.
            try
            {
                dicPortLine1 = tmp;
                SP = sp;

                //打开要写的文件句柄
                udiskFile = new FileStream(strFilename, FileMode.Create, FileAccess.ReadWrite);
                // The file was opened with FileMode.Create, so an existing file is truncated;
                // ReadWrite access is needed because the end pass reads program entries back
                // before patching them.
                strFilese = strFilename;

                listData.Clear();


                link = new List<ClassFrame>();


                // Queues the controller block before the thread starts, so it is the first record
                // WritOut handles, at offset 0.
                Append(ctrler);
                string s = strFilename.Substring(strFilename.LastIndexOf("\\") + 1, strFilename.Length - 1 - strFilename.LastIndexOf("\\"));

                // Stride for GetNextFrameParam: each frame occupies iChannelCount four-byte slots
                // in its program's frame-parameter table.
                iChannelCount = ctrler.channelcount;

                ListProgramAddr = new List<long>();
                ListFrameAddr = new List<long>();
                listFrm = new List<FramAddr>();


                //2.启动导出线程
                Thread thr = new Thread(new ThreadStart(WritOut));
                // A foreground thread keeps the process running until WritOut returns.
                thr.IsBackground = false;
                thr.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                if (udiskFile != null)
                {
                    udiskFile.Dispose();
                }
            }
        }
        #endregion

        /// <summary>
        /// 导出线程
        /// </summary>
        private void WritOut()
        {
            // Polls the queue every millisecond; the loop stops when bEnd is set, by the end
            // record or by an error path.
            while (!bEnd)
            {
                Thread.Sleep(1);
                #region 有数据写出
                if (link.Count > 0)
                {
                    try
                    {
                        ClassFrame fp;
                        byte[] dd;

                        // While a record is being written, producers block on link, so nothing is
                        // added mid-write.
                        lock (link)
                        {
                            lock (udiskFile)
                            {
                                // Rechecks under the lock; continue releases both locks and
                                // returns to polling.
                                if (link.Count < 1) continue;
                                if (link[0] == null) { link.RemoveAt(0); continue; }
                                fp = link[0];
                                dd = fp.data;

                                // The tag picks the position. Because 160 lies inside the 512-byte
                                // controller block, LED parameters queued after it overwrite those
                                // bytes.
                                switch (dd[dd.Length - 1])
                                {
                                    case TAG_CTRLER:
                                        udiskFile.Seek(0, SeekOrigin.Begin);
                                        break;
                                    case TAG_PROGRAM:
                                        udiskFile.Seek(512, SeekOrigin.Begin);
                                        break;
                                    case TAG_FRAME:
                                        #region
                                        try
                                        {
                                            lock (listData)
                                            {
                                                // Pieces sit back to back, so each address is the
                                                // record start plus the lengths before it; pieces of
                                                // 100 and 60 bytes written at 2000 get 2000 and
                                                // 2100.
                                                long addFrame = udiskFile.Position;
                                                int jiafangg = 0;
                                                foreach (FramAddr addr in fp.list)
                                                {
                                                    ClassData vv = new ClassData();
                                                    vv.Add = addFrame + jiafangg;
                                                    jiafangg += addr.iLeng;
                                                    vv.bOK = false;
                                                    vv.fr = addr;
                                                    listData.Add(vv);
                                                }
                                            }

                                        }
                                        catch (Exception)
                                        {

                                            // Stops the loop and rethrows to the outer catch,
                                            // which closes the file and raises ErrorEndEvent.
                                            bEnd = true;
                                            throw;
                                        }
                                        #endregion
                                        break;
                                    case TAG_FRAMEPARAM:
                                        try
                                        {
                                            lock (dicFirstAdd)
                                            {
                                                FramParamAddr parmAddr = new FramParamAddr();
                                                // Position before the write, which is where this
                                                // frame-parameter table begins.
                                                parmAddr.Add = udiskFile.Position;
                                                parmAddr.mCount = (uint)fp.ZhenCount;
                                                // Dictionary.Add throws on a repeated program index,
                                                // so a second frame-parameter record for the same
                                                // program ends the export with an error.
                                                dicFirstAdd.Add((int)fp.fr.mProgramIndex, parmAddr);
                                            }
                                        }
                                        catch (Exception)
                                        {

                                            bEnd = true;
                                            throw;
                                        }
                                        break;
                                    case TAG_LEDPARAM:
                                        udiskFile.Seek(160, SeekOrigin.Begin);
                                        break;
                                    case TAG_END:
                                        #region 结束
                                        try
                                        {
                                            // When Common.NowParam.bStopState is set, patching is
                                            // skipped and the file is closed as written.
                                            if (!Common.NowParam.bStopState)//正常结束
                                            {
                                                // The patches use positions gathered while earlier
                                                // records were written, so they can only run once
                                                // the end record is reached.
                                                if (!GetNextProgram())
                                                {
                                                    bEnd = false;
                                                    udiskFile.Close();
                                                    if (this.ErrorEndEvent != null)
                                                    {
                                                        this.ErrorEndEvent.Invoke(null, null);
                                                    }

                                                    return;
                                                }
                                                if (!GetNextFrameParam())
                                                {
                                                    bEnd = false;
                                                    udiskFile.Close();
                                                    if (this.ErrorEndEvent != null)
                                                    {
                                                        this.ErrorEndEvent.Invoke(null, null);
                                                    }
                                                    return;
                                                }
                                                udiskFile.Flush();
                                                // Drops any records queued after the end record.
                                                link.Clear();
                                            }
                                            bEnd = true;//结束循环
                                            dd = null;

                                            udiskFile.Close();

                                            ExportEndEvent.Invoke(null, null);
                                            return;
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show(ex.Message);
                                            udiskFile.Close();
                                            bEnd = true;//结束循环
                                        }
                                        break;
                                        #endregion
                                    default:
                                        break;
                                }
                                // Writes all but the tag byte at the position chosen above.
                                udiskFile.Write(dd, 0, dd.Length - 1);
                                udiskFile.Flush();

                                dd = null;
                            }
                            // Removal happens only after a successful write; on an exception the
                            // record stays, but the loop has already been stopped.
                            link.RemoveAt(0);
                        }


                    }

                    catch (Exception)
                    {
                        // Any error while handling a record closes the file, stops the loop and
                        // raises ErrorEndEvent on this worker thread.
                        udiskFile.Close();
                        bEnd = true;
                        bError = true;
                        if (this.ErrorEndEvent != null)
                        {
                            this.ErrorEndEvent.Invoke(null, null);
                        }
                    }
                }
            }
            #endregion
            // Reached when bEnd was set outside the end record; closing an already closed
            // FileStream has no further effect.
            udiskFile.Close();

        }

        /// <summary>
        /// 写帧参数首地址
        /// </summary>
        /// <returns></returns>
        private bool GetNextProgram()
        {
            // Returns false and sets bError on any I/O failure; WritOut then closes the file and
            // raises ErrorEndEvent.
            bool b = true;
            try
            {
                lock (dicFirstAdd)
                {
                    byte[] data = new byte[32];
                    foreach (int index in dicFirstAdd.Keys)
                    {


                        // Program entries are 32 bytes each from offset 512, as laid out by
                        // Append(List<ProgramPara>); index 2 starts at 576, so the key must match
                        // the entry's position in that list.
                        long start = index * 32 + 512;
                        Array.Clear(data, 0, data.Length);
                        udiskFile.Seek(start, SeekOrigin.Begin);
                        // Reads the entry back so only bytes 4–11 and byte 31 change.
                        udiskFile.Read(data, 0, 32);

                        // Bytes 4–7 get the count from the frame-parameter record, replacing the
                        // mFrameCount written earlier.
                        data[4] = LoLoByte(dicFirstAdd[index].mCount);
                        data[5] = LoHiByte(dicFirstAdd[index].mCount);
                        data[6] = HiLoByte(dicFirstAdd[index].mCount);
                        data[7] = HiHiByte(dicFirstAdd[index].mCount);


                        // Bytes 8–11 get the start of this program's frame-parameter table in
                        // place of the RW filler; the cast keeps the low 32 bits of the position.
                        data[8] = LoLoByte((uint)dicFirstAdd[index].Add);
                        data[9] = LoHiByte((uint)dicFirstAdd[index].Add);
                        data[10] = HiLoByte((uint)dicFirstAdd[index].Add);
                        data[11] = HiHiByte((uint)dicFirstAdd[index].Add);
                        // The sum covers all 32 bytes, including whatever byte 31 held when read,
                        // and then replaces byte 31.
                        byte check = GetChecksum(data, 0, 32);
                        data[31] = check;
                        udiskFile.Seek(start, SeekOrigin.Begin);
                        udiskFile.Write(data, 0, 32);

                    }
                    udiskFile.Flush();
                }

            }
            catch (Exception)
            {
                bError = true;
                b = false;
            }
            return b;
        }

        private bool GetNextFrameParam()
        {
            // Stores each frame piece's position in its slot of the owning program's table. It
            // returns false and sets bError on failure, including a piece whose program has no
            // entry in dicFirstAdd.
            bool b = true;
            try
            {
                lock (listData)
                {
                    byte[] data = new byte[4];
                    foreach (ClassData list in listData)
                    {
                        int proindex = (int)list.fr.mProgramIndex;//节目序号
                        int frameindex = (int)list.fr.mFrameIndex; //帧序号
                        int channelindex = (int)list.fr.mChannlIndex;//通道序号

                        // Slot = table start + frame × channels × 4 + channel × 4; table at 1000,
                        // 8 channels, frame 2, channel 3 gives 1000 + 64 + 12 = 1076.
                        long start = dicFirstAdd[proindex].Add + frameindex * iChannelCount * 4 + channelindex * 4;
                        Array.Clear(data, 0, data.Length);
                        udiskFile.Seek(start, SeekOrigin.Begin);
                        udiskFile.Read(data, 0, 4);
                        // The low 32 bits of the position, little-endian, replace all four bytes
                        // read.
                        data[0] = LoLoByte((uint)list.Add);
                        data[1] = LoHiByte((uint)list.Add);
                        data[2] = HiLoByte((uint)list.Add);
                        data[3] = HiHiByte((uint)list.Add);
                        udiskFile.Seek(start, SeekOrigin.Begin);
                        udiskFile.Write(data, 0, 4);
                    }
                    udiskFile.Flush();
                }

            }
            catch (Exception)
            {
                b = false;
                bError = true;
            }
            return b;
        }

        public string Finish(string path)
        {
            // Ignores path and returns an empty string.
            string str = string.Empty;
            return "";
        }

        /// <summary>
        /// 添加GUID信息
        /// </summary>
        private void AppendGUID()
        {
            // Time bytes are century, year within century, month, day, hour, minute, second and
            // milliseconds; LoByte(int) keeps the low byte, so 300 ms becomes 44.
            DateTime time = DateTime.Now;
            byte[] data;
            byte aa;
            ClassFrame fra;
            {

                data = new byte[]{
			LoByte(time.Year/100),LoByte(time.Year%100),LoByte(time.Month),LoByte(time.Day),
			LoByte(time.Hour),LoByte(time.Minute),LoByte(time.Second),LoByte(time.Millisecond),
			RW,
			CS,
			TAG_GUID
			};
                // Checksum over the first 9 bytes (time bytes and RW), stored in the CS slot.
                aa = GetChecksum(data, 0, data.Length - 2);

                data[data.Length - 2] = aa;

                fra = new ClassFrame();
                fra.data = data;
                lock (link)
                {
                    link.Add(fra);
                }
            }
        }

        /// <summary>
        /// 追加名称
        /// </summary>
        /// <param name="strname"></param>
        private void AppendNAME(string strname)
        {
            // Encoding.ASCII turns non-ASCII characters into '?'; no length or terminator is
            // added, so the name's length is not recorded in the file.
            byte[] arr1 = Encoding.ASCII.GetBytes(strname);
            byte[] tmpArr = new byte[arr1.Length + 1];

            Array.Copy(arr1, tmpArr, arr1.Length);
            tmpArr[tmpArr.Length - 1] = TAG_NAMEPARAM;
            ClassFrame fra = new ClassFrame();
            fra.data = tmpArr;
            lock (link)
            {
                link.Add(fra);
            }


        }

        /// <summary>
        /// 追加GPS
        /// </summary>
        /// <param name="by"></param>
        private void AppendGPS(byte by)
        {
            byte[] arr, tmpArr;
            // One byte plus TAG_GPS, written at the current position.
            arr = new byte[] { by };
            tmpArr = new byte[arr.Length + 1];

            Array.Copy(arr, tmpArr, arr.Length);
            tmpArr[tmpArr.Length - 1] = TAG_GPS;
            ClassFrame fra = new ClassFrame();
            fra.data = tmpArr;
            lock (link)
            {
                link.Add(fra);
            }


        }

        /// <summary>
        /// 添加控制器配置参数
        /// </summary>
        /// <param name="ctrler"></param>
        private void Append(CtrlerPara ctrler)
        {


            // 61-byte record: eight settings bytes; filler at 8–39; switch mode and program count
            // at 40–41; filler at 42–46; bytes 00 02 00 00 at 47–50, the same bytes
            // Append(ClassCtrl) writes from 512; filler at 51–58; checksum at 59; tag.
            byte[] data = new byte[]
			           {
			           			ctrler.mName,
			           			ctrler.mComm,
			           			ctrler.mColor,
			           			ctrler.mChannelCount,
			           			LoByte(ctrler.mChannelCapacity),
			           			HiByte(ctrler.mChannelCapacity),
			           			ctrler.mBusType,
                                ctrler.m_LMD,

			           			NA,
			           			NA,
			           			NA,
			           			NA,

			           			NA,
			           			NA,
			           			NA,
			           			NA,

			           			NA,
			           			NA,
			           			NA,
			           			NA,

			           			NA,
			           			NA,
			           			NA,
			           			NA,

			           			NA,
			           			NA,
			           			NA,
			           			NA,

			           			NA,
			           			NA,
			           			NA,
			           			NA,

			           			NA,
			           			NA,
			           			NA,
			           			NA,

			           			NA,
			           			NA,
			           			NA,
			           			NA,

			           			ctrler.mSwitchMode,
			           			ctrler.mProgramCount,

			           			NA,
			           			NA,
			           			NA,
			           			NA,
			           			NA,

			           			0x00,
			           			0x02,
			           			0x00,
			           			0x00,

			           			NA,
			           			NA,
			           			NA,
			           			NA,

			           			NA,
			           			NA,
			           			NA,
			           			NA,

			           			CS,
			           			TAG_CTRLER
			           };

            // Turns the NA bytes into RW filler; the third call also covers index 59, which the
            // checksum overwrites next.
            InsertKeyWord(data, 8, 32);
            InsertKeyWord(data, 42, 5);
            InsertKeyWord(data, 51, 9);

            // Checksum over bytes 0–58.
            byte check = GetChecksum(data, 0, data.Length - 2);
            data[data.Length - 2] = check;

            // Tagged TAG_CTRLER, so WritOut writes it at offset 0, over the start of any
            // controller block already there.
            ClassFrame fra = new ClassFrame();
            fra.data = data;
            lock (link)
            {
                link.Add(fra);
            }
        }

        /// <summary>
        /// 添加LED配置参数
        /// </summary>
        /// <param name="led"></param>
        /// <param name="para"></param>
        public void Append(LEDParam led, List<ChannelPara> para)
        {

            // 8-byte header, 8 bytes per channel, 4 filler bytes, checksum and tag; two channels
            // give 8 + 16 + 4 + 2 = 30 bytes, 29 of them written at offset 160.
            int count = para.Count;
            byte[] data = new byte[8 + count * 8 + 4 + 1 + 1];

            int i = 0;

            data[i++] = led.mCount;
            data[i++] = led.mLedType;
            data[i++] = led.mBusType;
            data[i++] = RW;
            data[i++] = RW;
            data[i++] = RW;
            data[i++] = RW;
            data[i++] = RW;

            for (int ii = 0; ii < count; ii++)
            {
                data[i++] = (byte)para[ii].mIndex;
                data[i++] = BoolToByte(para[ii].mEnabled);
                // mLEDCount is a UInt32, but only its low 16 bits are stored.
                data[i++] = LoByte(para[ii].mLEDCount);
                data[i++] = HiByte(para[ii].mLEDCount);
                data[i++] = RW;
                data[i++] = RW;
                data[i++] = RW;
                data[i++] = RW;

            }
            data[i++] = RW;
            data[i++] = RW;
            data[i++] = RW;
            data[i++] = RW;
            data[i++] = CS;
            data[i++] = TAG_LEDPARAM;

            byte check = GetChecksum(data, 0, data.Length - 2);
            data[data.Length - 2] = check;
            ClassFrame fra = new ClassFrame();
            fra.data = data;
            lock (link)
            {
                link.Add(fra);
            }
        }

        /// <summary>
        /// 添加节目序列，需要组成发送包
        /// </summary>
        /// <param name="ltmp"></param>
        public void Append(List<ProgramPara> ltmp)
        {


            List<ProgramPara> list = ltmp;

            // One 32-byte entry per program plus the tag; entry i lands at 512 + 32 × i because
            // WritOut seeks to 512 for TAG_PROGRAM, and an empty list writes nothing.
            byte[] head = new byte[list.Count * 32 + 1];


            for (int i = 0; i < list.Count; i++)
            {
                int iii = 0;
                byte[] data = new byte[32];

                // Bytes 0–1 hold the index, 2 the mode, 3 the speed, 4–7 the frame count and 8–11
                // RW; 12–31 stay zero. GetNextProgram later overwrites 4–11 and 31.
                data[iii++] = LoByte(list[i].mIndex);
                data[iii++] = HiByte(list[i].mIndex);
                data[iii++] = list[i].mModeValue;
                data[iii++] = list[i].mFrameSpeed;
                data[iii++] = LoLoByte(list[i].mFrameCount);
                data[iii++] = LoHiByte(list[i].mFrameCount);
                data[iii++] = HiLoByte(list[i].mFrameCount);
                data[iii++] = HiHiByte(list[i].mFrameCount);
                data[iii++] = RW;
                data[iii++] = RW;
                data[iii++] = RW;
                data[iii++] = RW;
                Array.Copy(data, 0, head, i * 32, 32);


            }
            head[head.Length - 1] = TAG_PROGRAM;

            ClassFrame fra = new ClassFrame();
            fra.data = head;
            lock (link)
            {
                link.Add(fra);
            }




        }

        public void Append2(List<ProgramPara> ltmp)
        {


            List<ProgramPara> list = ltmp;

            // Same entries as Append(List<ProgramPara>), but TAG_PROGRAM1 has no case in WritOut,
            // so they go at the current position; GetNextProgram patches the table at 512, not
            // these.
            byte[] head = new byte[list.Count * 32 + 1];


            for (int i = 0; i < list.Count; i++)
            {
                int iii = 0;
                byte[] data = new byte[32];

                data[iii++] = LoByte(list[i].mIndex);
                data[iii++] = HiByte(list[i].mIndex);
                data[iii++] = list[i].mModeValue;
                data[iii++] = list[i].mFrameSpeed;
                data[iii++] = LoLoByte(list[i].mFrameCount);
                data[iii++] = LoHiByte(list[i].mFrameCount);
                data[iii++] = HiLoByte(list[i].mFrameCount);
                data[iii++] = HiHiByte(list[i].mFrameCount);
                data[iii++] = RW;
                data[iii++] = RW;
                data[iii++] = RW;
                data[iii++] = RW;
                Array.Copy(data, 0, head, i * 32, 32);


            }
            head[head.Length - 1] = TAG_PROGRAM1;

            ClassFrame fra = new ClassFrame();
            fra.data = head;
            lock (link)
            {
                link.Add(fra);
            }




        }


        /// <summary>
        /// 结束导出
        /// </summary>
        public void ExportEnd()
        {
            {

                byte[] data;
                string str = TAG_END.ToString();

                // Only the tag matters; WritOut finishes the export before reaching the write, so
                // none of this record's bytes reach the file.
                data = new byte[2];
                data[1] = TAG_END;
                ClassFrame fra = new ClassFrame();
                fra.data = data;
                lock (link)
                {
                    link.Add(fra);
                }
            }
        }


        /// <summary>
        /// 添加帧参数信息
        /// </summary>
        /// <param name="fp"></param>
        public void Append(FramePara fp, int countChannel)
        {
            // Any exception is swallowed, so a failed build just queues nothing.
            try
            {

                // 30 bytes of header and fields, 4 filler bytes per channel, checksum slot and
                // tag; 2 channels give 40 bytes.
                byte[] data = new byte[30 + countChannel * 4 + 1 + 1];

                // Bytes 0–9 are left for the header copied in below.
                int i = 10;


                data[i++] = fp.mProgramIndex;               //节目编号
                data[i++] = RW;

                data[i++] = LoLoByte(fp.mIndex);
                data[i++] = LoHiByte(fp.mIndex);
                data[i++] = HiLoByte(fp.mIndex);
                data[i++] = HiHiByte(fp.mIndex);    //帧号

                data[i++] = LoLoByte(fp.mCount);
                data[i++] = LoHiByte(fp.mCount);
                data[i++] = HiLoByte(fp.mCount);
                data[i++] = HiHiByte(fp.mCount);

                data[i++] = LoByte(fp.mRepeat);
                data[i++] = HiByte(fp.mRepeat);
                data[i++] = RW;
                data[i++] = RW;
                data[i++] = RW;
                data[i++] = RW;
                data[i++] = RW;
                data[i++] = RW;
                data[i++] = RW;
                data[i++] = RW;
                for (int num = 0; num < countChannel; num++)
                {

                    data[i++] = RW;
                    data[i++] = RW;
                    data[i++] = RW;
                    data[i++] = RW;
                }

                // No checksum is computed for this record; the slot stays 0.
                data[i++] = CS;
                data[i++] = TAG_FRAMEPARAM;

                // Length counts the bytes after the 10-byte header up to the checksum slot,
                // without the tag: 40 − 1 − 10 = 29 for 2 channels.
                byte[] head = GetDataHead("pxs", (uint)(data.Length - 1 - 10));

                Array.Copy(head, 0, data, 0, 10);

                // fra.fr and ZhenCount are left at their defaults, so WritOut files this table
                // under program index 0 with a count of 0.
                ClassFrame fra = new ClassFrame();
                fra.data = data;


                lock (link)
                {
                    link.Add(fra);
                }
            }
            catch (Exception)
            {


            }

        }
        /// <summary>
        /// 添加帧参数信息
        /// </summary>
        /// <param name="fp"></param>
        public void Append(FramePara fp, List<byte[]> list1)
        {
            try
            {


                List<byte[]> list = list1;

                // Each array is taken to be as long as the first. A shorter one makes Array.Copy
                // throw, a longer one is cut, and an empty list throws at list[0]. The catch
                // swallows these, and nothing is queued.
                int len = list[0].Length;
                byte[] data = new byte[(list.Count) * (len) + 1];

                for (int i = 0; i < list.Count; i++)
                {
                    Array.Copy(list[i], 0, data, i * (len), len);
                }
                data[data.Length - 1] = TAG_FRAMEPARAM;

                ClassFrame fra = new ClassFrame();
                fra.data = data;
                // WritOut records this table's position and count under fp.mProgramIndex, and
                // GetNextProgram later writes both into that program's entry.
                fra.ZhenCount = (int)fp.mCount;
                fra.fr.mProgramIndex = fp.mProgramIndex;


                lock (link)
                {
                    link.Add(fra);
                }


            }
            catch (Exception)
            {


            }


        }

        public void Append(FramAddr frame, byte[] arr)
        {
            try
            {


                // Queued with TAG_FRAME but an empty list, so WritOut records no address for it
                // and GetNextFrameParam fills no slot.
                byte[] data = new byte[arr.Length + 1];

                Array.Copy(arr, 0, data, 0, arr.Length);
                data[arr.Length] = TAG_FRAME;

                ClassFrame fra = new ClassFrame();
                fra.fr = frame;
                fra.data = data;


                lock (link)
                {
                    link.Add(fra);
                }




            }
            catch (Exception)
            {


            }

        }

        public void Append(List<ClassFrame> lis1)
        {
            try
            {


                List<ClassFrame> list = lis1;

                ArrayList arr = null;
                List<FramAddr> lis = null;

                lock (link)
                {
                    arr = new ArrayList();
                    lis = new List<FramAddr>();
                    foreach (ClassFrame cf in list)
                    {
                        // FramAddr is a struct, so setting iLeng changes this local copy, which
                        // goes into lis; cf.fr keeps its old value.
                        FramAddr frame = cf.fr;
                        byte[] arr1 = cf.data;
                        // ArrayList boxes each byte, and ToArray(typeof(byte)) works because
                        // TAG_FRAME is also a byte.
                        arr.AddRange(arr1);

                        // iLeng lets WritOut work out each piece's offset inside the combined
                        // record.
                        frame.iLeng = arr1.Length;
                        lis.Add(frame);
                    }

                    arr.Add(TAG_FRAME);

                    ClassFrame fra = new ClassFrame();
                    fra.list = lis;
                    fra.data = (byte[])arr.ToArray(typeof(byte));

                    link.Add(fra);

                }


            }
            catch (Exception)
            {


            }



        }

        /// <summary>
        /// 添加控制器通道参数
        /// </summary>
        public void Append(ClassCtrl cc)
        {
            try
            {
                int i = 0;
                // 512 bytes of controller block plus the tag; WritOut writes it at offset 0, and
                // the program table follows at 512.
                byte[] data = new byte[513];
                data[i++] = cc.CtrlName;
                data[i++] = cc.CtrlType;

                data[i++] = cc.ComEn;
                data[i++] = cc.bW;
                data[i++] = cc.bR;
                data[i++] = cc.bG;
                data[i++] = cc.bB;
                data[i++] = cc.offset;
                // i is already 8 here; the reset pins the second group of fields to byte 8.
                i = 8;
                data[i++] = cc.CtrlID;
                data[i++] = cc.mLedType;
                data[i++] = cc.channelcount;
                data[i++] = cc.usedchannelcount;
                data[i++] = LoByte(cc.ChannelCapacity);
                data[i++] = HiByte(cc.ChannelCapacity);

                // Channel values start at byte 14, two bytes each. Up to 245 entries keep the
                // following fields below byte 510; more overlap bytes set next; 247 or more throw,
                // and nothing is queued.
                for (int ii = 0; ii < cc.listchannel.Count; ii++)
                {
                    data[i++] = LoByte(cc.listchannel[ii]);
                    data[i++] = HiByte(cc.listchannel[ii]);
                }
                data[i++] = LoByte(cc.playcount);
                data[i++] = HiByte(cc.playcount);

                // 512 as four little-endian bytes: 00 02 00 00.
                data[i++] = LoLoByte(512);
                data[i++] = LoHiByte(512);
                data[i++] = HiLoByte(512);
                data[i++] = HiHiByte(512);

                data[510] = (byte)Common.NowParam.iDmxMode;

                // Checksum over bytes 0–510 and the iDmxMode byte, stored at 511 as the last byte
                // written.
                data[511] = GetChecksum(data, 0, 511);

                data[512] = TAG_CTRLER;
                ClassFrame fra = new ClassFrame();
                fra.data = data;

                lock (link)
                {
                    link.Add(fra);
                }



            }
            catch (Exception)
            {


            }


        }


        /// <summary>
        /// 计算校验和
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="start">起始位置</param>
        /// <param name="Len"></param>
        /// <returns></returns>
        private byte GetChecksum(byte[] arr, int start, int Len)
        {

            // Byte addition wraps, so the result is the sum modulo 256; 0xFF + 0x02 gives 0x01,
            // and Len 0 gives 0.
            byte tmp = 0;

            for (int i = start; i < Len + start; i++)
            {
                tmp += arr[i];
            }

            return tmp;
        }

        /// <summary>
        /// 插入内容无关字
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="Start"></param>
        /// <param name="Len"></param>
        private void InsertKeyWord(byte[] arr, int Start, int Len)
        {
            // Indexes past the end of arr throw.
            for (int i = 0; i < Len; i++)
                arr[Start + i] = RW;
        }

        /// <summary>
        /// 生成数据头
        /// </summary>
        /// <param name="strHead"></param>
        /// <param name="len">数据长度</param>
        /// <returns></returns>
        private byte[] GetDataHead(string strHead, uint len)
        {
            // Tag text at 0 (three bytes for "pxs"), NA at 3, length little-endian at 4–7, RW at
            // 8–9; longer text is partly overwritten, and text over ten bytes makes CopyTo throw.
            byte[] head = new byte[10];
            byte[] arr = Encoding.ASCII.GetBytes(strHead);
            arr.CopyTo(head, 0);
            head[3] = NA;
            head[4] = LoLoByte(len);
            head[5] = LoHiByte(len);
            head[6] = HiLoByte(len);
            head[7] = HiHiByte(len);
            head[8] = RW;
            head[9] = RW;
            return head;
        }

        #region 辅助方法

        /// <summary>
        /// 返回数据字节最低16位中的位数值
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
        private byte LoByte(ushort word)
        {
            return (byte)((0X00FF ) & (word));
        }
        private byte LoByte(short word)
        {
            // Zero and negative values give 0 rather than their low byte; -1 gives 0, not 0xFF.
            if (word > 0)
            {
                return (byte)((0X00FF ) & (word));
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 返回数据字节的最低byte值
        /// </summary>
        /// <param name="dword"></param>
        /// <returns></returns>
        private byte LoByte(uint dword)
        {
            return (byte)((0X000000FF) & (dword));
        }
        private byte LoByte(int dword)
        {
            // Non-positive values give 0, as with the short overload.
            if (dword > 0)
            {
                return (byte)((0X000000FF) & (dword));
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 返回数据字节中第二位bye值
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
        private byte HiByte(ushort word)
        {
            return (byte)((0xFF00 & (word))>>8);
        }
        /// <summary>
        /// 返回数据中第二个byte值
        /// </summary>
        /// <param name="dword"></param>
        /// <returns></returns>
        private byte HiByte(uint dword)
        {
            // Bits 8–15 only; 0x12345678 gives 0x56.
            return (byte)((0XFF00 & (dword))>>8);
        }
        private byte HiByte(int dword)
        {
            // Negatives are not clamped here: HiByte(-1) gives 0xFF, while LoByte(-1) gives 0.
            return (byte)((0XFF00 & (dword))>>8);
        }
        /// <summary>
        /// 返回数据字中中最低字节
        /// </summary>
        /// <param name="dword"></param>
        /// <returns></returns>
        private byte LoLoByte(uint dword)
        {
            // With LoHiByte, HiLoByte and HiHiByte, splits a 32-bit value little-endian;
            // 0x12345678 yields 0x78, 0x56, 0x34, 0x12.
            return (byte)((0X000000FF) & (dword));
        }
        /// <summary>
        /// 返回数据字中存储的第二字节
        /// </summary>
        /// <param name="dword"></param>
        /// <returns></returns>
        private byte LoHiByte(uint dword)
        {
            return (byte)((0X0000FF00 & (dword))>>8);
        }
        /// <summary>
        /// 返回数据字中存储的第三个字节
        /// </summary>
        /// <param name="dword"></param>
        /// <returns></returns>
        private byte HiLoByte(uint dword)
        {
            return (byte)((0X00FF0000 & (dword))>>16);
        }
        /// <summary>
        /// 返回数据字中的存储的最高字节
        /// </summary>
        /// <param name="dword"></param>
        /// <returns></returns>
        private byte HiHiByte(uint dword)
        {
            return (byte)((0XFF000000 & (dword))>>24);
        }

        private byte BoolToByte(bool val)
        {

            if (val)
            {
                return 1;
            }

            return 0;
        }
        /// <summary>
        /// 将字节数组转成整形
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int byte2Int(byte[] b)
        {
            // Reads b[0..3] little-endian, the reverse of that split; needs at least four bytes.
            // {0x78, 0x56, 0x34, 0x12} gives 0x12345678, and b[3] ≥ 0x80 gives a negative int.
            int value = 0;
            for (int i = 3; i >= 0; i--)
            {
                int shift = i * 8;
                value += (b[i] & 0x000000FF) << shift;

            }
            return value;
        }
        #endregion
    }


}
