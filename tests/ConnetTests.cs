/*
 * Tests the UDP transport against a loopback UdpClient that plays the controller. SendAndReceive
 * opens the connection, sends one message to that peer, sends the received frame back with only
 * the status byte changed, and waits for the reply event. The first test checks the frame layout,
 * checksum and decoded reply; the second checks an error status on a connection that was closed
 * and then opened again.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common.Protocol;
using Connet;
using Xunit;

namespace Tests
{
    public class ConnetTests
    {
        // A UDP peer on this machine stands for the controller: it answers each frame with a reply
        // whose status byte (index 15) is the given mark.
        private static MessageInfo SendAndReceive(byte replyMark, out byte[] received, Connet_net net)
        {
            // Port 0 lets the system pick a free port; that endpoint becomes msg.RemoteEnd, so the
            // frame is sent here.
            using (UdpClient controller = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                Assert.True(net.Init(null));
                MessageInfo reply = null;
                // The handler stores the reply and then signals; waiting on this event below
                // ensures reply is set before it is returned.
                ManualResetEvent got = new ManualResetEvent(false);
                net.ReceiveSerialPortDataEvent += mi => { reply = mi; got.Set(); };
                try
                {
                    MessageInfo msg = new MessageInfo();
                    msg.MessageCmd = 0x21;
                    msg.ControlType = 0x07;
                    msg.Mark = MessageAPI.SEND;
                    msg.Data = new byte[] { 1, 2, 3 };
                    msg.RemoteEnd = controller.Client.LocalEndPoint;
                    Assert.True(net.SendMessage(msg));

                    IPEndPoint from = null;
                    controller.Client.ReceiveTimeout = 5000;
                    received = controller.Receive(ref from);
                    byte[] answer = new byte[received.Length];
                    Array.Copy(received, answer, received.Length);
                    // Only byte 15 changes, so command 0x21 and type 0x07 come back unchanged,
                    // which is why the test expects ControlType 0x07 in the reply.
                    answer[15] = replyMark;
                    controller.Send(answer, answer.Length, from);
                    Assert.True(got.WaitOne(5000), "no reply raised");
                }
                finally
                {
                    // Runs even when an assert fails, so a failed test still closes the
                    // connection.
                    net.CloseEquipmentConnect();
                }
                return reply;
            }
        }

        [Fact]
        public void SendMessage_FramesTheMessageAndRaisesTheControllersReply()
        {
            byte[] sent;
            MessageInfo reply = SendAndReceive(0x94, out sent, new Connet_net());
            // 7C 3C FF, checksum, header, command, type, mark, address, length, data
            Assert.Equal(new byte[] { 0x7C, 0x3C, 0xFF }, new[] { sent[0], sent[1], sent[2] });
            // A 22-byte header plus the three data bytes gives 25.
            Assert.Equal(22 + 3, sent.Length);
            Assert.Equal(0x21, sent[13]);
            Assert.Equal(0x07, sent[14]);
            Assert.Equal(3, sent[20]);
            Assert.Equal(new byte[] { 1, 2, 3 }, new[] { sent[22], sent[23], sent[24] });
            // The checksum at index 3 is the sum of bytes 4 onward, wrapping modulo 256 in a byte.
            byte sum = 0;
            for (int i = 4; i < sent.Length; i++) sum += sent[i];
            Assert.Equal(sum, sent[3]);
            Assert.Equal(0x94, reply.Mark);
            Assert.Equal("正确应答", reply.Error);
            Assert.Equal(0x07, reply.ControlType);
        }

        [Fact]
        public void ErrorReply_IsReportedWithItsStatus()
        {
            byte[] sent;
            // on a connection that was closed and opened again
            Connet_net net = new Connet_net();
            Assert.True(net.Init(null));
            // SendAndReceive calls Init again, so the test covers reopening a closed connection.
            net.CloseEquipmentConnect();
            MessageInfo reply = SendAndReceive(0xD4, out sent, net);
            Assert.Equal(0xD4, reply.Mark);
            Assert.Equal("错误应答", reply.Error);
        }
    }
}
