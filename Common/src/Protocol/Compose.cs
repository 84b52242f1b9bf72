/*
 * Builds outgoing controller frames and reads reply frames. ProtocalCompose fills a 2048-byte work
 * buffer with fixed header bytes, the command, control type and mark, a little-endian 32-bit flash
 * address and a 16-bit data length, then copies the data in. It stores in index 5 the byte sum of
 * everything after that slot and returns a new MessageInfo whose SendData is the buffer from index
 * 2 on. DeProtocalCompose reads the control type and mark back from a reply, and getError turns
 * the mark into text.
 */
using System;
using Common.Protocol;

namespace Common.Protocol
{
    /// <summary>
    /// 协议组包类,将命令信息与数据信息组包并返回发送信息类
    /// </summary>
    public static class Compose
    {
        /// <summary>
        /// 获取校验值
        /// </summary>
        private static byte GetChecksum(byte[] arr, int start, int Len)
        {
            // Byte addition wraps modulo 256, so 0xFF plus 0x02 gives 0x01; with Len 0 the result
            // is 0.
            byte nRet = 0;
            int end = Len + start;
            for (int i = start; i < end; i++)
            {
                nRet += arr[i];
            }
            return nRet;
        }
        /// <summary>
        /// 协议组包
        /// </summary>
        public static MessageInfo ProtocalCompose(MessageInfo mi)
        {
            // Returns a new object; the caller's mi changes only in DataLength.
            MessageInfo s1 = new MessageInfo();

            // Data starts at index 24, so more than 2024 data bytes makes Array.Copy throw.
            byte[] arrRet = new Byte[2048];
            arrRet[0] = arrRet[1] = 0xFE;
            arrRet[2] = 0x7C;
            arrRet[3] = 0x3C;
            arrRet[4] = 0xFF;

            // Bytes 6 to 14 are fixed and lie inside the checksummed range.
            arrRet[6] = arrRet[7] = arrRet[8] = arrRet[9] = arrRet[10] = arrRet[11] = arrRet[12] = arrRet[13] = 0x00;
            arrRet[14] = 0xFF;
            arrRet[15] = mi.MessageCmd;//消息命令
            arrRet[16] = mi.ControlType;
            arrRet[17] = mi.Mark;//发送\回复帧标识
            arrRet[18] = 0x00; arrRet[19] = 0; arrRet[20] = 0; arrRet[21] = 0;
            arrRet[22] = 0x00; arrRet[23] = 0;
            // With no data, the address and length bytes stay zero and the sent frame is 22 bytes.
            if (mi.Data != null)
            {
                // Data must be a byte[]; any other type fails this cast.
                mi.DataLength = ((byte[])(mi.Data)).Length;
                // The length is stored low byte at 22 and high byte at 23, so bits above 16 are
                // dropped.
                arrRet[23] = (byte)(((mi.DataLength) & 0xFF00) >> 8);
                arrRet[22] = (byte)((mi.DataLength) & 0x00FF);
                // SaveAdd is stored low byte first in 18 to 21, so 0x00012345 becomes 45 23 01 00;
                // a negative value keeps its two's-complement bytes after the uint cast.
                arrRet[18] = LoLoByte((uint)mi.SaveAdd);
                arrRet[19] = LoHiByte((uint)mi.SaveAdd);
                arrRet[20] = HiLoByte((uint)mi.SaveAdd);
                arrRet[21] = HiHiByte((uint)mi.SaveAdd);

                Array.Copy((byte[])mi.Data, 0, arrRet, 24, mi.DataLength);
            }
            else
            {
                mi.DataLength = 0;
            }

            // The frame length counts from index 2: 22 header bytes plus data, ending at index 23
            // + DataLength.
            int iSendLength = 22 + mi.DataLength;
            // The checksum covers index 6 through the last data byte, 18 + DataLength bytes; with
            // no data that is indexes 6 to 23.
            arrRet[5] = GetChecksum(arrRet, 6, iSendLength - 4);
            // Copying from index 2 drops the two leading 0xFE bytes, so SendData[0] is 0x7C and
            // the checksum sits at SendData[3]; 10 data bytes give a 32-byte array.
            s1.SendData = new byte[iSendLength];
            Array.Copy(arrRet, 2, s1.SendData, 0, iSendLength);
            s1.Mark = mi.Mark;
            s1.MessageCmd = mi.MessageCmd;
            s1.ControlType = mi.ControlType;
            return s1;
        }
        /// <summary>
        /// 应答包解析
        /// </summary>
        public static MessageInfo DeProtocalCompose(byte[] ReceiData)
        {
            MessageInfo s1 = new MessageInfo();
            // After the 2-byte shift, offsets 14 and 15 are where a ProtocalCompose frame carries
            // ControlType and Mark; a reply shorter than 16 bytes throws IndexOutOfRangeException.
            s1.ControlType = ReceiData[14];//控制器类型
            s1.Mark = ReceiData[15];
            s1.Error = getError(s1.Mark);
            return s1;
        }
        /// <summary>
        /// 解析返回的错误数据
        /// </summary>
        private static string getError(byte btRet)
        {
            string strError = "";
            // The case labels are literals because the MessageAPI fields are static but not const;
            // any other byte, including a command code, gets the default text.
            switch (btRet)
            {
                case 0x14: // MessageAPI.SEND
                    strError = "发送帧标识";
                    break;
                case 0x94: // MessageAPI.RIGHT
                    strError = "正确应答";
                    break;
                case 0xD4: // MessageAPI.ERROR
                    strError = "错误应答";
                    break;
                case 0xD5: // MessageAPI.TYPEERROR
                    strError = "卡类型不匹配";
                    break;
                case 0xD6: // MessageAPI.CHECKSUM
                    strError = "校验和错误";
                    break;
                case 0xD7: // MessageAPI.FORMATERROR
                    strError = "数据格式错误";
                    break;
                default:
                    strError = "其他错误";
                    break;
            }
            return strError;
        }
        /// <summary> 
        /// 返回从右向左的第一个字节 
        /// </summary> 
        private static byte LoLoByte(uint dword)
        { return (byte)(0x000000FF & dword); }

        /// <summary> 
        /// 返回从右向左的第二个字节 
        /// </summary> 
        private static byte LoHiByte(uint dword)
        { return (byte)((0x0000FF00 & dword) >> 8); }

        /// <summary> 
        /// 返回从右向左的第三个字节 
        /// </summary> 
        private static byte HiLoByte(uint dword)
        { return (byte)((0x00FF0000 & dword) >> 16); }

        /// <summary> 
        /// 返回从右向左的第四个字节 
        /// </summary> 
        private static byte HiHiByte(uint dword)
        { return (byte)((0xFF000000 & dword) >> 24); }




    }
}
