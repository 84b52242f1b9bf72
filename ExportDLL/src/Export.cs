/*
 * Value types that carry program, frame, LED and controller settings into the Export append
 * methods, and file positions from the writer thread to the end-of-export patching.
 */
using System;

namespace ExportDLL
{
    /// <summary>
    /// Program, frame and channel indices locate a piece's slot in GetNextFrameParam; iLeng is its
    /// length inside a batched record.
    /// </summary>
    public struct FramAddr
    {
        public UInt32 mProgramIndex;
        public UInt32 mFrameIndex;
        public UInt32 mChannlIndex;
        public long addr;
        public bool bOK;
        public byte bJC;
        public int iLeng;
    }
    /// <summary>
    /// Table start and frame count, written into bytes 8–11 and 4–7 of the program entry.
    /// </summary>
    public struct FramParamAddr
    {
        public uint mCount;
        public long Add;

    }
   
    public struct PlayTime
    {
        public Boolean mDateEnable;
        public DateTime mBeginDate;
        public DateTime mEndDate;

        public Boolean mTimeEnable;
        public DateTime mBeginTime;
        public DateTime mEndTime;

        public Boolean mWeekEnabled;
        public Boolean mSunEnable;
        public Boolean mMonEnable;
        public Boolean mThuEnable;
        public Boolean mWedEnable;
        public Boolean mTurEnable;
        public Boolean mFriEnable;
        public Boolean mSatEnable;
    }
    public struct ProgramPara
    {
        public UInt16 mIndex;
        public Byte   mModeValue;
        public Byte   mFrameSpeed;
        public UInt32 mFrameCount;
        /// <summary>
        /// Not serialized by Append(List&lt;ProgramPara&gt;); bytes 8–11 get filler and are patched
        /// at the end.
        /// </summary>
        public UInt32 mFrameAddr;
    }

    public struct LEDParam
    {
        public Byte mCount;
        public Byte mLedType;       // LEDType
        public Byte mBusType;       // BusType
    }
    public struct ChannelPara
    {
        public Byte mIndex;
        public Boolean mEnabled;
        /// <summary>
        /// Only the low 16 bits are stored.
        /// </summary>
        public UInt32 mLEDCount;
    }
    public struct FramePara
    {
        public Byte mProgramIndex;   //节目序号
        public UInt32 mIndex;        //帧号
        public UInt32 mCount;        //数据长度
        public UInt16 mRepeat;       //刷新次数
        public UInt32 mNextAddr;     //下一帧位置
        public UInt16 mLen;          //每个通道数据长度
        public bool bhead;
        public bool bEND;
    }
    public struct CtrlerPara
    {
        public Byte mName;
        public Byte mComm;
        public Byte mColor;

        public Byte mChannelCount;
        public UInt16 mChannelCapacity;

        public Byte mBusType;

        public Byte mSwitchMode;
        public Byte mProgramCount;
        public UInt32 mProgramAddr;

        public Byte m_LMD;
    }
}
