/*
 * Builds one command line per unit parameter and either sends it over the serial line through
 * CLSGetting.SendCommand or appends it to the configuration file. Each line is the token followed
 * by its fields, joined with Getting.chrSplit. Each public set method formats its arguments
 * through Fields, with ClrText replacing empty texts. It then hands the line to SendSetting, which
 * picks the route from IsSaveFile. Over the line, success needs the reply to be exactly OK; in
 * file mode, it needs only the append to succeed. strMsg carries the sender's message or the
 * exception text back to the caller.
 */
using System;
using System.IO;

namespace GPRS_Utility
{
    /// <summary>
    /// Writes the unit's parameters over frmMain.serialPort1: the token and its fields, answered
    /// by OK. With IsSaveFile set, each line goes into the configuration file strFileName instead.
    /// </summary>
    public class CLSSetting
    {
        /// <summary>
        /// Read on every call, so changing it between calls moves later lines between the file and
        /// the unit.
        /// </summary>
        public bool IsSaveFile = false;
        public string strFileName = "";
        private CLSGetting Getting = new CLSGetting();

        private bool SendSetting(string strCmd, out string strMsg)
        {
            string strReply;
            if (IsSaveFile)
            {
                try
                {
                    // Appends and never truncates: lines from earlier saves to the same path stay
                    // in front, and a missing file is created.
                    File.AppendAllText(strFileName, strCmd + "\r\n");
                    strMsg = "OK";
                    return true;
                }
                catch (Exception ex)
                {
                    strMsg = ex.Message;
                    return false;
                }
            }
            // A reply other than exactly OK makes the call return false even when the exchange
            // itself worked; strReply is not passed back to the caller.
            return CLSGetting.SendCommand(strCmd, out strReply, out strMsg) && (strReply == "OK");
        }

        // An empty text travels as "(-CLR)".
        private string ClrText(string strText)
        {
            return (strText == "") ? "(-CLR)" : strText;
        }

        private string Fields(params object[] Values)
        {
            return string.Join(Getting.chrSplit.ToString(), Values);
        }

        public bool set99Debug(int iLevel, out string strMsg)
        {
            return SendSetting(Fields("@DEBUG", iLevel), out strMsg);
        }

        public bool set00MachineID(string cMachineID, uint iGroupID, uint iDeviceID, out string strMsg)
        {
            // The device id goes out before the group id, the reverse of the parameter order.
            return SendSetting(Fields("@STAN", ClrText(cMachineID), iDeviceID, iGroupID), out strMsg);
        }

        public bool set02SIMNumber(string cSIMNumber, out string strMsg)
        {
            return SendSetting(Fields("@SIMNUM", ClrText(cSIMNumber)), out strMsg);
        }

        public bool set76MailSvrIP(string cSerIP, string cSerDN, uint dwSerPort, out string strMsg)
        {
            return SendSetting(Fields("@SVRIP", ClrText(cSerIP), ClrText(cSerDN), dwSerPort), out strMsg);
        }

        public bool set77GPRS_DNS(string cPri_DNS, string cSec_DNS, out string strMsg)
        {
            return SendSetting(Fields("@DNS", ClrText(cPri_DNS), ClrText(cSec_DNS)), out strMsg);
        }

        public bool set78GPRS_APN(string cAPN, string cUserName, string cPwd, out string strMsg)
        {
            return SendSetting(Fields("@APN", ClrText(cAPN), ClrText(cUserName), ClrText(cPwd)), out strMsg);
        }

        public bool set79IO_ScanTime(uint iIOScanTm, out string strMsg)
        {
            return SendSetting(Fields("@IOSCAN", iIOScanTm), out strMsg);
        }

        public bool set101RTU_UpdateTime(uint iIOSendTm, uint iHeartbeatTm, out string strMsg)
        {
            return SendSetting(Fields("@RTUTM", iIOSendTm, iHeartbeatTm), out strMsg);
        }

        public bool set102FuntionMode(uint iFun_Mode, out string strMsg)
        {
            return SendSetting(Fields("@MODE", iFun_Mode), out strMsg);
        }

        public bool set104GPS(uint iEnbGPS, out string strMsg)
        {
            return SendSetting(Fields("@GPS", iEnbGPS), out strMsg);
        }

        public bool set107DIInfo(uint iChannel, uint bDIType, uint DIHoldSec, uint DIReturnSec, uint bControlDOType,
            uint bDOChannel, uint DOOutputSec, out string strMsg)
        {
            // The channel is appended to the token, so channel 2 gives @DIINF2 followed by six
            // fields.
            return SendSetting(Fields("@DIINF" + iChannel, bDIType, DIHoldSec, DIReturnSec, bControlDOType, bDOChannel, DOOutputSec), out strMsg);
        }

        public bool set113AIInfo(uint iChannel, uint iRule, uint bAIType, int AITriggerValue, uint AIHoldSec, uint AIReturnSec,
            uint bControlDOType, uint bDOChannel, uint DOOutputSec, out string strMsg)
        {
            // The rule is the first field after the channel token, so each channel's two rules are
            // written as separate lines.
            return SendSetting(Fields("@AIINF" + iChannel, iRule, bAIType, AITriggerValue, AIHoldSec, AIReturnSec,
                bControlDOType, bDOChannel, DOOutputSec), out strMsg);
        }
    }
}
