namespace Common.Protocol
{
    /// <summary>
    /// 串口与以太网接收的数据结构体
    /// </summary>
    public class MessageInfo
    {

        /// <summary>
        /// Must be a byte[] of at most 2024 bytes when passed to ProtocalCompose.
        /// </summary>
        public object Data;  //数据信息
        public byte MessageCmd = 0xFF;//通讯命令
        public byte ControlType = 0xFF;
        /// <summary>
        /// Defaults to a send frame.
        /// </summary>
        public byte Mark = Common.Protocol.MessageAPI.SEND;//命令码
        public int DataLength;//数据长度
        public byte[] SendData;//数据
        public int SaveAdd;//Flash Block 中的起始地址
        public System.Net.EndPoint RemoteEnd;
        public string Error;//通讯命令描述
    }
}
