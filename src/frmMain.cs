/*
 * Main window of the utility: it opens the serial port chosen in cboPort, logs in to the unit
 * through CLSGetting, opens the parameters window, and saves or loads configuration files through
 * that window. The port and the parameter stores are static, so other classes reach them as
 * frmMain.serialPort1 and so on without a form reference. Commands need btnConnect to open the
 * port first. Saving and opening files need the parameters window open, because both find it in
 * Application.OpenForms. Results are shown in the status bar through setlblCmdStatus.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace GPRS_Utility
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Shared by every command sender; until btnConnect_Click opens it, each write throws and
        /// the sender reports failure, and ReadTimeout bounds how long a reply is awaited.
        /// </summary>
        public static SerialPort serialPort1 = new SerialPort("COM1", 115200, Parity.None, 8, StopBits.One) { ReadTimeout = 2000 };
        public static clsSysInfo M_SysInfo = new clsSysInfo();      // the unit's system parameters
        public static clsGprsParts M_GprsParts = new clsGprsParts(); // GPRS and server parameters
        public static clsIOInfo M_IOInfo = new clsIOInfo();
        // The Modbus device group has no node in the parameters tree, so no device or type code
        // is listed.
        public static int Lannotra_Modbus_Num = 0;
        /// <summary>
        /// Empty arrays rather than null, so their Length is 0 and no element exists to read.
        /// </summary>
        public static clsMdevInfo[] Lannotra_Mdev = new clsMdevInfo[0];
        public static clsTypeCode[] AiTypeCode = new clsTypeCode[0];
        public static clsTypeCode[] AoTypeCode = new clsTypeCode[0];
        // System event texts, one table a language; this program gives none.
        public static int SystemEvtNum = 0;
        public static string[] strCurSystemEvt = new string[0];
        public static string[] strSystemEvtMsg_EN = new string[0];
        public static string[] strSystemEvtMsg_CHT = new string[0];
        public static string[] strSystemEvtMsg_CHS = new string[0];

        public string strLanguage = "en";
        private CLSGetting Getting = new CLSGetting();

        public frmMain()
        {
            InitializeComponent();
            // Lists the ports present now, while cboPort.Text starts as COM1, the port's initial
            // name, even if no such port is listed.
            cboPort.Items.AddRange(SerialPort.GetPortNames());
            cboPort.Text = serialPort1.PortName;
        }

        /// <summary>
        /// Shows a command result in the status bar: 1 success, 0 failure.
        /// </summary>
        public void setlblCmdStatus(int iStatus, string strMsg)
        {
            // Any value other than 1 shows red, not only 0.
            tsplblCmdStatus.ForeColor = (iStatus == 1) ? Color.Green : Color.Red;
            tsplblCmdStatus.Text = strMsg;
        }

        public void logout()
        {
            string strReply, strMsg;
            // The reply is not checked, so the label shows logged out even when the command fails
            // or the port is closed.
            CLSGetting.SendCommand("@LOGOUT", out strReply, out strMsg);
            lblLogin.Text = "Not logged in";
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // Closed first because the port's name cannot be changed while it is open.
                if (serialPort1.IsOpen)
                    serialPort1.Close();
                serialPort1.PortName = cboPort.Text;
                serialPort1.Open();
                setlblCmdStatus(1, "Connected: " + cboPort.Text);
            }
            catch (Exception ex)
            {
                // A busy, absent or misnamed port lands here and shows only in the status bar,
                // with the port left closed.
                setlblCmdStatus(0, ex.Message);
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            bool boLogin;
            int iSysRights;
            string strMsg;
            // The return value is ignored; the label and the status colour follow boLogin alone,
            // and strMsg shows the unit's reply or the error text.
            Getting.getIsLoginFlag(txtPassword.Text, out boLogin, out iSysRights, out strMsg);
            lblLogin.Text = boLogin ? "Logged in" : "Not logged in";
            setlblCmdStatus(boLogin ? 1 : 0, strMsg);
        }

        private void btnParameters_Click(object sender, EventArgs e)
        {
            new frmParameters(this).Show();
        }

        /// <summary>
        /// Writes every setting of the open parameters window into a configuration file, one
        /// command line a setting, instead of to the unit.
        /// </summary>
        private void MSave_Click(object sender, EventArgs e)
        {
            // Null when no window named frmParameters is open, since the lookup is by form name.
            frmParameters frmPars = (frmParameters)Application.OpenForms["frmParameters"];
            if (dlgSave.ShowDialog() != DialogResult.OK)
                return;
            // Creates or empties the chosen file so that it exists and holds nothing before
            // RamtoMachine(true) runs.
            File.WriteAllText(dlgSave.FileName, "");
            frmPars.Setting.strFileName = dlgSave.FileName;
            frmPars.HMItoRam();
            // allflag decides only the status colour; the message names the file either way.
            bool allflag = frmPars.RamtoMachine(true);
            frmPars.Setting.IsSaveFile = false;
            setlblCmdStatus(allflag ? 1 : 0, "Saved: " + dlgSave.FileName);
        }

        /// <summary>
        /// Hands each line of a configuration file to the open parameters window.
        /// </summary>
        private void MOpen_Click(object sender, EventArgs e)
        {
            frmParameters frmPars = (frmParameters)Application.OpenForms["frmParameters"];
            if (dlgOpen.ShowDialog() != DialogResult.OK)
                return;
            // Lines are handed over in file order, and nothing here checks what Encode_Command
            // does with them, so the status shows success once the file is read.
            foreach (string strLine in File.ReadAllLines(dlgOpen.FileName))
                frmPars.Encode_Command(strLine);
            // The grid reads the tables again when its tree node is selected anew.
            TreeView tvwSysPars = (TreeView)frmPars.Controls["tvwSysPars"];
            TreeNode SelectNode = tvwSysPars.SelectedNode;
            // Assigning the same node again would not count as a change, so the selection is
            // cleared first.
            tvwSysPars.SelectedNode = null;
            tvwSysPars.SelectedNode = SelectNode;
            setlblCmdStatus(1, "Opened: " + dlgOpen.FileName);
        }
    }

    /// <summary>
    /// One DI channel's settings, in the order getDIInfo reads them; as a struct, each element of
    /// an array of them starts zeroed without construction.
    /// </summary>
    public struct clsDIInfo
    {
        public uint bDIType, DIHoldSec, DIReturnSec, bControlDOType, bDOChannel, DOOutputSec;
    }

    /// <summary>
    /// One AI channel; every array holds the two alarm rules.
    /// </summary>
    public class clsAIInfo
    {
        /// <summary>
        /// Index 0 and 1 are the two rules that getAIInfo takes as iRule.
        /// </summary>
        public uint[] bAIType = new uint[2];
        public int[] AITriggerValue = new int[2]; // in hundredths
        public uint[] AIHoldSec = new uint[2];
        public uint[] AIReturnSec = new uint[2];
        public uint[] bControlDOType = new uint[2];
        public uint[] bDOChannel = new uint[2];
        public uint[] DOOutputSec = new uint[2];
    }

    public class clsSysInfo
    {
        public string cMachineID = "", cSIMNumber = "";
        public uint iGroupID, iDeviceID, iFun_Mode, iIOScanTm, iIOSendTm, iHeartbeatTm, iEnbGPS;
        /// <summary>
        /// Four DI channels, zeroed until read.
        /// </summary>
        public clsDIInfo[] DIInfo = new clsDIInfo[4];
        /// <summary>
        /// Four AI channels, each built here because clsAIInfo is a class and a plain array would
        /// hold nulls.
        /// </summary>
        public clsAIInfo[] AIInfo = { new clsAIInfo(), new clsAIInfo(), new clsAIInfo(), new clsAIInfo() };
    }

    public class clsGprsParts
    {
        public string cAPN = "", cUserName = "", cPwd = "", cSerIP = "", cSerDN = "", cPri_DNS = "", cSec_DNS = "";
        public uint dwSerPort;
    }

    public class clsIOInfo
    {
        public int MDevLen;
    }

    public struct clsMdevInfo
    {
        public string name;
        public uint DILen, DIAddr, DOLen, DOAddr, AILen, AIAddr, AOLen, AOAddr;
        public uint[] AI_DataFormat, AI_Type, AO_DataFormat, AO_Type;
        public int AI_DataFormat_Len, AI_Type_Len, AO_DataFormat_Len, AO_Type_Len;
    }

    public struct clsTypeCode
    {
        public int iMinVal, iMaxVal, iUnit;
    }
}
