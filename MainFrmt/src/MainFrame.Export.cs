/*
 * Validates the LED layout and program settings, then exports them as one controller file per
 * controller. It also saves the current frame as a JPG and writes vector files as WMF or DXF.
 * export_led_Click runs a fixed chain of checks; if one fails it shows a message and returns, and
 * if all pass the FormExportUnew dialog supplies the path and flag for startExport. startExport
 * builds a ClassCtrl header for each controller and keeps one ExportDLL.Export per controller in
 * dicEp, keyed by controller key. It then feeds listBitMap to PlayAnimation.ExportU and shows
 * FormExport modally. The exporters' end and error events are queued onto the form's thread with
 * BeginInvoke. There endexport and ErrorExport share the bEndExport and bStopState flags, so only
 * one outcome message appears.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO.Ports;
using System.Reflection;

using System.Runtime;

using System.Drawing.Drawing2D;

using Common;

namespace MainFrmt
{
    /// <summary>
    /// 主界面界面
    /// </summary>
    public partial class MainFrame : System.Windows.Forms.Form
    {
        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void export_led_Click(object sender, EventArgs e)
        {
            // The catch below covers every check and the call to startExport, so any exception
            // only shows its message and stops the export.
            try
            {
                // These flags are cleared before any check, so they stay false even when a later
                // check returns early.
                NowParam.bStopState = false;
                NowParam.bDataNet = false;
                Decompose.ClassComm.bList = false;
                //内存动画，导出时下一次播放时间与dll冲突
                if (NowParam.bAnimationOrLine)
                {
                    // Setting AnimationScala to 1 and redrawing happens only while the in-memory
                    // animation thread runs.
                    if (bThread)
                    {
                        AnimationScala = 1;
                        this.UpdateDrawBitMap();
                    }
                }
                // Any running playback is stopped here; startExport later replaces playani with a
                // new instance.
                if (playani != null)
                {
                    playani.EndPlay();
                }

                // Every file in the Log folder under the application base directory is deleted.
                // GetFiles throws if that folder is absent, and the catch below then shows the
                // message and ends the export.
                string[] file = System.IO.Directory.GetFiles(System.AppDomain.CurrentDomain.BaseDirectory + "Log");
                foreach (string f in file)
                {
                    System.IO.File.Delete(f);
                }
                // The checks run in order: controllers exist, each has a name, programs exist,
                // each program's content is set, then per-port LED counts, connected count, port
                // indexes, tree selection and capacity. Each failure shows localized text when rm
                // is loaded, or the built-in Chinese text otherwise.
                if (NowParam.dicControlPortLine.Count < 1)
                {
                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(this, NowParam.rm.GetString("Tip_ParmErr"));
                    }
                    else
                    {
                        MessageBox.Show(this, "未找到控制器参数，请设置控制器参数。");
                    }
                    return;
                }

                // Any controller with an empty name stops the export; startExport uses this name
                // to build the output file name.
                foreach (LedLineInfo li in NowParam.dicControlPortLine.Values)
                {
                    if (li.iControlname.Length < 1)
                    {
                        if (NowParam.rm != null)
                        {
                            MessageBox.Show(this, NowParam.rm.GetString("Tip_ParmErr"));
                        }
                        else
                        {
                            MessageBox.Show(this, "无效的控制器参数，请设置控制器参数。");
                        }
                        return;
                    }
                }

                if (NowParam.dicAniationList.Count < 1)
                {
                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(this, NowParam.rm.GetString("Tip_Jimu0"));
                    }
                    else
                    {
                        MessageBox.Show(this, "没有找到可用节目");
                    }
                    return;
                }
                // Program keys are shown as key + 1, so key 0 appears as program 1 in every
                // message here.
                foreach (int key in NowParam.dicAniationList.Keys)
                {
                    //序列帧
                    if (NowParam.dicAniationList[key].AnimationMain.bBackD)
                    {
                        // A program flagged bBackD needs a file name for its background before it
                        // can be exported.
                        if (NowParam.dicAniationList[key].AnimationMain.strFileName.Length < 1)
                        {
                            if (NowParam.rm != null)
                            {
                                MessageBox.Show(this, string.Format(NowParam.rm.GetString("Tip_ExportJMErr"), key + 1));
                            }
                            else
                            {
                                MessageBox.Show(this, string.Format("节目-{0}无背景动画无法导出，请删除或不选中！", key + 1));
                            }
                            return;
                        }
                    }

                    // Region rules by iRet: 0 needs a file name, 1 needs a file name or a
                    // non-empty BackColor, 2 needs strName text. Other iRet values are not
                    // checked.
                    foreach (AnimationInfo info in NowParam.dicAniationList[key].DicAniList.Values)
                    {
                        if (info.iRet == 0 && info.strFileName.Length < 1)
                        {
                            if (NowParam.rm != null)
                            {
                                MessageBox.Show(this, string.Format(NowParam.rm.GetString("Tip_ExportJMAniErr"), key + 1));
                            }
                            else
                            {
                                MessageBox.Show(this, "请先设置节目-" + (key + 1).ToString() + "动画分区！");
                            }
                            return;
                        }

                        if (info.iRet == 1 && info.strFileName.Length < 1 && info.BackColor == Color.Empty)
                        {
                            if (NowParam.rm != null)
                            {
                                MessageBox.Show(this, string.Format(NowParam.rm.GetString("Tip_ExportJMBmpErr"), key + 1));
                            }
                            else
                            {
                                MessageBox.Show(this, "请先设置节目-" + (key + 1).ToString() + "图片路径！");
                            }
                            return;
                        }

                        if (info.iRet == 2 && info.strName.Length < 1)
                        {
                            if (NowParam.rm != null)
                            {
                                MessageBox.Show(this, string.Format(NowParam.rm.GetString("Tip_ExportJMTxtErr"), key + 1));
                            }
                            else
                            {
                                MessageBox.Show(this, "请先设置节目-" + (key + 1).ToString() + "文字内容！");
                            }
                            return;
                        }
                    }
                }

                // cnt totals the connected LEDs on every port of every controller so it can be
                // compared with listBitMap.Count below.
                int cnt = 0;
                foreach (int ki in NowParam.dicControlPortLine.Keys)
                {
                    LedLineInfo li = NowParam.dicControlPortLine[ki];
                    foreach (int kii in li.dicPortLine.Keys)
                    {
                        List<ClassLED> lc = li.dicPortLine[kii];

                        cnt += lc.Count;

                        // The per-port limit is iPortLedNum, tripled when Export1to3 is set. For
                        // example, 1024 allows up to 3072 entries, although the message below
                        // still shows the untripled value.
                        int iCount = li.iPortLedNum;
                        if (NowParam.Export1to3)
                        {
                            iCount *= 3;
                            // Chip 11 needs the port's count to be a multiple of 4, so 10 LEDs
                            // fails because 10 % 4 = 2. Other chips need a multiple of 3 unless
                            // strValue is 9. Convert.ToInt32 throws on a non-numeric strValue, and
                            // the outer catch handles it.
                            if (NowParam.iChipID == 11)
                            {
                                if (lc.Count % 4 != 0)
                                {
                                    string strTip = "通道C{0}-P{1}已连线灯数({2})不适用于动感灯箱程序使用！！";
                                    string strWarn = "警告";
                                    MessageBox.Show(this, string.Format(strTip, ki, kii, lc.Count), strWarn);
                                    return;
                                }
                            }
                            else
                            {
                                if (lc.Count % 3 != 0 && Convert.ToInt32(li.strValue) != 9)
                                {
                                    string strTip = "通道C{0}-P{1}已连线灯数({2})不适用于动感灯箱程序使用！！";
                                    string strWarn = "警告";
                                    MessageBox.Show(this, string.Format(strTip, ki, kii, lc.Count), strWarn);
                                    return;
                                }
                            }
                        }

                        // Example: with iPortLedNum 512 and no tripling, a port holding 513 LEDs
                        // stops the export.
                        if (lc.Count > iCount)
                        {
                            string strTip = "通道C{0}-P{1}已连线灯数({2})大于控制器的单通道带载能力{3}";
                            string strWarn = "警告";
                            if (NowParam.rm != null)
                            {
                                strTip = NowParam.rm.GetString("Tip_LedConnectErrMax");
                                strWarn = NowParam.rm.GetString("Warn");
                            }
                            MessageBox.Show(this, string.Format(strTip, ki, kii, lc.Count, li.iPortLedNum), strWarn);
                            return;
                        }

                    }
                }
                // Only a shortfall is checked. Zero connections stops the export, a partial count
                // asks for OK or Cancel, and a count equal to or above listBitMap.Count passes
                // silently.
                if (cnt < this.listBitMap.Count)
                {
                    if (cnt < 1)
                    {
                        if (NowParam.rm != null)
                        {
                            MessageBox.Show(this, NowParam.rm.GetString("Tip_LineConnect"));
                        }
                        else
                        {
                            MessageBox.Show(this, "未找到连线，请先进行连线操作！");
                        }
                        return;
                    }
                    else
                    {
                        string strTip = "并不是所有灯都连线完成,点\"确定\"继续执行,\r　总灯数：{0}个 已连线灯数：{1}个";
                        string strWarn = "警告";
                        if (NowParam.rm != null)
                        {
                            strTip = NowParam.rm.GetString("Tip_LedConnect");
                            strWarn = NowParam.rm.GetString("Warn");
                        }
                        if (MessageBox.Show(this, string.Format(strTip, this.listBitMap.Count, cnt), strWarn, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
                        {
                            return;
                        }
                    }
                }

                // b becomes false when any port key is above iPortNum. Port keys are 1-based,
                // since startExport looks up i + 1 for i below iPortNum, so a key equal to
                // iPortNum is valid.
                bool b = true;
                foreach (LedLineInfo li in NowParam.dicControlPortLine.Values)
                {
                    if (!b)
                    {
                        break;
                    }
                    foreach (int ki in li.dicPortLine.Keys)
                    {
                        if (ki > li.iPortNum)
                        {
                            b = false;
                            break;
                        }
                    }
                }
                if (!b)
                {
                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(this, NowParam.rm.GetString("Tip_ParmErr"));
                    }
                    else
                    {
                        MessageBox.Show(this, "无效的控制器参数，请设置控制器参数。");
                    }
                    return;
                }

                // Tree node tags are split on '|'. A "J" tag holds the program index in its second
                // field, and any other tag holds it in its first. A "Z" tag is skipped and holds
                // no program index.
                for (int i = 0; i < this.treeview_jiemu.Nodes.Count; i++)
                {
                    // Only top-level nodes are visited. An unchecked node clears bExport, so the
                    // check state decides which programs are counted and estimated. int.Parse and
                    // the dictionary lookup throw on a bad tag or a missing program, and the outer
                    // catch handles both.
                    string[] strNameP = this.treeview_jiemu.Nodes[i].Tag.ToString().Split(new char[] { '|' });
                    if (strNameP[0] == "Z")
                    {
                        continue;
                    }
                    int idd = 0;
                    if (strNameP[0] == "J")
                    {
                        idd = int.Parse(strNameP[1].Trim());
                    }
                    else
                    {
                        idd = int.Parse(strNameP[0].Trim());
                        int ij = int.Parse(strNameP[1].Trim());
                    }
                    if (this.treeview_jiemu.Nodes[i].Checked)
                    {
                        NowParam.dicAniationList[idd].bExport = true;
                    }
                    else
                    {
                        NowParam.dicAniationList[idd].bExport = false;
                    }
                }

                //计算容量超限
                float iCurrCntAll = 0f;
                // The capacity estimate is made per controller. It starts at 32 bytes per program
                // (all programs, exported or not). Each exported program then adds frames × (LED
                // bytes + 4 bytes per port).
                int iTest = 0;
                int cnt1 = 0;
                foreach (int k in NowParam.dicControlPortLine.Keys)
                {
                    //每图32字节
                    iCurrCntAll = 32 * NowParam.dicAniationList.Count;
                    // iCurrCntAll is assigned, not added to, at the start of each pass, so each
                    // controller is checked against its own capacity alone.
                    cnt1 = NowParam.dicControlPortLine[k].iPortNum * 4;//每通道块头4字节

                    iTest = 0;
                    foreach (List<ClassLED> lc in NowParam.dicControlPortLine[k].dicPortLine.Values)
                    {
                        // Each list entry counts once when Export1to3 is set and three times
                        // otherwise. For example, 200 entries give 600 without Export1to3.
                        if (NowParam.Export1to3)
                        {
                            iTest += lc.Count;
                        }
                        else
                        {
                            iTest += lc.Count * 3;
                        }
                    }
                    foreach (int kk in NowParam.dicAniationList.Keys)
                    {
                        if (NowParam.dicAniationList[kk].bExport)
                        {
                            // The frame range is inclusive. iPlayODD 0, 1 and 2 divide it by 2, 4
                            // and 8 with integer division, and any other value keeps every frame.
                            // For example, frames 0–99 give 100, or 25 with iPlayODD 1.
                            int iallFrame = (NowParam.dicAniationList[kk].AnimationMain.iEnd - NowParam.dicAniationList[kk].AnimationMain.iStart + 1);
                            //跳帧
                            switch (NowParam.dicAniationList[kk].iPlayODD)
                            {
                                case 0:
                                    iallFrame = iallFrame / 2;
                                    break;
                                case 1:
                                    iallFrame = iallFrame / 4;
                                    break;
                                case 2:
                                    iallFrame = iallFrame / 8;
                                    break;
                            }
                            // Example: 25 frames with 600 LED bytes and 8 ports (32 header bytes)
                            // add 25 × 632 = 15800 bytes.
                            iCurrCntAll += iallFrame * (iTest + cnt1);//每一帧灯数据
                        }
                    }

                    //如果超过预留多少    512
                    if (iCurrCntAll + 512 >= NowParam.dicControlPortLine[k].iConten * 1024 * 1024)
                    {
                        // The test adds 512 bytes of headroom and compares against iConten ×
                        // 1048576. With iConten 8 the limit is 8388608 bytes. The message shows
                        // the estimate plus 200 bytes, in megabytes rounded to two decimals.
                        string strTip = "导出文件信息过大({0}M)大于控制器最大容量{1}M)，请减少动画播放帧数！";
                        string strWarn = "警告";
                        if (NowParam.rm != null)
                        {
                            strTip = NowParam.rm.GetString("Tip_ContentMax");
                            strWarn = NowParam.rm.GetString("Warn");
                        }
                        MessageBox.Show(this, string.Format(strTip, Math.Round((double)((iCurrCntAll + 200f) / 1048576f), 2), NowParam.dicControlPortLine[k].iConten), strWarn);
                        return;
                    }
                }

                DriveInfo[] drives;
                drives = DriveInfo.GetDrives();
                foreach (DriveInfo drive in drives)
                {
                    if (drive.DriveType == DriveType.Removable)
                    {
                        break;
                    }
                }

                // The dialog supplies the target folder (strpath) and the CheckCom flag, and only
                // OK starts the export.
                FormExportUnew frp = new FormExportUnew();
                if (frp.ShowDialog() == DialogResult.OK)
                {
                    this.startExport(frp.strpath, frp.CheckCom);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message.ToString());
            }
        }
        /// <summary>
        /// 导出图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void export_bmp_Click(object sender, EventArgs e)
        {
            // When rm is loaded the filter label is English and only the title is localized.
            SaveFileDialog sfd = new SaveFileDialog();
            if (NowParam.rm != null)
            {
                sfd.Filter = "JPG(*.jpg)|*.jpg";
                sfd.Title = NowParam.rm.GetString("lb_EffPath");
            }
            else
            {
                sfd.Filter = "JPG文件(*.jpg)|*.jpg";
                sfd.Title = "JPG文件导出路径";
            }
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // With Export1to3 set and a drawn bitmap, bpAniDraw is scaled by
                    // AnimationScala. A region the size of bpAnimationPlay is then copied from it,
                    // starting at the padding offset. For example, PadLeft 10, scale 2 and
                    // fAnimatiRadiu 1.5 give a source x of 30.
                    if (NowParam.Export1to3 && bpAniDraw != null)
                    {
                        Bitmap bpRet = new Bitmap(bpAnimationPlay.Width, bpAnimationPlay.Height);
                        Bitmap bp = NowParam.KiResizeImage(bpAniDraw, Convert.ToInt32(bpAniDraw.Width * this.AnimationScala), Convert.ToInt32(bpAniDraw.Height * this.AnimationScala));
                        using (Graphics g = Graphics.FromImage(bpRet))
                        {
                            Rectangle rect = new Rectangle(0, 0, bpRet.Width, bpRet.Height);
                            RectangleF rectF = new RectangleF(PadLeft * this.AnimationScala * NowParam.fAnimatiRadiu, PadTop * this.AnimationScala * NowParam.fAnimatiRadiu, bpRet.Width, bpRet.Height);
                            g.DrawImage(bp, rect, rectF, GraphicsUnit.Pixel);
                        }
                        bpRet.Save(sfd.FileName, ImageFormat.Jpeg);
                    }
                    else
                    {
                        // Otherwise the playback bitmap is saved exactly as shown.
                        this.bpAnimationPlay.Save(sfd.FileName, ImageFormat.Jpeg);
                    }
                }
                catch (Exception ex)
                {
                    // With rm loaded only the exception text is shown; the fallback adds a Chinese
                    // "export failed" prefix.
                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    else
                    {
                        MessageBox.Show("导出失败" + ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// 开始导出
        /// </summary>
        /// <param name="strBasePath"></param>
        /// <param name="bCheck"></param>
        public void startExport(string strBasePath, bool bCheck)
        {
            // Clearing bEndExport lets endexport show the success message once for this run, and
            // ErrorExport can set it to suppress that message.
            NowParam.bEndExport = false;

            // These integer points are computed before listBitMap goes to playani.ExportU below. X
            // is floored and tripled, Y only floored, so (12.7, 4.2) becomes (36, 4).
            for (int i = 0; i < this.listBitMap.Count; i++)
            {
                this.listBitMap[i].iAniPointX = Convert.ToInt32(Math.Floor(this.listBitMap[i].AniPointX)) * 3;
                this.listBitMap[i].iAniPointY = Convert.ToInt32(Math.Floor(this.listBitMap[i].AniPointY));
            }

            // dicEp is cleared so endexport waits only for this run's exporters.
            this.dicEp.Clear();

            string strppath;
            // cnt11 counts programs whose bExport was set from the tree check state and becomes
            // the header's playcount.
            int cnt11 = 0;
            foreach (int k in NowParam.dicAniationList.Keys)
            {
                if (NowParam.dicAniationList[k].bExport)
                {
                    cnt11++;
                }
            }

            //组合生成所有曲线列表
            List<string> lstrControlName = new List<string>();
            // Controllers are numbered in dictionary order, and each file is named
            // "<name>-<n>.led". The first gets type 0x55 and ID 0, and later ones get 0xAA and ID
            // n−1. For example, a second controller named A writes A-2.led with type 0xAA and ID
            // 1.
            int ifenzu = 1;//不分组为1，分组从2开始
            foreach (int k in Common.NowParam.dicControlPortLine.Keys)
            {
                lstrControlName.Add(Common.NowParam.dicControlPortLine[k].iControlname.Trim());
                strppath = strBasePath + "\\" + Common.NowParam.dicControlPortLine[k].iControlname + "-" + ifenzu + ".led";
                Common.NowParam.dicControlPortLine[k].FileName = strppath;

                ExportDLL.ClassCtrl cc = new ExportDLL.ClassCtrl();
                // strValue is parsed as a decimal byte. A non-number or a value above 255 throws
                // here, and the exception reaches the catch in export_led_Click.
                cc.CtrlName = Convert.ToByte(Common.NowParam.dicControlPortLine[k].strValue, 10);
                cc.CtrlType = (byte)(ifenzu == 1 ? 0x55 : 0xAA);
                cc.CtrlID = (byte)(ifenzu - 1);
                cc.ComEn = (byte)(bCheck ? 1 : 0);

                // CtrlName 10 sets the shared iChipID to 0 in NowParam, which also affects later
                // controllers in this loop and later exports.
                if (cc.CtrlName == 10)
                {
                    Common.NowParam.iChipID = 0;
                }
                cc.mLedType = (byte)Common.NowParam.iChipID;//芯片
                cc.channelcount = (byte)(Common.NowParam.dicControlPortLine[k].iPortNum);
                // This value is replaced below by the largest per-port count.
                cc.ChannelCapacity = (ushort)Common.NowParam.dicControlPortLine[k].iPortLedNum;
                cc.bB = (byte)Common.NowParam.iB;
                cc.bR = (byte)Common.NowParam.iR;
                cc.bG = (byte)Common.NowParam.iG;
                cc.bW = (byte)Common.NowParam.iW;
                cc.offset = (byte)Common.NowParam.iOffset;

                List<int> lisC = new List<int>();
                int cnt = 0;
                int cnt1 = 0;
                // Ports 1 to iPortNum are walked in order, and a port without a line adds 0, so
                // listchannel always has iPortNum entries. For example, ports 1 and 3 of 4 holding
                // 30 and 45 entries with Export1to3 give [10,0,15,0], cnt 2 and cnt1 15, since
                // counts are divided by 3 with integer division.
                for (int i = 0; i < Common.NowParam.dicControlPortLine[k].iPortNum; i++)
                {
                    if (Common.NowParam.dicControlPortLine[k].dicPortLine.ContainsKey(i + 1))
                    {
                        cnt++;
                        if (Common.NowParam.Export1to3)
                        {
                            int cntx = Common.NowParam.dicControlPortLine[k].dicPortLine[i + 1].Count / 3;
                            lisC.Add(cntx);
                            if (cntx > cnt1)
                            {
                                cnt1 = cntx;
                            }
                        }
                        else
                        {
                            lisC.Add(Common.NowParam.dicControlPortLine[k].dicPortLine[i + 1].Count);
                            if (Common.NowParam.dicControlPortLine[k].dicPortLine[i + 1].Count > cnt1)
                            {
                                cnt1 = Common.NowParam.dicControlPortLine[k].dicPortLine[i + 1].Count;
                            }
                        }
                    }
                    else
                    {
                        lisC.Add(0);
                    }
                }
                cc.ChannelCapacity = (ushort)cnt1;
                cc.listchannel = lisC;
                cc.usedchannelcount = (byte)(cnt);
                cc.playcount = (ushort)cnt11;

                // If the exporter has no udiskFile, the method returns without showing FormExport
                // or starting playback. Exporters already added for earlier controllers remain in
                // dicEp.
                ExportDLL.Export ep = new ExportDLL.Export(cc, strppath, Common.NowParam.dicControlPortLine[k].dicPortLine, this.sp);
                if (ep.udiskFile == null)
                {
                    return;
                }
                // Both events are subscribed on every exporter; endexport reacts only once all of
                // them report bEnd.
                ep.ExportEndEvent += new EventHandler(ep_ExportEndEvent);
                ep.ErrorEndEvent += new EventHandler(ep_ErrorEndEvent);
                // Dictionary.Add throws on an existing key, so any entry under k is removed first.
                if (dicEp.ContainsKey(k))
                {
                    dicEp.Remove(k);
                }
                dicEp.Add(k, ep);

                ifenzu++;
            }
            // FormExport receives dicEp and the playback source, ExportU starts feeding
            // listBitMap, and ShowDialog then blocks until endexport, ErrorExport or the user
            // closes the dialog.
            fe = new FormExport(strBasePath, this.sp, this.bpAnimation.Width, this.bpAnimation.Height, this, dicEp);
            playani = new PlayAnimation(this.bpAnimationSource, fa, dicEp, this.sp);
            this.playani.ExportU(this.listBitMap);
            fe.ShowDialog(this);
        }
        /// <summary>
        /// 导出文件出错
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ep_ErrorEndEvent(object sender, EventArgs e)
        {
            // BeginInvoke queues ErrorExport on the form's thread without blocking the thread that
            // raised the event.
            MethodInvoker mi = new MethodInvoker(ErrorExport);
            this.BeginInvoke(mi);
        }
        private void ErrorExport()
        {
            if (Common.NowParam.rm != null)
            {
                MessageBox.Show(this, Common.NowParam.rm.GetString("Tip_ExportErr"));
            }
            else
            {
                MessageBox.Show(this, "Ｕ盘文件导出失败！");
            }
            // bEndExport set to true keeps a late completion event from also showing the success
            // message; closing fe sets bStopState back to false.
            Common.NowParam.bStopState = true;
            Common.NowParam.bEndExport = true;
            this.EndExportEndEvent();

            // ExportEnd is called on every exporter, including ones that already finished.
            foreach (int k in dicEp.Keys)
            {
                dicEp[k].ExportEnd();
            }
            if (fe != null)
            {
                fe.Close();
            }
        }
        /// <summary>
        /// 文件导出完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ep_ExportEndEvent(object sender, EventArgs e)
        {
            // The completion handler is queued on the form's thread the same way as the error
            // handler.
            MethodInvoker mi = new MethodInvoker(endexport);
            this.BeginInvoke(mi);
        }
        /// <summary>
        /// 导出结束处理
        /// </summary>
        private void endexport()
        {
            // The lock serializes this check with any other code that locks dicEp.
            lock (this.dicEp)
            {
                // b stays true only when every exporter has bEnd set, so earlier completions do
                // nothing and the last one finishes the run. An empty dicEp also counts as
                // finished.
                bool b = true;
                foreach (ExportDLL.Export ep in this.dicEp.Values)
                {
                    if (!ep.bEnd)
                    {
                        b = false;
                        break;
                    }
                }

                if (b)
                {
                    // After ErrorExport sets bStopState, this branch skips both the message and
                    // the dialog close. The bEndExport guard keeps the success message to a single
                    // display.
                    if (!NowParam.bStopState)
                    {
                        try
                        {
                            if (!Common.NowParam.bEndExport)
                            {
                                Common.NowParam.bEndExport = true;
                                if (NowParam.rm != null)
                                {
                                    MessageBox.Show(this, NowParam.rm.GetString("Tip_ExportOK"));
                                }
                                else
                                {
                                    MessageBox.Show(this, "Ｕ盘文件导出完成！");
                                }
                            }
                            if (fe != null)
                            {
                                fe.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, ex.Message.ToString());
                        }
                    }
                    // bStopState is reset whatever the outcome. EndExportEndEvent is queued rather
                    // than called directly, so it runs after this handler returns.
                    NowParam.bStopState = false;

                    MethodInvoker mi = new MethodInvoker(EndExportEndEvent);
                    this.BeginInvoke(mi);
                }
            }
        }
        /// <summary>
        /// 退出状态
        /// </summary>
        public void EndExportEndEvent()
        {
            // ErrorExport also calls this directly, so playback stops on both the success and the
            // error path.
            NowParam.bStopState = false;
            if (this.playani != null)
            {
                this.playani.EndPlay();
            }
        }
        #endregion

        /// <summary>
        /// 导出矢量文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void export_line_Click(object sender, EventArgs e)
        {
            // With no LED points nothing is written and no message is shown.
            if (this.listBitMap.Count < 1)
            {
                return;
            }

            SaveFileDialog sfd = new SaveFileDialog();
            if (NowParam.rm != null)
            {
                // bReg adds a third DXF filter. FilterIndex is 1-based (1 is WMF, 2 is mirrored
                // WMF, 3 is DXF), and it is passed through TestMetafile to GetBimWMf.
                if (NowParam.bReg)
                {
                    sfd.Filter = string.Format("WMF(*.wmf)|*.wmf|{0}(*.wmf)|*.wmf|DXF(*.dxf)|*.dxf", NowParam.rm.GetString("Tip_Mirr"));
                    sfd.Title = string.Format("WMF、WMF {0}、DXF", NowParam.rm.GetString("Tip_Mirr"));
                }
                else
                {
                    sfd.Filter = string.Format("WMF(*.wmf)|*.wmf|{0}(*.wmf)|*.wmf", NowParam.rm.GetString("Tip_Mirr"));
                    sfd.Title = string.Format("WMF、WMF{0}", NowParam.rm.GetString("Tip_Mirr"));
                }
            }
            else
            {
                if (NowParam.bReg)
                {
                    sfd.Filter = "WMF文件(*.wmf)|*.wmf|镜像输出(*.wmf)|*.wmf|DXF文件(*.dxf)|*.dxf";
                    sfd.Title = "WMF、WMF镜像、DXF文件导出路径";
                }
                else
                {
                    sfd.Filter = "WMF文件(*.wmf)|*.wmf|镜像输出(*.wmf)|*.wmf";
                    sfd.Title = "WMF、WMF镜像文件导出路径";
                }
            }
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                if (!this.TestMetafile(sfd.FileName, sfd.FilterIndex))
                {
                    if (NowParam.rm != null)
                    {
                        MessageBox.Show(this, NowParam.rm.GetString("Tip_ExportErr"));
                    }
                    else
                    {
                        MessageBox.Show(this, "文件导出异常！");
                    }
                }
                else
                {
                    if (NowParam.rm != null)
                    {
                        // With rm loaded the success box is shown without an owner window.
                        MessageBox.Show(NowParam.rm.GetString("Tip_ExportOK"));
                    }
                    else
                    {
                        MessageBox.Show(this, "文件导出完成！");
                    }
                }
            }
        }
        /// <summary>
        /// 导出WMF或DXF文件
        /// </summary>
        /// <param name="strfile"></param>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        private bool TestMetafile(string strfile, int iIndex)
        {
            bool b = false;
            // The format is chosen by the file name's last three characters, not by FilterIndex.
            // Any WMF exception is caught and reported as false.
            if (strfile.Substring(strfile.Length - 3).ToUpper() == "WMF")
            {
                try
                {
                    this.GetBimWMf(strfile, iIndex);
                    b = true;
                }
                catch (Exception)
                {
                    b = false;
                }
            }
            else if (strfile.Substring(strfile.Length - 3).ToUpper() == "DXF")
            {
                if (NowParam.rm != null)
                {
                    // Both branches make the same WriteDXF call and return its result.
                    if (this.CP.WriteDXF(this.listLWDxf, this.listBitMap, this.listLineDxf, this.listLineRed, this.listTextDxf, this.listSPDxf, strfile))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (this.CP.WriteDXF(this.listLWDxf, this.listBitMap, this.listLineDxf, this.listLineRed, this.listTextDxf, this.listSPDxf, strfile))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // A name ending in neither WMF nor DXF returns false.
            return b;
        }
    }
}
