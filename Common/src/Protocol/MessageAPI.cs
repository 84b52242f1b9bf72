/*
 * Byte codes for the controller protocol. Those up to 0x10 are written as MessageCmd into a frame.
 * SEND and the codes from 0x94 up are Mark values: MessageInfo.Mark defaults to SEND, and
 * Compose.getError maps the reply marks to text. The fields are mutable statics, so reassigning
 * one at runtime changes what callers send but not getError's literal cases.
 */
namespace Common.Protocol
{
    /// <summary>
    /// 命令码
    /// </summary>
    public static class MessageAPI
    {
        public static byte UID = 0x00;
        public static byte ADD = 0x01;
        public static byte CONTROLPARAM = 0x02;
        public static byte LEDPARAM = 0x03;
        public static byte CONTENT = 0x04;
        public static byte FLASH = 0x05;
        public static byte BAUD = 0x06;
        public static byte TIME = 0x08;
        public static byte HANDS = 0x09;
        public static byte END = 0x0A;
        public static byte OPEN = 0x0B;
        public static byte CLOSE = 0x0C;
        public static byte READPARAM = 0x0D;
        public static byte READVER = 0x0E;
        public static byte READADD = 0x0F;

        public static byte SEND = 0x14;    // 发送帧
        public static byte RIGHT = 0x94;   // 正确应答
        public static byte ERROR = 0xD4;   // 错误应答
        public static byte TYPEERROR = 0xD5;   // 卡类型不匹配
        public static byte CHECKSUM = 0xD6;   // 校验和错误
        public static byte FORMATERROR = 0xD7;   // 数据格式错误
        public static byte EFRESH = 0x10;
    }
}
