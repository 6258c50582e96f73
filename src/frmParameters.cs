/*
 * Lets the user view and edit a device's parameter set in a tree of groups beside a three-column
 * grid. Upload reads every setting from the device through Getting into the shared
 * frmMain.M_SysInfo and M_GprsParts structures (MachinetoRam), then turns them into display
 * strings in ParsInfo (RamtoHMI). Download runs the reverse path through HMItoRam and
 * RamtoMachine, which writes through Setting. Encode_Command takes tagged reply lines and writes
 * them straight into ParsInfo. The grid shows only the rows of the selected tree node, and the
 * field indices iPIndex and iCIndex tie grid edits back to ParsInfo. Edits are checked in
 * EndCellEdit, combo and masked editors are swapped in by StartCellEdit, and Modbus device child
 * nodes are added and removed through a context menu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.Threading;
namespace GPRS_Utility
{
    public partial class frmParameters : Form
    {
        /// <summary>
        /// Needs the main form: its language string, status strip, progress bar, file menu and
        /// logout are all reached through Mf for the life of this form.
        /// </summary>
        public frmParameters(frmMain Mf)
        {
            // The UI culture is set before InitializeComponent, so the ComponentResourceManager
            // calls there load the resources localized for the main form's language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Mf.strLanguage);
            InitializeComponent();
            // Items[0] is AddMdev, the first item the designer adds to cMenu. Its drop-down list
            // of device names is filled in frmParameters_Load, and picking a name runs
            // tsmiModbusList_DropDownItemClicked.
            tsmiModbusList = (ToolStripMenuItem)cMenu.Items[0];
            tsmiModbusList.DropDownItemClicked += new ToolStripItemClickedEventHandler(tsmiModbusList_DropDownItemClicked);
            // Used for every status and message-box text through GetString, so the strings follow
            // the culture set above.
            rm = new ResourceManager("GPRS_Utility.Properties.Resources", Assembly.GetExecutingAssembly());
            MFrm = Mf;
        }

        /// <summary>
        /// Addressed as (root index, child index or -1 for a root node, field, row). The code uses
        /// fields 0 to 2 for the three grid columns, with 1 being the value, 3 for the editable
        /// flag "0"/"1", 4 for the editor type, 5 for the combo list kind, and 6 and 7 for the
        /// upper and lower limits.
        /// </summary>
        public clsPartsInfo ParsInfo = new clsPartsInfo(); // HMI上參數資料
        /// <summary>
        /// Setting writes values to the device and Getting reads them back. Each call returns a
        /// success flag and a message through an out string.
        /// </summary>
        public CLSSetting Setting = new CLSSetting();
        public CLSGetting Getting = new CLSGetting();

        private ToolStripMenuItem tsmiModbusList; // 加入Modbus Device節點，之Device清單功能表開關
        private frmMain MFrm; // 主視窗
        private ResourceManager rm;
        /// <summary>
        /// Index 3 is the Modbus device group.
        /// </summary>
        private int MDevRootIndex = 3;
        private int iMaxEvtLen; // 每個事件的字元長度,確保換行位置
        /// <summary>
        /// The combo cell that StartCellEdit last placed in the grid. EndCellEdit copies its Value
        /// back when the row's editor type is "cob".
        /// </summary>
        private DataGridViewComboBoxCell dgvcbc1 = new DataGridViewComboBoxCell();
        private List<string> strItem = new List<string>();

        /// <summary>
        /// iLevel, iPIndex and iCIndex are set by tvwSysPars_AfterSelect and by a right-click in
        /// tvwSysPars_MouseDown. EndCellEdit and txtEMailPwd_Leave read them to find where an edit
        /// belongs in ParsInfo. StartCellEdit works out its own local copies instead of using
        /// these.
        /// </summary>
        private int iLevel; // DataGridView 目前選定的TreeView層級
        private int iPIndex; // DataGridView 目前選定的TreeView的Parent Index
        private int iCIndex; // DataGridView 目前選定的TreeView的ChildNode Index
        /// <summary>
        /// Saved when the tree loses focus and painted blue. The next AfterSelect paints it back to
        /// white on black.
        /// </summary>
        private TreeNode SelectNode; // 樹狀結構中目前被選定之節點
        private Color NodeColor;

        /// <summary>
        /// 當表單首次被顯示時才會初始化各式參數
        /// </summary>
        private void frmParameters_Load(object sender, EventArgs e)
        {
            rm = new ResourceManager("GPRS_Utility.Properties.Resources", Assembly.GetExecutingAssembly());
            // The main form's file menu stays enabled only while this form is open.
            // frmParameters_FormClosed disables it again.
            MFrm.MFile.Enabled = true; /* 致能資料檔功能表 */

            // 加入Modbus Device到節點目錄裡
            for (int i = 0; i < frmMain.Lannotra_Modbus_Num; i++)
            {
                // The names are added in list order. A clicked name is later mapped back to its
                // list position by FindModbusDevice, which compares the text against these same
                // names.
                tsmiModbusList.DropDownItems.Add(frmMain.Lannotra_Mdev[i].name);
            }
        }

        /// <summary>
        /// 表單關閉時, 禁能資料檔檔案功能列, 不可執行儲存功能
        /// </summary>
        private void frmParameters_FormClosed(object sender, FormClosedEventArgs e)
        {
            MFrm.MFile.Enabled = false; // 禁能資料檔檔案功能列
        }

        private void frmParameters_Shown(object sender, EventArgs e)
        {
            // Passing nulls runs the full upload once when the form is first shown, so the grid
            // starts out with the device's current values.
            btnUpLoad_Click(null,null);
        }
        /// <summary>
        /// 將GT5機上設定值上覆至HMI上
        /// </summary>
        private void btnUpLoad_Click(object sender, EventArgs e)
        {
            string strMsg;
            bool allflag;

            // The status text is set and Application.DoEvents is called before the blocking serial
            // exchange, so the label and the wait cursor are painted before the UI thread stops.
            strMsg = rm.GetString("strReading");
            MFrm.tsplblCmdStatus.Text = strMsg;
            Application.DoEvents();
            this.Cursor = Cursors.WaitCursor;
            this.Refresh();
            MFrm.tspMainProgress.Visible = true;   // 設定ProgressBar狀態
            MFrm.tspMainProgress.Value = 0; allflag = false;   // 初始化程式檢視
            Setting.set99Debug(0, out strMsg);
            bool boLogin = false;
            // Unread serial input is thrown away before the login query, so the reply that is
            // parsed belongs to that query.
            if (frmMain.serialPort1.IsOpen)
                frmMain.serialPort1.DiscardInBuffer();
            int iSysRights = 0;
            Getting.getIsLoginFlag(out boLogin, out iSysRights, out strMsg);
            // When not logged in, the progress bar and status are reset, the main form logs out
            // and this form closes. Nothing is read from the device.
            if (!boLogin)
            {
                this.Cursor = Cursors.Default;
                strMsg = rm.GetString("strUnLogin");
                MessageBox.Show(strMsg);
                MFrm.tspMainProgress.Visible = false;
                MFrm.tsplblCmdStatus.Text = "";
                MFrm.logout();
                this.Close();
                return;
            }
            // RamtoHMI runs whatever MachinetoRam returns, so after a failed read the grid shows
            // whatever the shared structures hold. Only the final message depends on allflag.
            allflag = MachinetoRam();   // 資料由RAM到HMI
            RamtoHMI();                 // RAM至GT5到HMI上
            MFrm.tspMainProgress.Value = 100;
            if (allflag)
            {
                this.Cursor = Cursors.Default;
                strMsg = rm.GetString("strUploadSuccess");
                MFrm.setlblCmdStatus(1, strMsg);
                MessageBox.Show(strMsg);
            }
            else
            {
                this.Cursor = Cursors.Default;
                strMsg = rm.GetString("strUploadFail");
                MFrm.setlblCmdStatus(0, strMsg);               // "讀取參數失敗!"
                MessageBox.Show(strMsg);

            }
            MFrm.tspMainProgress.Visible = false;   // 重設ProgressBar狀態
        }

        /// <summary>
        /// 將HMI上顯示值設定到GT5機上
        /// </summary>
        private void btnDownLoad_Click(object sender, EventArgs e)
        {
            // Sends the values in the grid to the device after the user confirms. It first
            // refreshes the shared system event texts for the current language.
            string strMsg, strFormText;
            DialogResult deResult;
            int iLanguageindex = 0;
            bool allflag = false;

            strMsg = rm.GetString("strIsSaveConfigure"); // Configure setting is saved. \nContinue?
            strFormText = rm.GetString("strSaveConfigureTitle");  // Save Configure
            // Choosing Cancel returns before anything is changed, including the event texts below.
            deResult = MessageBox.Show(strMsg, strFormText, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
            if (deResult == DialogResult.Cancel)
                return;
            iLanguageindex = 0;

            // Copies the event text table for the language: "en", "zh-CHT" and "zh-CHS" pick their
            // own tables, and any other language falls back to English. Every index below
            // SystemEvtNum is overwritten.
            while (iLanguageindex < frmMain.SystemEvtNum)
            {
                if (MFrm.strLanguage == "en")
                    frmMain.strCurSystemEvt[iLanguageindex] = frmMain.strSystemEvtMsg_EN[iLanguageindex];
                else if (MFrm.strLanguage == "zh-CHT")
                    frmMain.strCurSystemEvt[iLanguageindex] = frmMain.strSystemEvtMsg_CHT[iLanguageindex];
                else if (MFrm.strLanguage == "zh-CHS")
                    frmMain.strCurSystemEvt[iLanguageindex] = frmMain.strSystemEvtMsg_CHS[iLanguageindex];
                else
                    frmMain.strCurSystemEvt[iLanguageindex] = frmMain.strSystemEvtMsg_EN[iLanguageindex];
                iLanguageindex += 1;
            }
            this.Cursor = Cursors.WaitCursor;
            strMsg = rm.GetString("strSetting");
            MFrm.tsplblCmdStatus.Text = strMsg;
            Application.DoEvents();
            this.Refresh();
            MFrm.tspMainProgress.Visible = true;   // 設定ProgressBar狀態
            MFrm.tspMainProgress.Value = 0; allflag = false;   // 初始化程式檢視
            Setting.set99Debug(0, out strMsg);

            bool boLogin = false;
            if (frmMain.serialPort1.IsOpen)
                frmMain.serialPort1.DiscardInBuffer();
            int iSysRights = 0; //System Rights
            Getting.getIsLoginFlag(out boLogin, out iSysRights, out strMsg);
            // Unlike the upload path, a failed login here logs out but leaves this form open.
            if (!boLogin)
            {
                this.Cursor = Cursors.Default;
                strMsg = rm.GetString("strUnLogin");
                MessageBox.Show(strMsg);
                MFrm.tspMainProgress.Visible = false;
                MFrm.tsplblCmdStatus.Text = "";
                MFrm.logout();
                return;
            }

            // The order matters: HMItoRam fills the shared structures from ParsInfo, and
            // RamtoMachine sends those structures. allflag reflects only the device writes.
            HMItoRam();             // HMI上資料到RAM
            allflag = RamtoMachine(false); //資料由RAM到機器
            MFrm.tspMainProgress.Value = 100;
            if (allflag)
            {
                this.Cursor = Cursors.Default;
                strMsg = rm.GetString("strDownloadSuccess");
                MFrm.setlblCmdStatus(1, strMsg);
                MessageBox.Show(strMsg);
            }
            else
            {
                this.Cursor = Cursors.Default;
                strMsg = rm.GetString("strDownloadFail");
                MFrm.setlblCmdStatus(0, strMsg);
                MessageBox.Show(strMsg);
            }
            MFrm.tspMainProgress.Visible = false;   // 重設ProgressBar狀態
        }

        // 收集每個Group下DataGridView的內容 => HTML Form
        public void HMItoRam()
        {
            // Converts the ParsInfo value strings back into the shared frmMain structures. The
            // progress bar runs from 0 to 10 here, and RamtoMachine carries on from 11.
            MFrm.tspMainProgress.Value = 0;
            frmMain.M_SysInfo.cMachineID = ParsInfo.GetGridData(0, 0, 1, 0);
            // An empty SIM number is sent as the marker "(-CLR)". Encode_Command turns that same
            // marker back into an empty cell when it is read.
            if (ParsInfo.GetGridData(0, 0, 1, 1) == "")
                frmMain.M_SysInfo.cSIMNumber = "(-CLR)";
            else
                frmMain.M_SysInfo.cSIMNumber = ParsInfo.GetGridData(0, 0, 1, 1);
            // Text choices are mapped back to device codes by the Str_To_Int helpers. Any unknown
            // text gets that helper's default code, for example "RTU" is 0 and anything else that
            // is not "E-Mail" is also 0.
            frmMain.M_SysInfo.iFun_Mode = Fun_Mode_Str_To_Int(ParsInfo.GetGridData(0, 0, 1, 2));
            frmMain.M_SysInfo.iIOScanTm = Convert.ToUInt32(ParsInfo.GetGridData(0, 0, 1, 3));
            frmMain.M_SysInfo.iEnbGPS = Enb_GPS_Str_To_Int(ParsInfo.GetGridData(0, 0, 1, 4));

            // IO信息收集值Ram 之後,進度條位置
            MFrm.tspMainProgress.Value = 1;

            // GPRS 信息收集值Ram 之後,進度條位置
            frmMain.M_GprsParts.cAPN = ParsInfo.GetGridData(0, 1, 1, 0);
            frmMain.M_GprsParts.cUserName = ParsInfo.GetGridData(0, 1, 1, 1);
            frmMain.M_GprsParts.cPwd = ParsInfo.GetGridData(0, 1, 1, 2);
            MFrm.tspMainProgress.Value = 2;
            // Convert.ToUInt32 throws on text that is not a number. Numeric rows are kept numeric
            // by the "num" check in EndCellEdit, which replaces bad input with the lower limit.
            frmMain.M_SysInfo.iDeviceID = Convert.ToUInt32(ParsInfo.GetGridData(0, 2, 1, 0));
            frmMain.M_SysInfo.iIOSendTm = Convert.ToUInt32(ParsInfo.GetGridData(0, 2, 1, 1));
            frmMain.M_SysInfo.iHeartbeatTm = Convert.ToUInt32(ParsInfo.GetGridData(0, 2, 1, 2));
            MFrm.tspMainProgress.Value = 3;
            frmMain.M_GprsParts.cSerDN = ParsInfo.GetGridData(0, 3, 1, 0);
            frmMain.M_GprsParts.cSerIP = ParsInfo.GetGridData(0, 3, 1, 1);
            frmMain.M_GprsParts.dwSerPort = Convert.ToUInt32(ParsInfo.GetGridData(0, 3, 1, 2));
            frmMain.M_GprsParts.cPri_DNS = ParsInfo.GetGridData(0, 3, 1, 3);
            frmMain.M_GprsParts.cSec_DNS = ParsInfo.GetGridData(0, 3, 1, 4);
            MFrm.tspMainProgress.Value = 4;

            MFrm.tspMainProgress.Value = 5;

            MFrm.tspMainProgress.Value = 6;

            MFrm.tspMainProgress.Value = 7;

            // DI信息收集至HMI上
            for (int i = 0; i < 4; i++)
            {
                // Group 1 holds four DI child nodes with six rows each. Rows 0 to 5 are the type,
                // hold seconds, return seconds, DO channel, DO output seconds and DO condition.
                frmMain.M_SysInfo.DIInfo[i].bDIType = DI_Type_Str_To_Int(ParsInfo.GetGridData(1, i, 1, 0));
                frmMain.M_SysInfo.DIInfo[i].DIHoldSec = Convert.ToUInt32(ParsInfo.GetGridData(1, i, 1, 1));
                frmMain.M_SysInfo.DIInfo[i].DIReturnSec = Convert.ToUInt32(ParsInfo.GetGridData(1, i, 1, 2));
                frmMain.M_SysInfo.DIInfo[i].bDOChannel = Convert.ToUInt32(ParsInfo.GetGridData(1, i, 1, 3));
                frmMain.M_SysInfo.DIInfo[i].DOOutputSec = Convert.ToUInt32(ParsInfo.GetGridData(1, i, 1, 4));
                frmMain.M_SysInfo.DIInfo[i].bControlDOType = DO_Codition_Str_To_Int(ParsInfo.GetGridData(1, i, 1, 5));
            }
            MFrm.tspMainProgress.Value = 8;
            // AI信息收集至HMI上
            for (int i = 0; i < 4; i++)
            {
                // Group 2 holds four AI child nodes. Each has two sensor settings of seven rows,
                // so setting 0 uses rows 0 to 6 and setting 1 uses rows 7 to 13.
                frmMain.M_SysInfo.AIInfo[i].bAIType[0] = AI_Type_Str_To_Int(ParsInfo.GetGridData(2, i, 1, 0));
                // The trigger is stored as an integer in hundredths. For example "12.34" becomes
                // 1234 and "5" becomes 500. The value is scaled as a decimal, so "4.35" gives 435
                // and not 434; any digits past two decimals are truncated by the int cast.
                frmMain.M_SysInfo.AIInfo[i].AITriggerValue[0] = (int)((decimal)Convert.ToDouble(ParsInfo.GetGridData(2, i, 1, 1)) * 100);
                frmMain.M_SysInfo.AIInfo[i].AIHoldSec[0] = Convert.ToUInt32(ParsInfo.GetGridData(2, i, 1, 2));
                frmMain.M_SysInfo.AIInfo[i].AIReturnSec[0] = Convert.ToUInt32(ParsInfo.GetGridData(2, i, 1, 3));
                frmMain.M_SysInfo.AIInfo[i].bDOChannel[0] = Convert.ToUInt32(ParsInfo.GetGridData(2, i, 1, 4));
                frmMain.M_SysInfo.AIInfo[i].DOOutputSec[0] = Convert.ToUInt32(ParsInfo.GetGridData(2, i, 1, 5));
                frmMain.M_SysInfo.AIInfo[i].bControlDOType[0] = DO_Codition_Str_To_Int(ParsInfo.GetGridData(2, i, 1, 6));
                frmMain.M_SysInfo.AIInfo[i].bAIType[1] = AI_Type_Str_To_Int(ParsInfo.GetGridData(2, i, 1, 7));
                // The second setting's trigger at row 8 goes through the same hundredths scaling
                // as row 1.
                frmMain.M_SysInfo.AIInfo[i].AITriggerValue[1] = (int)((decimal)Convert.ToDouble(ParsInfo.GetGridData(2, i, 1, 8)) * 100);
                frmMain.M_SysInfo.AIInfo[i].AIHoldSec[1] = Convert.ToUInt32(ParsInfo.GetGridData(2, i, 1, 9));
                frmMain.M_SysInfo.AIInfo[i].AIReturnSec[1] = Convert.ToUInt32(ParsInfo.GetGridData(2, i, 1, 10));
                frmMain.M_SysInfo.AIInfo[i].bDOChannel[1] = Convert.ToUInt32(ParsInfo.GetGridData(2, i, 1, 11));
                frmMain.M_SysInfo.AIInfo[i].DOOutputSec[1] = Convert.ToUInt32(ParsInfo.GetGridData(2, i, 1, 12));
                frmMain.M_SysInfo.AIInfo[i].bControlDOType[1] = DO_Codition_Str_To_Int(ParsInfo.GetGridData(2, i, 1, 13)); 
            }
            MFrm.tspMainProgress.Value = 9;
            MFrm.tspMainProgress.Value = 10;
        }

        // 設定Ram到GT5-540機上
        public bool RamtoMachine(bool IsWritetoFile)
        {
            // Writes the shared structures to the device group by group. Each step's message is
            // appended to txtWriteMsg, and the return value is true only if every step succeeded.
            string strMsg;
            bool bRW = false; // R/W 狀態
            bool AllRW = true; // 最終是否設定所有群組都正確OK !!(AND)
            int iSensorCfgCount;
            int ioffset;
            // The port's current ReadTimeout is saved, raised to 15000 ms for these writes, and
            // put back just before the return.
            int TimeOut = frmMain.serialPort1.ReadTimeout;
            frmMain.serialPort1.ReadTimeout = 15000;

            MFrm.tspMainProgress.Value = 11;
            Setting.IsSaveFile = IsWritetoFile;
            // The IO scan time and the send and heartbeat times are first written as zero. The
            // configured values are written last, after every other group, so the zero settings
            // are in force while the rest is being changed.
            bRW = Setting.set79IO_ScanTime(0, out strMsg); AllRW &= bRW;
            // Each log line shows the running AllRW, not the result of that step alone, followed
            // by the device message.
            txtWriteMsg.Text += "IOScanTm = " + AllRW + "," + strMsg + "\r\n";
            bRW = Setting.set101RTU_UpdateTime(0, 0, out strMsg); AllRW &= bRW;
            txtWriteMsg.Text += "IOSendTm(0),iHeartbeatTm(0) = " + AllRW + "," + strMsg + "\r\n";
            // iGroupID is sent as it is held in M_SysInfo. HMItoRam does not take it from the
            // grid.
            bRW = Setting.set00MachineID(frmMain.M_SysInfo.cMachineID, frmMain.M_SysInfo.iGroupID, frmMain.M_SysInfo.iDeviceID, out strMsg); AllRW &= bRW;
            txtWriteMsg.Text += "MachineID = " + AllRW + "," + strMsg + "\r\n";
            bRW = Setting.set102FuntionMode(frmMain.M_SysInfo.iFun_Mode, out strMsg); AllRW &= bRW;
            txtWriteMsg.Text += "Fun_Mode = " + AllRW + "," + strMsg + "\r\n";
            MFrm.tspMainProgress.Value = 15;
            bRW = Setting.set02SIMNumber(frmMain.M_SysInfo.cSIMNumber, out strMsg); AllRW &= bRW;
            txtWriteMsg.Text += "SIMNumber = " + AllRW + "," + strMsg + "\r\n";

            MFrm.tspMainProgress.Value = 17;


            MFrm.tspMainProgress.Value = 19;
            bRW &= Setting.set78GPRS_APN(frmMain.M_GprsParts.cAPN, frmMain.M_GprsParts.cUserName, frmMain.M_GprsParts.cPwd, out strMsg); AllRW &= bRW;
            txtWriteMsg.Text += "GPRS APN = " + AllRW + "," + strMsg + "\r\n";
            MFrm.tspMainProgress.Value = 21;

            MFrm.tspMainProgress.Value = 22;
            bRW &= Setting.set76MailSvrIP(frmMain.M_GprsParts.cSerIP, frmMain.M_GprsParts.cSerDN, frmMain.M_GprsParts.dwSerPort, out strMsg); AllRW &= bRW;
            txtWriteMsg.Text += "ServerIP,DN,Port = " + AllRW + "," + strMsg + "\r\n";
            MFrm.tspMainProgress.Value = 24;

            MFrm.tspMainProgress.Value = 26;

            MFrm.tspMainProgress.Value = 28;

            MFrm.tspMainProgress.Value = 30;
            bRW &= Setting.set77GPRS_DNS(frmMain.M_GprsParts.cPri_DNS, frmMain.M_GprsParts.cSec_DNS, out strMsg); AllRW &= bRW;
            txtWriteMsg.Text += "DNS Sever = " + AllRW + "," + strMsg + "\r\n";
            MFrm.tspMainProgress.Value = 32;


            MFrm.tspMainProgress.Value = 34;
            MFrm.tspMainProgress.Value += 20;
            // Progress reaches 54 here (34 plus 20). The four DI writes add 3 each to reach 66,
            // the four AI channels add 3 each to reach 78, and the bar is then set to 80.
            for (ioffset = 0; ioffset < 4; ioffset++)
            {
                bRW &= Setting.set107DIInfo((uint)ioffset, frmMain.M_SysInfo.DIInfo[ioffset].bDIType, frmMain.M_SysInfo.DIInfo[ioffset].DIHoldSec,
                    frmMain.M_SysInfo.DIInfo[ioffset].DIReturnSec, frmMain.M_SysInfo.DIInfo[ioffset].bControlDOType, frmMain.M_SysInfo.DIInfo[ioffset].bDOChannel,
                    frmMain.M_SysInfo.DIInfo[ioffset].DOOutputSec, out strMsg); AllRW &= bRW;
                txtWriteMsg.Text += "DI Info = " + AllRW + "," + strMsg + "\r\n";
                MFrm.tspMainProgress.Value += 3;
            }
            for (ioffset = 0; ioffset < 4; ioffset++)
            {
                for (iSensorCfgCount = 0; iSensorCfgCount < 2; iSensorCfgCount++)
                {
                    // Each AI channel sends two settings, indexed 0 and 1, which match the two
                    // seven-row blocks in the grid.
                    bRW &= Setting.set113AIInfo((uint)ioffset, (uint)iSensorCfgCount, frmMain.M_SysInfo.AIInfo[ioffset].bAIType[iSensorCfgCount],
                    frmMain.M_SysInfo.AIInfo[ioffset].AITriggerValue[iSensorCfgCount], frmMain.M_SysInfo.AIInfo[ioffset].AIHoldSec[iSensorCfgCount],
                    frmMain.M_SysInfo.AIInfo[ioffset].AIReturnSec[iSensorCfgCount], frmMain.M_SysInfo.AIInfo[ioffset].bControlDOType[iSensorCfgCount],
                    frmMain.M_SysInfo.AIInfo[ioffset].bDOChannel[iSensorCfgCount], frmMain.M_SysInfo.AIInfo[ioffset].DOOutputSec[iSensorCfgCount],
                    out strMsg); AllRW &= bRW;
                    txtWriteMsg.Text += "AI Info = " + AllRW + "," + strMsg + "\r\n";
                }
                MFrm.tspMainProgress.Value += 3;
            }
            bRW &= Setting.set104GPS(frmMain.M_SysInfo.iEnbGPS, out strMsg); AllRW &= bRW;
            txtWriteMsg.Text += "GPS = " + AllRW + "," + strMsg + "\r\n";

            MFrm.tspMainProgress.Value = 80;
            // The real IO scan time and update times are written here, after everything else.
            bRW &= Setting.set79IO_ScanTime(frmMain.M_SysInfo.iIOScanTm, out strMsg); AllRW &= bRW;
            txtWriteMsg.Text += "IOScanTm = " + AllRW + "," + strMsg + "\r\n";
            bRW = Setting.set101RTU_UpdateTime(frmMain.M_SysInfo.iIOSendTm, frmMain.M_SysInfo.iHeartbeatTm, out strMsg); AllRW &= bRW;
            txtWriteMsg.Text += "IOSendTm,iHeartbeatTm = " + AllRW + "," + strMsg + "\r\n";

            MFrm.tspMainProgress.Value = 100;
            // The saved timeout is put back before the result is returned.
            frmMain.serialPort1.ReadTimeout = TimeOut;
            return AllRW;
        }

        // 讀取GT5-540參數至Ram
        public bool MachinetoRam()
        {
            // Reads every setting from the device into the shared structures. Each getter writes
            // straight into the struct fields through its out arguments.
            string strMsg;
            // bRW collects the result of every read. It is folded into AllRW only inside the DI
            // and AI loops, and the last AI read folds in all earlier failures too, so the
            // returned value covers every read.
            bool bRW = true;  // R/W 狀態
            bool AllRW = true; // 最終是否設定所有群組都正確OK !!(AND)
            MFrm.tspMainProgress.Value = 1;
            bRW &= Getting.getMachineID(out frmMain.M_SysInfo.cMachineID, out frmMain.M_SysInfo.iDeviceID, out strMsg);
            MFrm.tspMainProgress.Value = 5;
            bRW &= Getting.getFuntionMode(out frmMain.M_SysInfo.iFun_Mode, out strMsg);
            bRW &= Getting.getRTU_UpdateTime(out frmMain.M_SysInfo.iIOSendTm, out frmMain.M_SysInfo.iHeartbeatTm, out strMsg);
            bRW &= Getting.getSIMNumber(out frmMain.M_SysInfo.cSIMNumber, out strMsg);
            MFrm.tspMainProgress.Value = 10;
            MFrm.tspMainProgress.Value = 15;
            bRW &= Getting.getIO_ScanTime(out frmMain.M_SysInfo.iIOScanTm, out strMsg);
            MFrm.tspMainProgress.Value = 20;
            bRW &= Getting.getGPRS_APN(out frmMain.M_GprsParts.cAPN, out frmMain.M_GprsParts.cUserName, out frmMain.M_GprsParts.cPwd, out strMsg);
            MFrm.tspMainProgress.Value = 25;
            MFrm.tspMainProgress.Value = 30;
            bRW &= Getting.getMailSvrIP(out frmMain.M_GprsParts.cSerIP, out frmMain.M_GprsParts.cSerDN, out frmMain.M_GprsParts.dwSerPort, out strMsg);
            MFrm.tspMainProgress.Value = 35;
            MFrm.tspMainProgress.Value = 40;
            MFrm.tspMainProgress.Value = 42;
            MFrm.tspMainProgress.Value = 45;
            bRW &= Getting.getGPRS_DNS(out frmMain.M_GprsParts.cPri_DNS, out frmMain.M_GprsParts.cSec_DNS, out strMsg);
            MFrm.tspMainProgress.Value = 50;
            MFrm.tspMainProgress.Value = 50;
            bRW &= Getting.getGPS(out frmMain.M_SysInfo.iEnbGPS, out strMsg);
            for (int i=0; i<4;i++)
            {
                bRW &= Getting.getDIInfo((uint)i, out frmMain.M_SysInfo.DIInfo[i].bDIType, out frmMain.M_SysInfo.DIInfo[i].DIHoldSec,
                out frmMain.M_SysInfo.DIInfo[i].DIReturnSec, out frmMain.M_SysInfo.DIInfo[i].bControlDOType,
                out frmMain.M_SysInfo.DIInfo[i].bDOChannel, out frmMain.M_SysInfo.DIInfo[i].DOOutputSec, out strMsg); AllRW &= bRW;
                // The bar is set to 70 on each DI pass, so it stays at 70 instead of rising.
                MFrm.tspMainProgress.Value = 70;
            }
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    bRW &= Getting.getAIInfo((uint)i,  (uint)j, out frmMain.M_SysInfo.AIInfo[i].bAIType[j], out frmMain.M_SysInfo.AIInfo[i].AITriggerValue[j],
                    out frmMain.M_SysInfo.AIInfo[i].AIHoldSec[j], out frmMain.M_SysInfo.AIInfo[i].AIReturnSec[j], out frmMain.M_SysInfo.AIInfo[i].bControlDOType[j],
                    out frmMain.M_SysInfo.AIInfo[i].bDOChannel[j], out frmMain.M_SysInfo.AIInfo[i].DOOutputSec[j], out strMsg); AllRW &= bRW;
                }
                MFrm.tspMainProgress.Value = 80;
            }
            return AllRW;
        }


        // Ram至HMI上
        public void RamtoHMI()
        {
            // Turns the shared structures into display strings in ParsInfo. Codes become the same
            // labels that the combo lists offer, so a later HMItoRam maps them back to the same
            // codes.
            int i = 0;
            MFrm.tspMainProgress.Value = 90;

            ParsInfo.SetGridData(0, 0, 1, 0, frmMain.M_SysInfo.cMachineID);
            ParsInfo.SetGridData(0, 0, 1, 1, frmMain.M_SysInfo.cSIMNumber);
            // The uint field is cast to int for the converter. Codes the converter does not know
            // show as its default label, for example 1 shows as "RTU".
            ParsInfo.SetGridData(0, 0, 1, 2, Fun_Mode_Int_To_Str((int)frmMain.M_SysInfo.iFun_Mode));
            ParsInfo.SetGridData(0, 0, 1, 3, frmMain.M_SysInfo.iIOScanTm.ToString());
            ParsInfo.SetGridData(0, 0, 1, 4, Enb_GPS_Int_To_Str((int)frmMain.M_SysInfo.iEnbGPS));

            // IO信息收集值RAM 之後,進度條位置
            MFrm.tspMainProgress.Value = 91;

            ParsInfo.SetGridData(0, 1, 1, 0, frmMain.M_GprsParts.cAPN);
            ParsInfo.SetGridData(0, 1, 1, 1, frmMain.M_GprsParts.cUserName);
            ParsInfo.SetGridData(0, 1, 1, 2, frmMain.M_GprsParts.cPwd);
            MFrm.tspMainProgress.Value = 92;
            ParsInfo.SetGridData(0, 2, 1, 0, frmMain.M_SysInfo.iDeviceID.ToString());
            ParsInfo.SetGridData(0, 2, 1, 1, frmMain.M_SysInfo.iIOSendTm.ToString());
            ParsInfo.SetGridData(0, 2, 1, 2, frmMain.M_SysInfo.iHeartbeatTm.ToString());
            MFrm.tspMainProgress.Value = 93;
            ParsInfo.SetGridData(0, 3, 1, 0, frmMain.M_GprsParts.cSerDN);
            ParsInfo.SetGridData(0, 3, 1, 1, frmMain.M_GprsParts.cSerIP);

            ParsInfo.SetGridData(0, 3, 1, 2, frmMain.M_GprsParts.dwSerPort.ToString());
            ParsInfo.SetGridData(0, 3, 1, 3, frmMain.M_GprsParts.cPri_DNS);
            ParsInfo.SetGridData(0, 3, 1, 4, frmMain.M_GprsParts.cSec_DNS);
            MFrm.tspMainProgress.Value = 94;

            MFrm.tspMainProgress.Value = 95;

            MFrm.tspMainProgress.Value = 96;

            MFrm.tspMainProgress.Value = 97;

            // DI信息
            for (i = 0; i < 4; i++)
            {
                ParsInfo.SetGridData(1, i, 1, 0, DI_Type_Int_To_Str((int)frmMain.M_SysInfo.DIInfo[i].bDIType));
                ParsInfo.SetGridData(1, i, 1, 1, frmMain.M_SysInfo.DIInfo[i].DIHoldSec.ToString());
                ParsInfo.SetGridData(1, i, 1, 2, frmMain.M_SysInfo.DIInfo[i].DIReturnSec.ToString());
                ParsInfo.SetGridData(1, i, 1, 3, frmMain.M_SysInfo.DIInfo[i].bDOChannel.ToString());
                ParsInfo.SetGridData(1, i, 1, 4, frmMain.M_SysInfo.DIInfo[i].DOOutputSec.ToString());
                ParsInfo.SetGridData(1, i, 1, 5, DO_Codition_Int_To_Str((int)frmMain.M_SysInfo.DIInfo[i].bControlDOType));
            }
            MFrm.tspMainProgress.Value = 98;

            // AI信息
            for (i = 0; i < 4; i++)
            {
                ParsInfo.SetGridData(2, i, 1, 0, AI_Type_Int_To_Str((int)frmMain.M_SysInfo.AIInfo[i].bAIType[0]));
                // The stored hundredths are divided by 100 as a double, so 1234 shows as "12.34"
                // and 500 shows as "5".
                ParsInfo.SetGridData(2, i, 1, 1, Convert.ToString(frmMain.M_SysInfo.AIInfo[i].AITriggerValue[0] / 100d));
                ParsInfo.SetGridData(2, i, 1, 2, frmMain.M_SysInfo.AIInfo[i].AIHoldSec[0].ToString());
                ParsInfo.SetGridData(2, i, 1, 3, frmMain.M_SysInfo.AIInfo[i].AIReturnSec[0].ToString());
                ParsInfo.SetGridData(2, i, 1, 4, frmMain.M_SysInfo.AIInfo[i].bDOChannel[0].ToString());
                ParsInfo.SetGridData(2, i, 1, 5, frmMain.M_SysInfo.AIInfo[i].DOOutputSec[0].ToString());
                ParsInfo.SetGridData(2, i, 1, 6, DO_Codition_Int_To_Str((int)frmMain.M_SysInfo.AIInfo[i].bControlDOType[0]));

                ParsInfo.SetGridData(2, i, 1, 7, AI_Type_Int_To_Str((int)frmMain.M_SysInfo.AIInfo[i].bAIType[1]));
                ParsInfo.SetGridData(2, i, 1, 8, Convert.ToString(frmMain.M_SysInfo.AIInfo[i].AITriggerValue[1] / 100d));
                ParsInfo.SetGridData(2, i, 1, 9, frmMain.M_SysInfo.AIInfo[i].AIHoldSec[1].ToString());
                ParsInfo.SetGridData(2, i, 1, 10, frmMain.M_SysInfo.AIInfo[i].AIReturnSec[1].ToString());
                ParsInfo.SetGridData(2, i, 1, 11, frmMain.M_SysInfo.AIInfo[i].bDOChannel[1].ToString());
                ParsInfo.SetGridData(2, i, 1, 12, frmMain.M_SysInfo.AIInfo[i].DOOutputSec[1].ToString());
                ParsInfo.SetGridData(2, i, 1, 13, DO_Codition_Int_To_Str((int)frmMain.M_SysInfo.AIInfo[i].bControlDOType[1]));
            }
            MFrm.tspMainProgress.Value = 99;
            MFrm.tspMainProgress.Value = 100;
        }

        // 收到GPRS 資料要求
        public void Encode_Command(string strCmd)
        {
            // Parses one tagged reply and writes its fields into ParsInfo. The first token picks
            // the target rows, and a case's catch writes fallback values when tokens are missing
            // or do not convert. Tags not listed are ignored, and the outer catch drops any other
            // exception.
            int ioffset, MDevNo, ioffset2, iSioLen;
            int iMdevIntex;
            bool boAIO = false;
            try
            {
                // Tokens are separated by Getting.chrSplit. strarray[0] is the tag, and the data
                // fields start at index 1.
                string[] strarray = strCmd.Split(Getting.chrSplit);
            switch (strarray[0])
            {

                // Machine ID goes to group 0 child 0 row 0, and the device ID goes to child 2 row
                // 0. If either token is missing, they fall back to "" and "1".
                case "@STAN":
                    try
                    {
                        ParsInfo.SetGridData(0, 0, 1, 0, strarray[1]);
                        ParsInfo.SetGridData(0, 2, 1, 0, strarray[2]);
                    }
                    catch
                    {
                        ParsInfo.SetGridData(0, 0, 1, 0, "");
                        ParsInfo.SetGridData(0, 2, 1, 0, "1");
                    }
                    break;
                case "@MODE":
                    try
                    {
                        ParsInfo.SetGridData(0, 0, 1, 2, Fun_Mode_Int_To_Str(Convert.ToInt32(strarray[1])));
                    }
                    catch
                    {
                        ParsInfo.SetGridData(0, 0, 1, 2, Fun_Mode_Int_To_Str(0));
                    }
                    break;
                case "@RTUTM":
                    try{
                        ParsInfo.SetGridData(0, 2, 1, 1, strarray[1]);
                        ParsInfo.SetGridData(0, 2, 1, 2, strarray[2]);
                    }
                    catch
                    {
                        ParsInfo.SetGridData(0, 2, 1, 1, "0");
                        ParsInfo.SetGridData(0, 2, 1, 2, "0");
                    }
                    break;
                case "@SIMNUM":
                    try
                    {
                        // "(-CLR)" is the device's marker for an empty value and is shown as an
                        // empty cell. The APN, server, DNS, mail-from and auth cases below follow
                        // the same rule.
                        if (strarray[1] != "(-CLR)")
                            ParsInfo.SetGridData(0, 0, 1, 1, strarray[1]);
                        else
                            ParsInfo.SetGridData(0, 0, 1, 1, "");
                    }
                    catch
                    { ParsInfo.SetGridData(0, 0, 1, 1, ""); }
                    break;
                case  "@ADAY":
                    try
                    {
                        // The second token is split into its first two and next two characters,
                        // for example "0830" gives "08" and "30". A token shorter than four
                        // characters throws, and all three rows are set to "0".
                        ParsInfo.SetGridData(0, 4, 1, 7, strarray[1]);
                        ParsInfo.SetGridData(0, 4, 1, 8, strarray[2].Substring(0, 2));
                        ParsInfo.SetGridData(0, 4, 1, 9, strarray[2].Substring(2, 2));
                    }
                    catch
                    {
                        ParsInfo.SetGridData(0, 4, 1, 7, "0");
                        ParsInfo.SetGridData(0, 4, 1, 8, "0");
                        ParsInfo.SetGridData(0, 4, 1, 9, "0");
                    } 
                    break;
                case "@APN":
                    try
                    {
                        if (strarray[1] != "(-CLR)")
                            ParsInfo.SetGridData(0, 1, 1, 0, strarray[1]);
                        else
                            ParsInfo.SetGridData(0, 1, 1, 0, "");
                        if (strarray[2] != "(-CLR)")
                            ParsInfo.SetGridData(0, 1, 1, 1, strarray[2]);
                        else
                            ParsInfo.SetGridData(0, 1, 1, 1, "");
                        if (strarray[3] != "(-CLR)")
                            ParsInfo.SetGridData(0, 1, 1, 2, strarray[3]);
                        else
                            ParsInfo.SetGridData(0, 1, 1, 2, "");
                    }
                    catch
                    {
                        ParsInfo.SetGridData(0, 1, 1, 0, "");
                        ParsInfo.SetGridData(0, 1, 1, 1, "");
                        ParsInfo.SetGridData(0, 1, 1, 2, "");
                    }
                    break;
                case "@SVRIP":
                    try
                    {
                        if (strarray[1] != "(-CLR)")
                            ParsInfo.SetGridData(0, 3, 1, 1, strarray[1]);
                        else
                            ParsInfo.SetGridData(0, 3, 1, 1, "");
                        if (strarray[2] != "(-CLR)")
                            ParsInfo.SetGridData(0, 3, 1, 0, strarray[2]);
                        else
                            ParsInfo.SetGridData(0, 3, 1, 0, "");
                        // The port is written as received. Only the server IP and domain name go
                        // through the "(-CLR)" check.
                        ParsInfo.SetGridData(0, 3, 1, 2, strarray[3]);
                    }
                    catch
                    {
                        ParsInfo.SetGridData(0, 3, 1, 0, "");
                        ParsInfo.SetGridData(0, 3, 1, 1, "");
                        ParsInfo.SetGridData(0, 3, 1, 2, "0");
                    }
                    break;
                case "@DNS":
                    try
                    {
                        if (strarray[1] != "(-CLR)")
                            ParsInfo.SetGridData(0, 3, 1, 3, strarray[1]);
                        else
                            ParsInfo.SetGridData(0, 3, 1, 3, "");
                        if (strarray[2] != "(-CLR)")
                            ParsInfo.SetGridData(0, 3, 1, 4, strarray[2]);
                        else
                            ParsInfo.SetGridData(0, 3, 1, 4, "");
                    }
                    catch
                    {
                        ParsInfo.SetGridData(0, 3, 1, 3, "");
                        ParsInfo.SetGridData(0, 3, 1, 4, "");
                    }
                    break;
                case  "@MFROM":
                    try
                    {
                        if (strarray[1] != "(-CLR)")
                            ParsInfo.SetGridData(0, 4, 1, 4, strarray[1]);
                        else
                            ParsInfo.SetGridData(0, 4, 1, 4, "");
                    }
                    catch
                    {
                        ParsInfo.SetGridData(0, 4, 1, 4, "");
                    }
                    break;
                case  "@AUTH":
                    try
                    {
                        // The first token is a numeric auth code shown through
                        // EMail_Auth_Int_To_Str: 1 gives "auth-long" and anything else gives
                        // "none".
                        ParsInfo.SetGridData(0, 4, 1, 0, EMail_Auth_Int_To_Str(Convert.ToInt32(strarray[1])));
                        if (strarray[2] != "(-CLR)")
                            ParsInfo.SetGridData(0, 4, 1, 1, strarray[2]);
                        else
                            ParsInfo.SetGridData(0, 4, 1, 1, "");
                        if (strarray[3] != "(-CLR)")
                            ParsInfo.SetGridData(0, 4, 1, 2, strarray[3]);
                        else
                            ParsInfo.SetGridData(0, 4, 1, 2, "");
                    }
                    catch
                    {
                        ParsInfo.SetGridData(0, 4, 1, 0, EMail_Auth_Int_To_Str(0));
                        ParsInfo.SetGridData(0, 4, 1, 1, strarray[2]);
                        ParsInfo.SetGridData(0, 4, 1, 2, strarray[3]);
                    }
                    break;
                case  "@MSUBJ":
                    try
                    {
                        ParsInfo.SetGridData(0, 4, 1, 3, strarray[1]);
                    }
                    catch
                    {
                        // When no subject token is present, this fixed subject text is shown
                        // instead.
                        ParsInfo.SetGridData(0, 4, 1, 3, "GT-540 I/O Report");
                    }
                    break;
                case  "@IOSCAN":
                    try
                    {
                        ParsInfo.SetGridData(0, 0, 1, 3, strarray[1]);
                    }
                    catch
                    {
                        ParsInfo.SetGridData(0, 0, 1, 3, "0");
                    }
                    break;
                case "@GPS":
                    try
                    {

                        ParsInfo.SetGridData(0, 0, 1, 4, Enb_GPS_Int_To_Str(Convert.ToInt32(strarray[1])));
                    }
                    catch
                    {
                        ParsInfo.SetGridData(0, 0, 1, 4, Enb_GPS_Int_To_Str(0));
                    }
                    break;
                case "@SFILE":
                    try
                    {
                        ParsInfo.SetGridData(0, 4, 1, 6, strarray[1]);
                        ParsInfo.SetGridData(0, 4, 1, 5, strarray[2]);
                    }
                    catch
                    {
                        // The fallbacks 100 for row 6 and 110 for row 5 already keep the rule that
                        // EndCellEdit applies to these rows: row 6 may be at most row 5 minus 10.
                        ParsInfo.SetGridData(0, 4, 1, 6, "100"); 
                        ParsInfo.SetGridData(0, 4, 1, 5, "110");
                    }
                    break;
                case "@ST485":
                    try
                    {
                        ParsInfo.SetGridData(0, 6, 1, 0, strarray[1]);
                        ParsInfo.SetGridData(0, 6, 1, 3, COM_Parity_Int_To_Str(Convert.ToInt32(strarray[2])));
                        ParsInfo.SetGridData(0, 6, 1, 1, strarray[3]);
                        ParsInfo.SetGridData(0, 6, 1, 2, strarray[4]);
                    }
                    catch
                    {
                        ParsInfo.SetGridData(0, 6, 1, 0, "9600");
                        ParsInfo.SetGridData(0, 6, 1, 1, COM_Parity_Int_To_Str(0));
                        ParsInfo.SetGridData(0, 6, 1, 2, "8");
                        ParsInfo.SetGridData(0, 6, 1, 3, "1");
                    }
                    break;
                case "@RCPTO0":
                case "@RCPTO1":
                case "@RCPTO2":
                case "@RCPTO3":
                case "@RCPTO4":
                case "@RCPTO5":
                case "@RCPTO6":
                case "@RCPTO7":
                case "@RCPTO8":
                case "@RCPTO9":
                    // The digit after "@RCPTO" picks the row, so "@RCPTO3" writes row 3 of group 0
                    // child 5.
                    MDevNo = Convert.ToInt32(strarray[0].Substring(6));
                    try
                    {
                        if (MDevNo == 0)
                        {
                            // A "@RCPTO0" line clears all ten rows before writing row 0, so a new
                            // list replaces the old one instead of mixing with it.
                            for (ioffset = 0; ioffset < 10; ioffset++)
                                ParsInfo.SetGridData(0, 5, 1, ioffset, "");
                        }
                        ParsInfo.SetGridData(0, 5, 1, MDevNo, strarray[1]);
                    }
                    catch
                    {
                        ParsInfo.SetGridData(0, 5, 1, MDevNo, "");
                    }
                    break;
                case "@MDEV0":
                case "@MDEV1":
                case "@MDEV2":
                    boAIO = false;
                    // The digit after "@MDEV" picks the child slot under the Modbus group, for
                    // example "@MDEV2" fills slot 2.
                    MDevNo = Convert.ToInt32(strarray[0].Substring(5));
                    try
                    {
                        // Each device line counts one more device in the shared IO info and marks
                        // its slot as used, so the add menu cannot place another device there.
                        frmMain.M_IOInfo.MDevLen += 1;
                        clsPartsInfo.iModbusIsUsed[MDevNo] = true; // 将Group iRootIndex和子节点iMdevNo设置为true,不可再加入子节点

                        // Every edit flag in field 3 is first closed, for rows 0 to 13. Only the
                        // rows reopened below become editable.
                        for (ioffset = 0; ioffset <= 13; ioffset++)
                            ParsInfo.SetGridData(MDevRootIndex, MDevNo, 3, ioffset, "0"); // 关闭编辑栏位,reset to 0

                        // 加到表格里
                        iMdevIntex = FindModbusDevice(strarray[1]);
                        // FindModbusDevice returns the last list index both for the last device
                        // and for any name not found. In that case rows 0 to 7, 10 and 11 become
                        // editable, and boAIO stops the format rows from being reopened below.
                        if (iMdevIntex == frmMain.Lannotra_Modbus_Num - 1)
                        {
                            for (ioffset = 0; ioffset <= 7; ioffset++)
                                ParsInfo.SetGridData(MDevRootIndex, MDevNo, 3, ioffset, "1"); // 开启编辑栏位name,AddrDO,AIO,Slave

                            ParsInfo.SetGridData(MDevRootIndex, MDevNo, 3, 10, "1");//7開單獨設定跟下格參考aio
                            ParsInfo.SetGridData(MDevRootIndex, MDevNo, 3, 11, "1");//aoaddr
                            boAIO = true;
                        }

                        // Token layout: 1 is the name, 3 the slave, 4 to 7 the DI, DO, AI and AO
                        // addresses, 8 to 11 their lengths, and 12 and 13 the AI and AO data
                        // formats.
                        ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 0, strarray[1]);     // name
                        ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 1, strarray[3]);     // slave
                        ParsInfo.SetGridData(MDevRootIndex, MDevNo, 3, 1, "1");

                        ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 2, strarray[8]);     // DiLen
                        ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 3, strarray[4]);     // DIAddr

                        ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 4, strarray[9]);     // DOLen
                        ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 5, strarray[5]);     // DOAddr

                        ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 6, strarray[10]);    // AILen
                        ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 7, strarray[6]);     // AIAddr

                        iSioLen = Convert.ToInt32(strarray[12]);      // AIDataFormat
                        // An AI length of "0" shows "none" for the data format. Otherwise the
                        // format code is shown as text, and for devices other than the last list
                        // entry rows 8 and 9 become editable.
                        if (strarray[10] == "0")
                            ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 8, "none");
                        else
                        {
                            ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 8, AIO_DataFormat_To_Str((uint)iSioLen));
                            if (!boAIO) // 有AIO時,下面格改設定
                            {
                                ParsInfo.SetGridData(MDevRootIndex, MDevNo, 3, 8, "1");
                                ParsInfo.SetGridData(MDevRootIndex, MDevNo, 3, 9, "1");
                            }
                        }
                        ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 10, strarray[11]);   // AOLen
                        ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 11, strarray[7]);    // AOAddr

                        iSioLen = Convert.ToInt32(strarray[13]);      // AODataFormat
                        if (strarray[11] == "0")
                            ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 12, "none");
                        else
                        {
                            ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 12, AIO_DataFormat_To_Str((uint)iSioLen));
                            if (!boAIO)// 有AIO時,下面格改設定
                            {
                                ParsInfo.SetGridData(MDevRootIndex, MDevNo, 3, 12, "1");
                                ParsInfo.SetGridData(MDevRootIndex, MDevNo, 3, 13, "1");
                            }
                        }

                        // The Modbus group node is selected first, so the new child is added under
                        // it and named after the device name just stored.
                        tvwSysPars.SelectedNode = tvwSysPars.Nodes["MDevice"];
                        tvwSysPars.SelectedNode.Nodes.Add(ParsInfo.GetGridData(MDevRootIndex, MDevNo, 1, 0)); // 如下為加入樹節點,並於參數表顯示
                    }
                    catch { }
                    break;
                case "@MAIO0":
                case "@MAIO1":
                case "@MAIO2":
                    // Token 1 picks analog in (0, type shown in row 9) or analog out (1, type in
                    // row 13), and token 3 is the type code. Any other value writes nothing.
                    iSioLen = Convert.ToInt32(strarray[1]);
                    MDevNo = Convert.ToInt32(strarray[0].Substring(5));
                    try
                    {
                        if (iSioLen == 0)
                            ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 9, AIO_TypeCode_To_Str("AI", Convert.ToUInt32(strarray[3])));
                        else if (iSioLen == 1)
                            ParsInfo.SetGridData(MDevRootIndex, MDevNo, 1, 13, AIO_TypeCode_To_Str("AO", Convert.ToUInt32(strarray[3])));
                    }
                    catch
                    { }
                    break;
                case "@DIINF0":
                case "@DIINF1":
                case "@DIINF2":                    
                case "@DIINF3":
                case "@DIINF4":
                case "@DIINF5":
                    // The digit after "@DIINF" is the DI child index. The device sends the DO
                    // condition before the DO channel and output seconds, so tokens 4 to 6 land in
                    // rows 5, 3 and 4.
                    MDevNo = Convert.ToInt32(strarray[0].Substring(6));
                    try
                    {
                        ParsInfo.SetGridData(1, MDevNo, 1, 0, DI_Type_Int_To_Str(Convert.ToInt32(strarray[1])));
                        ParsInfo.SetGridData(1, MDevNo, 1, 1, strarray[2]);
                        ParsInfo.SetGridData(1, MDevNo, 1, 2, strarray[3]);
                        ParsInfo.SetGridData(1, MDevNo, 1, 5, DO_Codition_Int_To_Str(Convert.ToInt32(strarray[4])));
                        ParsInfo.SetGridData(1, MDevNo, 1, 3, strarray[5]);
                        ParsInfo.SetGridData(1, MDevNo, 1, 4, strarray[6]);

                    }
                    catch
                    {
                        ParsInfo.SetGridData(1, MDevNo, 1, 0, DI_Type_Int_To_Str(0));
                        ParsInfo.SetGridData(1, MDevNo, 1, 1, "0");
                        ParsInfo.SetGridData(1, MDevNo, 1, 2, "0");
                        ParsInfo.SetGridData(1, MDevNo, 1, 5, DO_Codition_Int_To_Str(0));
                        ParsInfo.SetGridData(1, MDevNo, 1, 3, "0");
                        ParsInfo.SetGridData(1, MDevNo, 1, 4, "0");
                    }
                break;
            case "@AIINF0":
            case "@AIINF1":
            case "@AIINF2":
            case "@AIINF3":
                // Token 1 picks the sensor setting, and ioffset2 moves to that setting's seven-row
                // block: setting 1 writes rows 7 to 13. Both conversions are outside the inner
                // try, so bad tokens here are dropped by the outer catch.
                MDevNo = Convert.ToInt32(strarray[0].Substring(6));
                ioffset = Convert.ToInt32(strarray[1]);
                ioffset2 = ioffset * 7;
                try
                {
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 0, AI_Type_Int_To_Str(Convert.ToInt32(strarray[2])));
                    // The device sends the trigger in hundredths, so "1234" is shown as 12.34.
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 1, Convert.ToString((float)Convert.ToInt32(strarray[3]) / 100));
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 2, strarray[4]);
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 3, strarray[5]);
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 6, DO_Codition_Int_To_Str(Convert.ToInt32(strarray[6])));
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 4, strarray[7]);
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 5, strarray[8]);
                }
                catch
                {
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 0, AI_Type_Int_To_Str(0));
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 1, "0.0");
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 2, "0");
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 3, "0");
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 6, DO_Codition_Int_To_Str(0));
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 4, "0");
                    ParsInfo.SetGridData(2, MDevNo, 1, ioffset2 + 5, "0");
                }
                break;
            }        
            }
            catch{}
        }

        /// <summary>
        /// Each pair of helpers below maps a device code to the label used in the grid and back.
        /// Unknown input gets a fixed default in both directions, so an odd value read from the
        /// device is written back as that default.
        /// </summary>
        public uint Fun_Mode_Str_To_Int(string strType)
        {
            if (strType == "RTU")
                return 0;
            else if (strType == "E-Mail")
                return 2;
            else
                return 0;
        }
        public string Fun_Mode_Int_To_Str(int iType)
        {
            if (iType == 0)
                return "RTU";
            else if (iType == 2)
                return "E-Mail";
            else
                return "RTU";
        }
        public uint Enb_GPS_Str_To_Int(string strType)
        {
            if (strType == "Disable")
                return 0;
            else if (strType == "Enable")
                return 1;
            else
                return 0;
        }
        public string Enb_GPS_Int_To_Str(int iType)
        {
            if (iType == 0)
                return "Disable";
            else if (iType == 1)
                return "Enable";
            else
                return "Disable";
        }

        /// <summary>
        /// DI codes are 3 for NC, 4 for NO and 5 for Counter. Every other code and every other text
        /// maps to 0 and "Disable".
        /// </summary>
        public uint DI_Type_Str_To_Int(string strType)
        {
            if (strType == "DI NC")
                return 3;
            else if (strType == "DI NO")
                return 4;
            else if (strType == "DI Counter")
                return 5;
            else
                return 0;
        }
        public string DI_Type_Int_To_Str(int iType)
        {
            if (iType == 3)
                return "DI NC";
            else if (iType == 4)
                return "DI NO";
            else if (iType == 5)
                return "DI Counter";
            else
                return "Disable";
        }
        /// <summary>
        /// AI codes are 1 for High Alarm and 2 for Low Alarm. Anything else is 0, shown as
        /// "Disable".
        /// </summary>
        public uint AI_Type_Str_To_Int(string strType)
        {
            if (strType == "High Alarm")
                return 1;
            else if (strType == "Low Alarm")
                return 2;
            else // "Disable"
                return 0;
        }
        public string AI_Type_Int_To_Str(int iType)
        {
            if (iType == 1)
                return "High Alarm";
            else if (iType == 2)
                return "Low Alarm";
            else
                return "Disable";
        }

        /// <summary>
        /// Parity codes are 0 none, 1 odd and 2 even. Other codes and texts fall back to none or 0.
        /// </summary>
        public string COM_Parity_Int_To_Str(int iType)
        {
            if (iType == 0)
                return "none";
            else if (iType == 1)
                return "odd";
            else if (iType == 2)
                return "even";
            else
                return "none";
        }
        public uint COM_Parity_Str_To_Int(string strType)
        {
            if (strType == "none") 
                return 0;
            else if (strType == "odd")
                return 1;
            else if (strType == "even")
                return 2;
            else
                return 0;
        }

        /// <summary>
        /// DO condition codes are 1 Time and 2 Input Status. Anything else is 0 and "Disable".
        /// </summary>
        public string DO_Codition_Int_To_Str(int iType)
        {
            if (iType == 1) 
                return "Time";
            else if (iType == 2)
                return "Input Status";
            else // "Disable"
                return "Disable";
        }
        public uint DO_Codition_Str_To_Int(string strType)
        {
            if (strType == "Time")
                return 1;
            else if (strType == "Input Status")
                return 2;
            else // "Disable"
                return 0;
        }

        /// <summary>
        /// Auth codes are 0 none and 1 auth-long. Other values fall back to none or 0.
        /// </summary>
        public string EMail_Auth_Int_To_Str(int iType)
        {
            if (iType == 0)
                return "none";
            else if (iType == 1)
                return "auth-long";
            else
                return "none";
        }
        public uint EMail_Auth_Str_To_Int(string strType)
        {
            if (strType == "none") 
                return 0;
            else if (strType == "auth-long")
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Builds a label from the type code tables in frmMain: the code as two digits in brackets,
        /// then the range, then the unit. Any strType other than "AI" reads the AO table.
        /// </summary>
        public string AIO_TypeCode_To_Str(string strType, uint iTypeCode)// typecode==255會傳回undefine
        {
            string strTemp;

            // Code 255 returns "Undefine" before any table lookup, so it never indexes the tables.
            if (iTypeCode == 255)
                return "Undefine";
            if (strType == "AI")
            {
                // A range whose minimum and maximum add up to zero is shown as -/+ the maximum.
                // For example code 7 with min -10, max 10 and unit 1 gives "[07] -/+ 10 V", while
                // min 4, max 20 and unit 2 gives "[07] 4/20 mA".
                if (frmMain.AiTypeCode[iTypeCode].iMinVal + frmMain.AiTypeCode[iTypeCode].iMaxVal == 0)
                    strTemp = "[" + iTypeCode.ToString("00") + "] -/+ " + frmMain.AiTypeCode[iTypeCode].iMaxVal.ToString() + " " + AIO_Unit_To_Str(frmMain.AiTypeCode[iTypeCode].iUnit);
                else
                    strTemp = "[" + iTypeCode.ToString("00") + "] " + frmMain.AiTypeCode[iTypeCode].iMinVal.ToString() + "/" + frmMain.AiTypeCode[iTypeCode].iMaxVal.ToString() + " " + 
                        AIO_Unit_To_Str(frmMain.AiTypeCode[iTypeCode].iUnit);
            }
            else
            {
                if (frmMain.AoTypeCode[iTypeCode].iMinVal + frmMain.AoTypeCode[iTypeCode].iMaxVal == 0)
                    strTemp = "[" + iTypeCode.ToString("00") + "] -/+ " + frmMain.AoTypeCode[iTypeCode].iMaxVal.ToString() + " " + AIO_Unit_To_Str(frmMain.AoTypeCode[iTypeCode].iUnit);
                else
                    strTemp = "[" + iTypeCode.ToString("00") + "] " + frmMain.AoTypeCode[iTypeCode].iMinVal.ToString() + "/" + frmMain.AoTypeCode[iTypeCode].iMaxVal.ToString() + " " +
                        AIO_Unit_To_Str(frmMain.AoTypeCode[iTypeCode].iUnit);
            }
            return strTemp;
        }
        /// <summary>
        /// Reverses AIO_TypeCode_To_Str by taking the digits between the first character and the
        /// ']'. For example "[07] -/+ 10 V" gives 7, "Undefine" gives 255, and any text that cannot
        /// be parsed gives 0.
        /// </summary>
        public uint AIO_TypeCode_To_int(string strType)
        {
            try
            {
                if (strType == "Undefine")
                    return 255;
                else
                    return Convert.ToUInt32(strType.Substring(1, strType.IndexOf(']') - 1));
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Unit codes 0 to 3 have labels. Any other code gives an empty string, so the label then
        /// ends with a space.
        /// </summary>
        public string AIO_Unit_To_Str(int iUnit)
        {
            string strTemp;
            switch (iUnit)
            {
                case 0:
                    strTemp = "mV";
                    break;
                case 1:
                    strTemp = "V";
                    break;
                case 2:
                    strTemp = "mA";
                    break;
                case 3:
                    strTemp = "0C"; // 此為"攝氏"單位
                    break;
                default:
                    strTemp = "";
                    break;
            }
            return strTemp;
        }
        /// <summary>
        /// Format codes 0, 1, 64, 254 and 255 have labels, and every other code shows as "none".
        /// </summary>
        public string AIO_DataFormat_To_Str(uint iDataformat)
        {
            string strTemp;
            switch (iDataformat)
            {
                case 0:
                    strTemp = "Engineering";
                    break;
                case 1:
                    strTemp = "2's Complement";
                    break;
                case 64:
                    strTemp = "16 bits int";
                    break;
                case 254:
                    strTemp = "Counter";
                    break;
                case 255:
                    strTemp = "UnDefine";
                    break;
                default:
                    strTemp = "none";
                    break;
            }
            return strTemp;
        }
        /// <summary>
        /// Text that matches none of the labels, including "none", maps to 200.
        /// </summary>
        public uint AIO_DataFormat_To_int(string strDataformat)
        {
            uint uiDataformat;
            switch (strDataformat)
            {
                case "Engineering":
                    uiDataformat = 0;
                    break;
                case "2's Complement":
                    uiDataformat = 1;
                    break;
                case "16 bits int":
                    uiDataformat = 64;
                    break;
                case "Counter":
                    uiDataformat = 254;
                    break;
                case "Undefine":
                    uiDataformat = 255;
                    break;
                default:
                    uiDataformat = 200;
                    break;
            }
            return uiDataformat;
        }

        /// <summary>
        /// Searches the device list by exact name and returns the first match.
        /// </summary>
        private int FindModbusDevice(string strName) // 找到目前選定的是哪一個Modbus Device
        {
            for(int i=0; i<frmMain.Lannotra_Modbus_Num; i++)
            {
                if (strName == frmMain.Lannotra_Mdev[i].name) 
                    return i;
            }
            // A name that is not in the list resolves to the last list entry. With an empty list
            // the result is -1.
            return frmMain.Lannotra_Modbus_Num - 1;
         }

        /// <summary>
        /// Fills a newly added Modbus child slot with defaults from list entry iIndex, and marks
        /// the slot used so the add menu will not reuse it.
        /// </summary>
        private void MDevInfoMaptoParts(int iMdevNo, int iIndex)
        {
            bool boAIO = false;
            clsPartsInfo.iModbusIsUsed[iMdevNo] = true; // 将Group iRootIndex和子节点iMdevNo设置为true,不可再加入子节点
            if (iIndex == frmMain.Lannotra_Modbus_Num - 1) // 7000
                boAIO = true;
            // All fourteen edit flags are closed first. For the last list entry the blocks below
            // then reopen rows 0 to 7 and 10 to 11 and keep rows 8, 9, 12 and 13 closed.
            for (int ioffset = 0; ioffset <= 13; ioffset++)
                ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 3, ioffset, "0"); // 关闭编辑栏位,reset to 0
            if (boAIO)
            {
                for (int ioffset = 0; ioffset <= 7; ioffset++)
                    ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 3, ioffset, "1"); // 开启编辑栏位name,AddrDO,AIO,Slave
                for (int ioffset = 8; ioffset <= 9; ioffset++)
                    ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 3, ioffset, "0"); // 關閉7X5一排的編輯權限
                for (int ioffset = 10; ioffset <= 11; ioffset++)
                    ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 3, ioffset, "1"); // 開啟編輯權限以便單獨設定
                for (int ioffset = 12; ioffset <= 13; ioffset++)
                    ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 3, ioffset, "0"); // 關閉編輯權限
            }
            // The name and slave rows are always editable. The slave starts at "0", and lengths
            // and addresses come from the list entry.
            ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 0, frmMain.Lannotra_Mdev[iIndex].name); // name
            ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 3, 0, "1");
            ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 1, "0"); // slave
            ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 3, 1, "1");
            ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 2, frmMain.Lannotra_Mdev[iIndex].DILen.ToString());
            ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 3, frmMain.Lannotra_Mdev[iIndex].DIAddr.ToString());
            ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 4, frmMain.Lannotra_Mdev[iIndex].DOLen.ToString());
            ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 5, frmMain.Lannotra_Mdev[iIndex].DOAddr.ToString());
            ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 6, frmMain.Lannotra_Mdev[iIndex].AILen.ToString());
            ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 7, frmMain.Lannotra_Mdev[iIndex].AIAddr.ToString());
            //-----AIO, AIOIndirect---------
            if (frmMain.Lannotra_Mdev[iIndex].AILen == 0)
            {
                // With no AI registers, the format and type rows both show "none" and stay closed.
                // Otherwise the first allowed format and type of the entry are shown and made
                // editable.
                ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 8, "none");
                ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 9, "none");
            }
            else
            {
                ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 8, AIO_DataFormat_To_Str(frmMain.Lannotra_Mdev[iIndex].AI_DataFormat[0]));
                ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 3, 8, "1");
                ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 9, AIO_TypeCode_To_Str("AI", frmMain.Lannotra_Mdev[iIndex].AI_Type[0]));
                ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 3, 9, "1");
            }
            ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 10, frmMain.Lannotra_Mdev[iIndex].AOLen.ToString());
            ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 11, frmMain.Lannotra_Mdev[iIndex].AOAddr.ToString());
            if (frmMain.Lannotra_Mdev[iIndex].AOLen == 0)
            {
                // The AO rows follow the same rule as the AI rows, based on AOLen.
                ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 12, "none");
                ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 13, "none");
            }
            else
            {
                ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 12, AIO_DataFormat_To_Str(frmMain.Lannotra_Mdev[iIndex].AO_DataFormat[0]));
                ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 3, 12, "1");
                ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 1, 13, AIO_TypeCode_To_Str("AO", frmMain.Lannotra_Mdev[iIndex].AO_Type[0]));
                ParsInfo.SetGridData(MDevRootIndex, iMdevNo, 3, 13, "1");
            }
        }

        // 當離開(Leave)TreeView判斷
        private void tvwSysPars_Leave(object sender, EventArgs e)
        {
            // The selected node is painted blue on white while focus is elsewhere, and is kept in
            // SelectNode so AfterSelect can repaint it.
            if (tvwSysPars.SelectedNode == null) return;
            tvwSysPars.SelectedNode.BackColor = Color.Blue;
            tvwSysPars.SelectedNode.ForeColor = Color.White;
            SelectNode = tvwSysPars.SelectedNode; // 当tvrProject失去焦点时,it saves selected node.
        }

        // 当使用者选择新节点时,using AfterSelect event:
        private void tvwSysPars_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The node painted in tvwSysPars_Leave is returned to the normal colours before the
            // new selection is shown.
            if (SelectNode != null) // 当nothing is selected,当转到TreeView时可避免错误
            {
                SelectNode.BackColor = Color.White;
                SelectNode.ForeColor = Color.Black;
            }

            #region 树节点选择不在意AddRows Enable/Disable,得到dgvParsTable.Row集合,然后移除
            // The grid is emptied on every selection change, so rows never carry over from the
            // previous node.
            dgvParsTable.AllowUserToAddRows = true;     //例如带入编辑用，会发生指标超出索引范围的错误
            dgvParsTable.Rows.Clear(); //table->row->column->cellselect!!
            #endregion

            #region 選到了Node則開始切換項目到dgv
            if (tvwSysPars.SelectedNode == null)
                return;
            // Root nodes use their own index with child -1. Child nodes use their parent's index
            // and their own position. These are the keys for every ParsInfo lookup and for the
            // shared fields.
            iLevel = tvwSysPars.SelectedNode.Level;
            if (iLevel == 0)
            {
                iPIndex = tvwSysPars.SelectedNode.Index;
                iCIndex = -1;
            }
            else // level 1
            {
                iPIndex = tvwSysPars.SelectedNode.Parent.Index;
                iCIndex = tvwSysPars.SelectedNode.Index;
            }

            // The row count comes from clsPartsInfo: iRootNum for a root node, iChildNum for a
            // child. Rows.Add is skipped at zero because it throws for a count below one.
            int intcount;
            // 求得某一Node下的內容數目
            if (iLevel == 0)
                intcount = clsPartsInfo.iRootNum[iPIndex];
            else
                intcount = clsPartsInfo.iChildNum[iPIndex, iCIndex];

            // dgvParsTable增加一Row
            if (intcount != 0)
                dgvParsTable.Rows.Add(intcount);

            // 賦予Cell遍數值,並對選到Root|Child決定要不要啟用
            for (int i = 0; i < intcount; i++)
            {
                // A "0" edit flag makes the value cell read-only and greys the parameter name.
                // Otherwise the value is editable and the name is white.
                if (ParsInfo.GetGridData(iPIndex, iCIndex, 3, i) == "0")
                {
                    dgvParsTable[1, i].ReadOnly = true;
                    dgvParsTable[0, i].Style.BackColor = Color.Gainsboro;
                }
                else
                {
                    dgvParsTable[1, i].ReadOnly = false;
                    dgvParsTable[0, i].Style.BackColor = Color.White;
                }
                    
                // Columns 0 to 2 take ParsInfo fields 0 to 2 of the same row: the name, the value
                // and the description.
                for (int j = 0; j < 3; j++)
                {
                    dgvParsTable[j, i].Value = ParsInfo.GetGridData(iPIndex, iCIndex, j, i);  // Parameter,Value and Description
                }
            }
            int x = 0, y = 0;
            // On the mail node, row 2 is covered by txtEMailPwd. If the node has fewer than three
            // rows, the box keeps whatever state it had before.
            if (tvwSysPars.SelectedNode.Name == "EMInfo")
            {
                
                if (intcount >= 3)
                {
                    txtEMailPwd.Enabled = true;
                    txtEMailPwd.AutoSize = false;
                    txtEMailPwd.Size = new Size(dgvParsTable[1, 2].Size.Width - 1, dgvParsTable[1, 2].Size.Height - 1);
                    x = dgvParsTable.Location.X + dgvParsTable.Columns[0].Width+2;
                    // The header height is taken to be one row height, so the box is placed three
                    // row heights below the grid top. With 24-pixel rows that is 73 pixels down,
                    // over the value cell of row 2.
                    y = dgvParsTable.Location.Y + dgvParsTable.Rows[1].Height * (1+2)+1;
                    txtEMailPwd.Location = new Point(x, y);
                    // The box starts with the row 2 value. txtEMailPwd_Leave writes the text back
                    // to the cell and to ParsInfo.
                    txtEMailPwd.Text = dgvParsTable[1, 2].Value.ToString();
                    txtEMailPwd.Visible = true;
                }
            }
            else
            {
                // For every other node the box is hidden, disabled, cleared and shrunk to a fixed
                // spot, so it covers no cell.
                txtEMailPwd.Visible = false;
                txtEMailPwd.Enabled = false;
                txtEMailPwd.Size = new Size(22, 22);
                txtEMailPwd.Location = new Point(708, 445);
                txtEMailPwd.Text = "";
            }

            // Turning add-rows off removes the blank new-row line, so the grid ends with exactly
            // intcount rows.
            dgvParsTable.AllowUserToAddRows = false;
            #endregion
        }

        #region ContextMenu of tvwSysPars
        // Modbus Menu初始會取得目前所有的Modbus Device数目和清单
        // 處理滑鼠右鍵依是選取Group層出現Modbus Device功能表,或選到子節點時出現刪除功能表
        private void tvwSysPars_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a right click is handled. It selects the node under the pointer, which runs
            // AfterSelect and reloads the grid, then sets the shared level and index fields.
            if (e.Button == MouseButtons.Right)
            {
                tvwSysPars.SelectedNode = tvwSysPars.GetNodeAt(e.X, e.Y);
                if (tvwSysPars.SelectedNode == null) return;    //如果取得不到目前被選定的Node則結束此縮排
                iLevel = tvwSysPars.SelectedNode.Level;
                if (iLevel == 0)
                {
                    iPIndex = tvwSysPars.SelectedNode.Index;
                    iCIndex = -1;
                }
                else // level 1
                {
                    iPIndex = tvwSysPars.SelectedNode.Parent.Index;
                    iCIndex = tvwSysPars.SelectedNode.Index;
                }
                // On the Modbus group root, only the add-device item is enabled.
                if ((iLevel == 0) && (iPIndex == MDevRootIndex)) // Modbus Group
                {
                    cMenu.Items[0].Enabled = true;
                    cMenu.Items[1].Enabled = false;
                    tvwSysPars.SelectedNode.ContextMenuStrip = cMenu;
                    return;
                }
                // On a device under the group, only delete is enabled. Nodes outside the group are
                // not given the menu here.
                if ((iLevel == 1) && (iPIndex == MDevRootIndex))
                {
                    cMenu.Items[0].Enabled = false;
                    cMenu.Items[1].Enabled = true;
                    tvwSysPars.SelectedNode.ContextMenuStrip = cMenu;
                    return;
                }
            }
        }

        // 加到節點list上(每收到一個指定modbus device,加入一個子節點)
        private void tsmiModbusList_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Adds the clicked device name as a new child of the selected node and fills its data
            // slot.
            int iIndex=0;
            if (tvwSysPars.SelectedNode == null) return;
            // At most three devices are allowed, matching the three slots that the delete handler
            // shifts and clears.
            if (tvwSysPars.SelectedNode.Nodes.Count >= 3) return;

            // 加到表格里
            tvwSysPars.SelectedNode.Nodes.Add(e.ClickedItem.Text); // Add name just like what you clicked
            iIndex = FindModbusDevice(e.ClickedItem.Text); // 找到你加入的Modbus Device在清單裡的序號
            // The new node is last, so Count - 1 is both its tree index and its ParsInfo slot. For
            // example, with two devices already present, the new one goes to slot 2.
            MDevInfoMaptoParts(tvwSysPars.SelectedNode.Nodes.Count - 1, iIndex); // 最後一個是新加入的,索引減1取得屬性初值設定
            tvwSysPars.SelectedNode.Expand(); // 展開節點
        }
        #endregion

        #region ContextMenu of cMenu為了DelMdev節點
        /// <summary>
        /// Deletes a Modbus device node and moves the data of later devices up one slot, so slot
        /// numbers keep matching the node positions.
        /// </summary>
        private void cMenu_MouseClick(object sender, MouseEventArgs e)
        {
            int i, k, iIndex;
            // The item is found from the click position. Clicks on the add item or its drop-down
            // do nothing here.
            ToolStripItem selectedItem = cMenu.GetItemAt(e.X, e.Y);
            if (selectedItem == null)
                return;
            if ((selectedItem.Name == "DelMdev") && (tvwSysPars.SelectedNode != null))
            {
                // Example with three devices and index 0 deleted: slots 0 to 2 are first marked
                // free, then slot 1 is copied to 0 and slot 2 to 1, each marked used again, and
                // slot 2 is left free.
                if (tvwSysPars.SelectedNode.NextNode != null) // 如果存在下一個節點,則需要Move tree node up
                {
                    k = tvwSysPars.SelectedNode.Parent.Nodes.Count; // 取得所有已被使用子节点总数
                    iIndex = tvwSysPars.SelectedNode.Index;  // 被刪除節點所在位置
                    for (i = iIndex; i < 3; i++)
                        clsPartsInfo.iModbusIsUsed[i] = false; // 将iIndex之后的子节点设置为false,possibility to reuse again in Group data tree

                    // Move table data up since deleting Modbus tree
                    for (i = (iIndex + 1); i < k; i++)
                    {
                        clsPartsInfo.iModbusIsUsed[i - 1] = true; // Copy true
                        ParsInfo.MoveModbusData(i - 1, i);  // Copy table data
                    }
                }
                else
                {
                    // When the last node is removed, no data needs moving. Only its own slot and
                    // any later slots are marked free.
                    iIndex = tvwSysPars.SelectedNode.Index; 
                    for (i = iIndex; i < 3; i++)
                        clsPartsInfo.iModbusIsUsed[i] = false;
                }

                // Removing the node moves later siblings down one index, which matches the data
                // already shifted above.
                tvwSysPars.SelectedNode.Remove(); // 移除被selected tree node自己
            }
        }
        #endregion

        private void dgvParsTable_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        private void dgvParsTable_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
        }

        /// <summary>
        /// Entering a value cell may swap in a combo box or a masked text overlay, depending on the
        /// row's editor type.
        /// </summary>
        private void dgvParsTable_CellEnter(object sender, DataGridViewCellEventArgs e) // 起始或選定時產生或初始化成combobox...
        {
            StartCellEdit(e.ColumnIndex, e.RowIndex);
        }

        // End the edit - or switch the cell back to a textbox.
        private void dgvParsTable_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Every finished value edit is checked, limited and stored in ParsInfo by EndCellEdit.
            EndCellEdit(e.ColumnIndex, e.RowIndex);
        }

        private void dgvParsTable_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvParsTable_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        #region 參數表(dgv)改變參數值時做事此程序一開始(EndCell)
        /// <summary>
        /// Checks the finished value against the row's type and limits, writes the result to both
        /// the cell and ParsInfo, then applies the node's follow-up rules. The location comes from
        /// the shared iPIndex and iCIndex.
        /// </summary>
        private void EndCellEdit(int ColumnIndex, int RowIndex)
        {
            if (tvwSysPars.SelectedNode == null)
                return;
            if (ColumnIndex != 1) // Parameter and Description皆不會變更
                return;
            string tmpStr;
            // iPIndex, iCIndex 是在選取樹節點時產生出值
            string strType = ParsInfo.GetGridData(iPIndex, iCIndex, 4, RowIndex);
            #region 設定值監控&修改wrong value to old value
            // 其他型態cob都包含在裡面
            int maxlen = Convert.ToInt32(ParsInfo.GetGridData(iPIndex, iCIndex, 6, RowIndex));
            // Field 6 is the upper limit and field 7 the lower limit. For "txt" they are a maximum
            // length and a required flag, and for "num" and "flt" they are numeric bounds.
            int minlen = Convert.ToInt32(ParsInfo.GetGridData(iPIndex, iCIndex, 7, RowIndex));

            // For combo rows the selected item is copied from dgvcbc1, the combo cell
            // StartCellEdit placed in this row.
            if (strType == "cob")  /* 做combobox的設定 */
            {
                dgvParsTable[ColumnIndex, RowIndex].Value = dgvcbc1.Value;
            }

            // 下面都用edit值取數值
            if (dgvParsTable.CurrentCell.Value == null) // start cell
                tmpStr = "";
            else
                tmpStr = dgvParsTable.CurrentCell.EditedFormattedValue.ToString();

            // Empty text on a required row becomes "Undefine", and longer text is cut to the
            // maximum. For example, with a maximum of 10, "abcdefghijkl" becomes "abcdefghij".
            if (strType == "txt")
            {
                if ((minlen > 0) && (tmpStr == ""))
                    tmpStr = "Undefine";
                if (tmpStr.Length > maxlen) // 最大值判斷
                    tmpStr = tmpStr.Substring(0,maxlen);
            }
            else if (strType == "num")
            {
                int tmpInt = 0;
                // Bad or out-of-range numbers are replaced with the lower limit, not clamped. For
                // example, with limits 1 to 65535, "70000" becomes "1".
                if ((!int.TryParse(tmpStr, out tmpInt)) || (tmpInt > maxlen) || (tmpInt < minlen)) 
                    tmpStr = minlen.ToString();
            }
            else if (strType == "flt")
            {
                float tmpFlt = 0;
                // Decimal values follow the same rule, and the float is compared with the integer
                // limits.
                if ((!float.TryParse(tmpStr, out tmpFlt)) || (tmpFlt > maxlen) || (tmpFlt < minlen))
                    tmpStr = minlen.ToString();
            }
            // The checked text is written to the cell first and then to ParsInfo, so the two stay
            // equal.
            dgvParsTable[ColumnIndex, RowIndex].Value = tmpStr;

            
            
            // 透過這裡的動作儲存AIO模組屬性(MDevice)
            ParsInfo.SetGridData(iPIndex, iCIndex, 1, RowIndex, tmpStr); // tmpStr真正要寫進去了

            int i=0,removeindex=-1;
            string movetomove="";
            // Compacts the ten receiver rows so the addresses are contiguous: "a", "", "b", "",
            // "c" becomes "a", "b", "c", "", "". removeindex points at the first gap, and each
            // moved entry advances it by one.
            if (tvwSysPars.SelectedNode.Name == "ReceiverAddr")
            {
                for (i=0;i<10;i++)
                {
                    movetomove=ParsInfo.GetGridData(iPIndex, iCIndex, 1, i);
                    if (movetomove == ""){
                        if (removeindex==-1)
                            removeindex=i;
                    }
                    else{
                        if (removeindex != -1)
                        {
                            ParsInfo.SetGridData(iPIndex, iCIndex, 1, removeindex, movetomove);
                            ParsInfo.SetGridData(iPIndex, iCIndex, 1, i, "");
                            dgvParsTable[1, removeindex].Value = movetomove;
                            dgvParsTable[1, i].Value = "";
                            removeindex = removeindex + 1;
                        }
                    }
                }
            }
            if (tvwSysPars.SelectedNode.Name == "EMInfo")
            {
                if (RowIndex == 5 || RowIndex == 6)
                {
                    uint keeptime = Convert.ToUInt32(ParsInfo.GetGridData(iPIndex, iCIndex, 1, 5));
                    uint filetime = Convert.ToUInt32(ParsInfo.GetGridData(iPIndex, iCIndex, 1, 6));
                    // After row 5 or row 6 changes, row 6 is limited to row 5 minus 10. For
                    // example, row 5 at 100 and row 6 at 95 sets row 6 to 90.
                    if (filetime > keeptime - 10)
                        filetime = keeptime - 10;
                    ParsInfo.SetGridData(iPIndex, iCIndex, 1, 6, filetime.ToString());
                    dgvParsTable[1, 6].Value = ParsInfo.GetGridData(iPIndex, iCIndex, 1, 6);
                }

            }
            // 如果所選定Node是MDevice下的子節點,改變Parameter Name Cell的值時,讓tree node.Name也跟著變
            if ((tvwSysPars.SelectedNode.Parent != null) && (tvwSysPars.SelectedNode.Parent.Name == "MDevice"))
            {
                // Editing row 0 of a device renames its tree node to the new name.
                if (RowIndex == 0)
                    tvwSysPars.SelectedNode.Text = ParsInfo.GetGridData(iPIndex, iCIndex, 1, RowIndex);
                // Rows 6 and 10 are the AI and AO lengths. A zero length sets the format and type
                // rows two and three below to "none".
                if (RowIndex == 6 || RowIndex == 10)
                {
                    uint addflag= Convert.ToUInt32(ParsInfo.GetGridData(iPIndex, iCIndex, 1, RowIndex));
                    // A nonzero length always takes its defaults from the last list entry,
                    // whatever device this node holds.
                    int iIndex = frmMain.Lannotra_Modbus_Num - 1;
                    if (addflag == 0)
                    {
                        ParsInfo.SetGridData(iPIndex, iCIndex, 1, RowIndex+2, "none");
                        dgvParsTable[1, RowIndex+2].Value = ParsInfo.GetGridData(iPIndex, iCIndex, 1, RowIndex+2); 
                        ParsInfo.SetGridData(iPIndex, iCIndex, 1, RowIndex+3, "none");
                        dgvParsTable[1, RowIndex+3].Value = ParsInfo.GetGridData(iPIndex, iCIndex, 1, RowIndex+3);
                    }
                    else
                    {
                        if (RowIndex == 6)
                            tmpStr = AIO_DataFormat_To_Str(frmMain.Lannotra_Mdev[iIndex].AI_DataFormat[0]);
                        else
                            tmpStr = AIO_DataFormat_To_Str(frmMain.Lannotra_Mdev[iIndex].AO_DataFormat[0]);
                        ParsInfo.SetGridData(iPIndex, iCIndex, 1, RowIndex+2, tmpStr);
                        dgvParsTable[1, RowIndex + 2].Value = ParsInfo.GetGridData(iPIndex, iCIndex, 1, RowIndex + 2);
                        if (RowIndex == 6)
                            tmpStr = AIO_TypeCode_To_Str("AI", frmMain.Lannotra_Mdev[iIndex].AI_Type[0]);
                        else
                            tmpStr = AIO_TypeCode_To_Str("AO", frmMain.Lannotra_Mdev[iIndex].AO_Type[0]);
                        ParsInfo.SetGridData(iPIndex, iCIndex, 1, RowIndex+3, tmpStr);
                        dgvParsTable[1, RowIndex + 3].Value = ParsInfo.GetGridData(iPIndex, iCIndex, 1, RowIndex + 3);
                    }
                }
            }
            #endregion
        }

        // 初始化串列cell
        private void StartCellEdit(int ColumnIndex, int RowIndex)
        {
            // Chooses the editor for a value cell as it gets focus, based on the row's edit flag
            // and editor type in ParsInfo.
            if (tvwSysPars.SelectedNode == null)
                return;
            if (ColumnIndex != 1) // "Parameter" and "Description" Cells
                return;
            // These locals are worked out from the current selection and hide the shared fields of
            // the same names, which stay as they are.
            int iLevel = tvwSysPars.SelectedNode.Level;
            int iPIndex, iCIndex;
            if (iLevel == 0)
            {
                iPIndex = tvwSysPars.SelectedNode.Index;
                iCIndex = -1;
            }
            else // level 1
            {
                iPIndex = tvwSysPars.SelectedNode.Parent.Index;
                iCIndex = tvwSysPars.SelectedNode.Index;
            }
            // 初選取表格時,判斷該表格能接受編輯入內容時的狀態,如初始化的自串列利用原cell取代
            if (ParsInfo.GetGridData(iPIndex, iCIndex, 3, RowIndex) == "0")
            {
                // Read-only rows keep the plain text cell.
                return;
            }
            if (ParsInfo.GetGridData(iPIndex, iCIndex, 4, RowIndex) == "cob")
            {
                // Without this check, setting CurrentCell further down would enter the cell again
                // and build the combo a second time.
                if (dgvParsTable[ColumnIndex, RowIndex] == dgvcbc1) // the combo cell made current below
                    return;
                // A new combo cell is built on each entry, so the item list always matches the
                // row's current list kind.
                dgvcbc1 = new DataGridViewComboBoxCell();
                strItem = new List<string>();
                string tmpstr = ParsInfo.GetGridData(iPIndex, iCIndex, 1, RowIndex);
                dgvParsTable[ColumnIndex, RowIndex] = dgvcbc1; // 建立combobox...
                // Mono inserts the new cell before the old one instead of replacing it.
                if (dgvParsTable.Rows[RowIndex].Cells.Count > dgvParsTable.ColumnCount)
                    dgvParsTable.Rows[RowIndex].Cells.RemoveAt(ColumnIndex + 1);

                // Field 5 names the list kind. Each fixed list holds exactly the labels that the
                // matching converter helpers map to codes.
                if (ParsInfo.GetGridData(iPIndex, iCIndex, 5, RowIndex) == "mod") // Funtion Mode
                {
                    strItem.Add("RTU");
                    strItem.Add("E-Mail");
                }
                else if (ParsInfo.GetGridData(iPIndex, iCIndex, 5, RowIndex) == "ahy") // Authentication
                {
                    strItem.Add("none");
                    strItem.Add("auth-long");
                }
                else if (ParsInfo.GetGridData(iPIndex, iCIndex, 5, RowIndex) == "gps") // GPS
                {
                    strItem.Add("Enable");
                    strItem.Add("Disable");
                }
                else if (ParsInfo.GetGridData(iPIndex, iCIndex, 5, RowIndex) == "doc") // DO Codition
                {
                    strItem.Add("Disable");
                    strItem.Add("Time");
                    strItem.Add("Input Status");
                }
                else if (ParsInfo.GetGridData(iPIndex, iCIndex, 5, RowIndex) == "aic") // AI Codition
                {
                    strItem.Add("Disable");
                    strItem.Add("High Alarm");
                    strItem.Add("Low Alarm");
                }
                else if (ParsInfo.GetGridData(iPIndex, iCIndex, 5, RowIndex) == "dit") // DI Type
                {
                    strItem.Add("Disable");
                    strItem.Add("DI NO");
                    strItem.Add("DI NC");
                    strItem.Add("DI Counter");
                }
                else if (ParsInfo.GetGridData(iPIndex, iCIndex, 5, RowIndex) == "pty") // 485 Parity
                {
                    strItem.Add("none");
                    strItem.Add("odd");
                    strItem.Add("even");
                }
                else if (ParsInfo.GetGridData(iPIndex, iCIndex, 5, RowIndex) == "aif") // AI Data Format
                {
                    // The device lists are read from row 0 of the grid, the device name, so they
                    // show only the formats and types that device's list entry allows.
                    string strName = dgvParsTable[ColumnIndex, 0].Value.ToString();
                    int iIndex = FindModbusDevice(strName); // 找到目前選定的是哪一個Modbus Device
                    for (int i = 0; i < frmMain.Lannotra_Mdev[iIndex].AI_DataFormat_Len; i++)
                    {
                        uint uiDataFormat = frmMain.Lannotra_Mdev[iIndex].AI_DataFormat[i];
                        strItem.Add(AIO_DataFormat_To_Str(uiDataFormat));
                    }
                }
                else if (ParsInfo.GetGridData(iPIndex, iCIndex, 5, RowIndex) == "ait") // AI Type Code
                {
                    string strName = dgvParsTable[ColumnIndex, 0].Value.ToString();
                    int iIndex = FindModbusDevice(strName); // 找到目前選定的是哪一個Modbus Device
                    for (int i = 0; i < frmMain.Lannotra_Mdev[iIndex].AI_Type_Len; i++)
                    {
                        uint iType_Code = frmMain.Lannotra_Mdev[iIndex].AI_Type[i];
                        strItem.Add(AIO_TypeCode_To_Str("AI", iType_Code));
                    }
                }
                else if (ParsInfo.GetGridData(iPIndex, iCIndex, 5, RowIndex) == "aof") // AO Data Format
                {
                    string strName = dgvParsTable[ColumnIndex, 0].Value.ToString();
                    int iIndex = FindModbusDevice(strName); // 找到目前選定的是哪一個Modbus Device
                    for (int i = 0; i < frmMain.Lannotra_Mdev[iIndex].AO_DataFormat_Len; i++)
                    {
                        uint uiDataFormat = frmMain.Lannotra_Mdev[iIndex].AO_DataFormat[i];
                        strItem.Add(AIO_DataFormat_To_Str(uiDataFormat));
                    }
                }
                else if (ParsInfo.GetGridData(iPIndex, iCIndex, 5, RowIndex) == "aot") // AO Type Code
                {
                    string strName = dgvParsTable[ColumnIndex, 0].Value.ToString();
                    int iIndex = FindModbusDevice(strName); // 找到目前選定的是哪一個Modbus Device
                    for (int i = 0; i < frmMain.Lannotra_Mdev[iIndex].AO_Type_Len; i++)
                    {
                        uint iType_Code = frmMain.Lannotra_Mdev[iIndex].AO_Type[i];
                        strItem.Add(AIO_TypeCode_To_Str("AO", iType_Code));
                    }
                }

                // The stored value is set after the items are added, so it can match one of them.
                dgvcbc1.Items.AddRange(strItem.ToArray());
                dgvcbc1.Value = tmpstr;
                // Mono also keeps the replaced cell current, so editing would not start.
                if (dgvParsTable.CurrentCell != dgvcbc1)
                    dgvParsTable.CurrentCell = dgvcbc1;
            }
            else if (ParsInfo.GetGridData(iPIndex, iCIndex, 4, RowIndex) == "msk") // 表格增加mask轉換器
            {
                // Masked rows get a ClsMskTxt laid over the cell with the "99:99" mask, and it
                // writes its text back when it loses focus.
                ClsMskTxt clsMskTxt1 = new ClsMskTxt(dgvParsTable[ColumnIndex, RowIndex]); // passing a reference to the cell
                clsMskTxt1.Text = dgvParsTable[ColumnIndex, RowIndex].Value.ToString();
                // The header height is taken to be row 0's height, so the overlay sits RowIndex +
                // 1 row heights down, beside the first column.
                clsMskTxt1.Location = new Point(dgvParsTable.Columns[0].Width + 1, dgvParsTable.Rows[0].Height * (1 + RowIndex));
                clsMskTxt1.Size = new Size(dgvParsTable.Columns[1].Width + 1, dgvParsTable.Rows[RowIndex].Height - 2);
                clsMskTxt1.Mask = "99:99";
                clsMskTxt1.Leave += new EventHandler(ClsMskTxt_Leave);
                dgvParsTable.Controls.Add(clsMskTxt1);
                clsMskTxt1.BringToFront();
                clsMskTxt1.TabStop = false;
                clsMskTxt1.Focus();
                clsMskTxt1.Show();
            }
        }

        /// <summary>
        /// Read-only is lifted just long enough to store the masked text in the cell, and the
        /// overlay is then disposed.
        /// </summary>
        private void ClsMskTxt_Leave(object sender, EventArgs e)
        {
            ClsMskTxt clsMTxt = (ClsMskTxt)sender;
            clsMTxt.cell.ReadOnly = false;
            clsMTxt.cell.Value = clsMTxt.Text;
            clsMTxt.cell.ReadOnly = true;
            DateTime dt;
            MessageBox.Show(DateTime.TryParse(clsMTxt.Text, out dt).ToString());
            clsMTxt.Dispose();
        }

        #endregion

        // 只是單純watch而已
        private void dgvParsTable_MouseDown(object sender, MouseEventArgs e)
        {
            // Any click in the grid hides the write log box that RamtoMachine fills.
            txtWriteMsg.Visible = false;
        }

        /// <summary>
        /// Copies the password box back into row 2 when it loses focus, cut to 35 characters. The
        /// ParsInfo location comes from the shared iPIndex and iCIndex set at the last selection.
        /// </summary>
        private void txtEMailPwd_Leave(object sender, EventArgs e)
        {
            try
            {
                // The copy happens only while the grid has at least two columns and three rows.
                // Any exception here is swallowed.
                if ((dgvParsTable.Columns.Count >= 2)&&(dgvParsTable.Rows.Count >= 3))
                {
                    if (txtEMailPwd.Text.Length > 35)
                        txtEMailPwd.Text = txtEMailPwd.Text.Substring(0, 35);
                    dgvParsTable[1, 2].Value = txtEMailPwd.Text;
                    ParsInfo.SetGridData(iPIndex, iCIndex, 1, 2, dgvParsTable[1, 2].Value.ToString());
                }
            }
            catch { }
        }

    }
}
