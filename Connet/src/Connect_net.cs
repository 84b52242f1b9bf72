/*
 * Provides a UDP link that sends protocol frames and raises an event for each received frame that
 * starts with the expected header. Init replaces the parameter holder with a fresh one, which
 * builds a new IPv4 UDP socket, and starts a background thread that polls that socket.
 * SendMessage(mi) encodes the message through Compose, keeps the encoded copy and sends it to
 * mi.RemoteEnd. The parameterless overload resends that kept copy to UDP.RemoteIpEndPoint.
 * CloseEquipmentConnect clears the loop flag, aborts the thread and closes the socket.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Collections;
using Common.Protocol;
namespace Connet
{
    /// <summary>
    /// Connet_net raises this from its receive thread, so handlers run off the UI thread.
    /// </summary>
    public delegate void ReceiveMessageSerialHandler(MessageInfo MI);
    /// <summary>
    /// 串口的传输参数
    /// </summary>
    public class SerialPortParameter
    {
        public SerialPort ClientSerial = null;
        /// <summary>
        /// Fixed 1024-byte work area for one read.
        /// </summary>
        public byte[] Buffer = new byte[1024];
        public int BufferLength;
        public System.Threading.Thread SeverReceiveThread = null;
        public int SendTimerSpan = 300;
        public int responsionSendTime = 0;
        public IAsyncResult ProtDataReceivedResult = null;
        public string DataValue = string.Empty;
        /// <summary>
        /// 持有发送消息列表共享池
        /// </summary>
        public System.Collections.ArrayList sendMsgList = new ArrayList();
        public System.Windows.Forms.Timer SendTimer = new System.Windows.Forms.Timer();

        public System.Windows.Forms.Timer recvMsgTimer = new System.Windows.Forms.Timer();
        public ArrayList recvMsgList = new ArrayList();
    }
    /// <summary>
    /// 描  述：以太网形式协议传输参数
    /// </summary>
    public class SocketPortParameterTCP
    {
        public EndPoint RemoteIpEndPoint;
        public byte[] Buffer = new byte[1024];
        public string DataValue = string.Empty;
        public int BufferLength;
        public int RepairNumber;
        public Thread TCPServerReceiveThread = null;
        public int responsionSendTime = 0;
        public IAsyncResult ProtDataReceivedResult = null;
        /// <summary>
        /// Each instance creates its own IPv4 datagram socket, so every Init call, which builds a
        /// new instance, works on a new socket.
        /// </summary>
        public System.Net.Sockets.Socket ClientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        public ArrayList sendMsgList = new ArrayList();
        public System.Windows.Forms.Timer SendTimer = new System.Windows.Forms.Timer();

        public System.Windows.Forms.Timer recvMsgTimer = new System.Windows.Forms.Timer();
        public ArrayList recvMsgList = new ArrayList();
    }
    /// <summary>
    /// 综合连接接口
    /// </summary>
    public interface IConnect
    {
        /// <summary>
        /// 申请资源
        /// </summary>
        bool Init(object param);
        /// <summary>
        /// 发送消息
        /// </summary>
        bool SendMessage(MessageInfo mi);
        bool SendMessage();
        /// <summary>
        /// 关闭端口释放资源
        /// </summary>
        void CloseEquipmentConnect();

        /// <summary>
        /// 接收消息事件
        /// </summary>
        event ReceiveMessageSerialHandler ReceiveSerialPortDataEvent;
    }
    /// <summary>
    /// UDP网络连接编程
    /// </summary>
    public class Connet_net : IConnect
    {
        public SocketPortParameterTCP UDP = new SocketPortParameterTCP();
        public int SendTimerSpan = 10;//发送定时间隔
        private bool bThreadRev = true;//接收信息线程标志
        /// <summary>
        /// Starts as any address on port 36864. Each ReceiveFrom overwrites it with the sender of
        /// that datagram, and the loop copies it into the decoded message.
        /// </summary>
        private EndPoint RemoteReceive = new IPEndPoint(IPAddress.Any, 36864);

        public event ReceiveMessageSerialHandler ReceiveSerialPortDataEvent;// 模型接收方法句柄

        /******
         * 初始化尝试连接一个端口
         * ****/
        public bool Init(object Param)
        {
            try
            {
                // Resetting the flag lets a loop that CloseEquipmentConnect stopped run again on
                // the new thread.
                UDP = new SocketPortParameterTCP();
                bThreadRev = true;
                UDP.TCPServerReceiveThread = new Thread(DataReceived);
                UDP.TCPServerReceiveThread.Start();
            }
            catch (Exception e)
            {
                // Any failure while creating or starting the thread is reported as false rather
                // than thrown.
                return false;
            }
            return true;
        }

        /****
         * 发送信息。。
         * ******/
        private MessageInfo miSend;
        /// <summary>
        /// Returns false instead of throwing when encoding or sending fails.
        /// </summary>
        public bool SendMessage(MessageInfo mi)
        {
            try
            {
                // The encoded message is kept in miSend so the parameterless overload can resend
                // the same bytes.
                miSend = Compose.ProtocalCompose(mi);
                int dataSendlen = UDP.ClientSocket.SendTo(miSend.SendData, miSend.SendData.Length, SocketFlags.None, mi.RemoteEnd);
                if (dataSendlen != -1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }
        }

        public bool SendMessage()
        {
            // Precondition: a successful SendMessage(mi) has set miSend, and UDP.RemoteIpEndPoint
            // is set. There is no catch here, so exceptions reach the caller.
            int dataSendlen = UDP.ClientSocket.SendTo(miSend.SendData, miSend.SendData.Length, SocketFlags.None, UDP.RemoteIpEndPoint);
            if (dataSendlen != -1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /*****
         * 接收信息。
         * *****/
        private void DataReceived()
        {
            // Reads only when bytes are queued, so ReceiveFrom does not block. The loop ends once
            // bThreadRev is false.
            while (bThreadRev)
            {
                try
                {
                    int len1 = 0;
                    byte[] revBuf = new byte[1024];
                    if (UDP.ClientSocket.Available > 0)
                    {

                        Thread.Sleep(10);
                        len1 = UDP.ClientSocket.ReceiveFrom(revBuf, ref RemoteReceive); //接收信息。
                        // Trims to the received length so the decoder sees only this datagram. For
                        // example, a 12-byte datagram gives a 12-element recBuf.
                        byte[] recBuf = new byte[len1];
                        Array.Copy(revBuf, 0, recBuf, 0, len1);
                        // Frames must begin with 0x7C 0x3C ('|' '<'). Other datagrams are dropped.
                        // A datagram shorter than two bytes throws on the index check, and the
                        // empty catch below swallows it.
                        if (recBuf[0] == 0x7C && recBuf[1] == 0x3c)// 帧头：| <
                        {
                            MessageInfo mi = new MessageInfo();
                            mi = Compose.DeProtocalCompose(recBuf);
                            // Records the sender so a reply can go back through SendMessage(mi)
                            // using this RemoteEnd.
                            mi.RemoteEnd = RemoteReceive;
                            // With no subscribers, a decoded frame is discarded.
                            if (ReceiveSerialPortDataEvent != null)
                            {
                                ReceiveSerialPortDataEvent(mi);//调用接收事件。
                            }
                        }
                        Array.Clear(recBuf, 0, recBuf.Length);
                        Array.Clear(revBuf, 0, revBuf.Length);
                        len1 = 0;
                    }
                }
                catch (Exception e)
                {

                }
            }
        }

        /// <summary>
        /// 关闭端口释放资源
        /// </summary>
        public void CloseEquipmentConnect()
        {
            try
            {
                // Clearing the flag first lets the loop exit on its own. Abort then ends the
                // thread if it is still running, and the catch below swallows any failure.
                bThreadRev = false;
                if (UDP.TCPServerReceiveThread != null)
                {
                    UDP.TCPServerReceiveThread.Abort();
                }
                if (UDP.ClientSocket != null)
                {
                    UDP.ClientSocket.Close();
                }
            }
            catch (System.Exception ex)
            {
            }
        }
      
    
    }


}
