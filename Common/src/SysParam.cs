/*
 * Holds program-wide settings, such as connection type, project name, port counts, animation
 * radius, scan rate and line color, and acts as an event hub. Each public method raises one event
 * so that code holding a SysParam instance can tell subscribers about progress values, export
 * completion or failure, the next step or a program number. The handlers belong to one instance,
 * so the code that raises an event and its subscribers must share the same object.
 * bCuurentProgressRun checks whether another process with the current process's name is running.
 */
using System.Diagnostics;

namespace Common
{
    /// <summary>
    /// 系统全局参数类
    /// </summary>
    public class SysParam
    {
        //连接类型
        public int iConnectType;//串口1/以太网2
        // 程序名称
        public string MainName = "LED控制软件";
        // 程序版本
        public string MainVer = "V1.0.1 2015-03-01";
        // 工程名称
        public string ProjName = string.Empty;
        // 屏前路数
        public int iPortsSum = -1;
        // 每路最大点数
        public int iPortMaxNum = -1;
        // 控制器名称
        public string ControlType = string.Empty;
        // 动画半径
        public int iAnimatiRadiu = 5;
        // 扫描频率
        public int iZhenPin = 10;
        // 线宽默认颜色
        public System.Drawing.Color[] lineColor = { System.Drawing.Color.FromArgb(204, 204, 0) };
        /// <summary>
        /// 出错处理
        /// </summary>
        /// <param name="ErrorValue">出错内容</param>
        public static bool ErrorLog(string ErrorValue)
        {            
            return true;
        }
        /// <summary>
        /// 设置uc_progressBar显示数值 添加事件
        /// </summary>
        /// <param name="start">起始值</param>
        /// <param name="end">结束值</param>
        /// <param name="max">最大值 没有值传为-1</param>
        public delegate void setUctoolValue(int start, int end, int max);
            public event setUctoolValue setValueEvent;
            /// <summary>
            /// The event is raised without a null check, so a handler must be attached first or a
            /// NullReferenceException follows; endExport, ErrorExport, setvalueEv and
            /// setExportJieMu behave the same way.
            /// </summary>
            public void startSetValueEvent(int start, int end, int max)
            {
                setValueEvent(start, end, max);             
            }
        /// <summary>
        /// 设置进度条最大值可定制
        /// </summary>
        public delegate void setProgressBarMax(int max,int iControlID);
            public event setProgressBarMax setBarMax;
            public void SetMaxValueEvent(int max,int iControlID)
            {
                // Because of the null check, calling this with no subscriber does nothing.
                if (setBarMax != null) setBarMax(max, iControlID);
            }
        /// <summary>
        /// 设置进度条当前值可定制
        /// </summary>
        public delegate void setProgressBarValue(int val,int iControlID);
            public event setProgressBarValue setBarVal;
            /// <summary>
            /// The first argument is passed on as the bar's current value, whatever its name.
            /// </summary>
            public void SetValueEvent(int max, int iControlID)
            {
                if (setBarVal != null) setBarVal(max, iControlID);
            }

 
            public delegate void setProgressBarMax2(int max,string strTi);
            public event setProgressBarMax2 setBarMax2;
            /// <summary>
            /// Unlike SetMaxValueEvent, this variant passes a title string in place of a control
            /// ID.
            /// </summary>
            public void SetMaxValueEvent2(int max,string strti)
            {
                if (setBarMax2 != null) setBarMax2(max,strti);
            }
        /// <summary>
        /// 设置进度条当前值可定制
        /// </summary>
            public delegate void setProgressBarValue2(int val);
            public event setProgressBarValue2 setBarVal2;
            /// <summary>
            /// Passes only a value, so subscribers cannot tell which control it is for.
            /// </summary>
            public void SetValueEvent2(int max)
            {
                if (setBarVal2 != null) setBarVal2(max);
            }
            /// <summary>
            /// 导出结束添加委托
            /// </summary>
            public delegate void setExportEnd(string strBasePath);
            public event setExportEnd setEndtExportEvent;
            public void endExport(string ep)
            {
                setEndtExportEvent(ep);
            }
            /// <summary>
            /// 导出错误
            /// </summary>
            public delegate void setExportEndError();
            public event setExportEndError setErrorExportEvent;
            public void ErrorExport()
            {
                setErrorExportEvent();
            }
            /// <summary>
            /// 下一步，事件添加
            /// </summary>
            public delegate void setStepValue();
            public event setStepValue setvalueEvent2;
            public void setvalueEv()
            {
                setvalueEvent2();
            }
            /// <summary>
            /// 更新节目名称参数
            /// </summary>
            /// <param name="Jm"></param>
            public delegate void UpdateJieMu(int Jm);
            public event UpdateJieMu setUpdateJieMuEvent;
            public void setExportJieMu(int iJM)
            {
                setUpdateJieMuEvent(iJM);
            }
            /// <summary>
            /// 判断进程是否启动
            /// </summary>
            public bool bCuurentProgressRun()
            {
                // GetProcessesByName also returns the current process, so a count above 1 means at
                // least one other process shares the name; with two copies running, Length is 2
                // and the result is true.
                string strt = Process.GetCurrentProcess().ProcessName;
                Process[] progressNumber = Process.GetProcessesByName(strt);
                if (progressNumber.Length > 1)
                {
                    return true;
                }
                return false;
            }
    }
}
