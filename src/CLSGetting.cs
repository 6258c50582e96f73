/*
 * Reads the unit's settings over the shared port frmMain.serialPort1, one call for each setting.
 * Each getter builds a command token, and getFields sends it through SendCommand and checks the
 * reply's token and field count. getNumber then parses the numeric fields, ANDing every check into
 * one flag, bRW, which the getter returns. When any check fails, text fields come back empty and
 * numbers come back 0, so a caller must test the returned flag before using the out values. The
 * port has to be open first, and each call takes the next line ending in a carriage return as its
 * reply.
 */
using System;

namespace GPRS_Utility
{
    /// <summary>
    /// Reads the unit's parameters over frmMain.serialPort1. Each read sends the token alone and
    /// takes the unit's reply line, the token and its fields split by chrSplit.
    /// </summary>
    public class CLSGetting
    {
        /// <summary>
        /// Separates fields in the commands built here and in the replies that getFields splits, so
        /// changing it changes both.
        /// </summary>
        public char chrSplit = ',';

        /// <summary>
        /// Sends one command line and returns the reply line in strReply; false, with the reason
        /// in strMsg, when the line is closed or no reply comes within serialPort1.ReadTimeout.
        /// </summary>
        public static bool SendCommand(string strCmd, out string strReply, out string strMsg)
        {
            // Set before the try so that a failed write or read still hands back an empty reply,
            // which getFields then splits into a single empty field.
            strReply = "";
            try
            {
                // The carriage return ends the command line, and ReadTo waits for the same
                // character and drops it from the reply. A read timeout (ReadTimeout, 2000 ms as
                // frmMain sets it) or a closed port throws and lands in the catch.
                frmMain.serialPort1.Write(strCmd + "\r");
                strReply = frmMain.serialPort1.ReadTo("\r");
                // On success strMsg is the raw reply, so a caller showing strMsg shows what the
                // unit answered, even when getFields later rejects that reply.
                strMsg = strReply;
                return true;
            }
            catch (Exception ex)
            {
                strMsg = ex.Message;
                return false;
            }
        }

        // A good reply carries the command's token and iCount fields; "(-CLR)" comes back as an
        // empty text. On any other reply every field is empty.
        private bool getFields(string strCmd, int iCount, out string[] strFields, out string strMsg)
        {
            string strReply;
            // One slot for the token plus iCount fields; for example, @RTUTM with iCount 2 gives
            // three slots, with the token at 0 and the two values at 1 and 2.
            strFields = new string[iCount + 1];
            bool bRW = SendCommand(strCmd, out strReply, out strMsg);
            string[] strReplyFields = strReply.Split(chrSplit);
            // The token is the part of the command before the first separator, so "@AIINF2,1" is
            // checked against "@AIINF2", and @LOGIN followed by a password against "@LOGIN". A
            // reply "@RTUTM,30,60" for iCount 2 splits into three parts and passes, while "ERR" or
            // an empty reply fails.
            bRW &= (strReplyFields[0] == strCmd.Split(chrSplit)[0]) && (strReplyFields.Length == iCount + 1);
            // bRW is tested before the reply is indexed, so a reply with fewer than iCount+1 parts
            // is never read past its end, yet every slot is still filled and callers can index
            // strFields freely.
            for (int i = 0; i <= iCount; i++)
                strFields[i] = (bRW && strReplyFields[i] != "(-CLR)") ? strReplyFields[i] : "";
            return bRW;
        }

        // A field that is not a number makes the whole read fail and gives 0.
        private int getNumber(string strField, ref bool bRW)
        {
            int iValue;
            // TryParse leaves 0 on failure, and the AND keeps bRW false once any earlier check has
            // failed, so a later good field cannot restore it; an empty field from a failed read
            // also gives 0.
            bRW &= int.TryParse(strField, out iValue);
            return iValue;
        }

        public bool getIsLoginFlag(out bool boLogin, out int iSysRights, out string strMsg)
        {
            return getIsLoginFlag(null, out boLogin, out iSysRights, out strMsg);
        }

        /// <summary>
        /// With a password this is the login itself (@LOGIN,password); without one it only asks
        /// whether a login holds.
        /// </summary>
        public bool getIsLoginFlag(string strPassword, out bool boLogin, out int iSysRights, out string strMsg)
        {
            string[] strFields;
            // Expects two fields after the token: the login flag, then the system rights.
            bool bRW = getFields((strPassword == null) ? "@LOGIN" : "@LOGIN" + chrSplit + strPassword, 2, out strFields, out strMsg);
            // boLogin is set before the rights field is parsed, so a rights field that is not a
            // number makes the method return false while boLogin can still be true.
            boLogin = bRW && (strFields[1] == "1");
            iSysRights = getNumber(strFields[2], ref bRW);
            return bRW;
        }

        public bool getMachineID(out string cMachineID, out uint iDeviceID, out string strMsg)
        {
            string[] strFields;
            // The machine id comes back as text and the device id as a number; an id answered as
            // (-CLR) arrives here empty.
            bool bRW = getFields("@STAN", 2, out strFields, out strMsg);
            cMachineID = strFields[1];
            iDeviceID = (uint)getNumber(strFields[2], ref bRW);
            return bRW;
        }

        public bool getFuntionMode(out uint iFun_Mode, out string strMsg)
        {
            string[] strFields;
            bool bRW = getFields("@MODE", 1, out strFields, out strMsg);
            iFun_Mode = (uint)getNumber(strFields[1], ref bRW);
            return bRW;
        }

        public bool getRTU_UpdateTime(out uint iIOSendTm, out uint iHeartbeatTm, out string strMsg)
        {
            string[] strFields;
            // Both times come in one reply, with the I/O send time first and the heartbeat time
            // second.
            bool bRW = getFields("@RTUTM", 2, out strFields, out strMsg);
            iIOSendTm = (uint)getNumber(strFields[1], ref bRW);
            iHeartbeatTm = (uint)getNumber(strFields[2], ref bRW);
            return bRW;
        }

        public bool getSIMNumber(out string cSIMNumber, out string strMsg)
        {
            string[] strFields;
            bool bRW = getFields("@SIMNUM", 1, out strFields, out strMsg);
            cSIMNumber = strFields[1];
            return bRW;
        }

        public bool getIO_ScanTime(out uint iIOScanTm, out string strMsg)
        {
            string[] strFields;
            bool bRW = getFields("@IOSCAN", 1, out strFields, out strMsg);
            iIOScanTm = (uint)getNumber(strFields[1], ref bRW);
            return bRW;
        }

        public bool getGPRS_APN(out string cAPN, out string cUserName, out string cPwd, out string strMsg)
        {
            string[] strFields;
            // Three text fields, and any of them answered as (-CLR) comes back as an empty string.
            bool bRW = getFields("@APN", 3, out strFields, out strMsg);
            cAPN = strFields[1];
            cUserName = strFields[2];
            cPwd = strFields[3];
            return bRW;
        }

        public bool getMailSvrIP(out string cSerIP, out string cSerDN, out uint dwSerPort, out string strMsg)
        {
            string[] strFields;
            // The server IP and domain name stay text; only the port is parsed as a number.
            bool bRW = getFields("@SVRIP", 3, out strFields, out strMsg);
            cSerIP = strFields[1];
            cSerDN = strFields[2];
            dwSerPort = (uint)getNumber(strFields[3], ref bRW);
            return bRW;
        }

        public bool getGPRS_DNS(out string cPri_DNS, out string cSec_DNS, out string strMsg)
        {
            string[] strFields;
            bool bRW = getFields("@DNS", 2, out strFields, out strMsg);
            cPri_DNS = strFields[1];
            cSec_DNS = strFields[2];
            return bRW;
        }

        public bool getGPS(out uint iEnbGPS, out string strMsg)
        {
            string[] strFields;
            bool bRW = getFields("@GPS", 1, out strFields, out strMsg);
            iEnbGPS = (uint)getNumber(strFields[1], ref bRW);
            return bRW;
        }

        public bool getDIInfo(uint iChannel, out uint bDIType, out uint DIHoldSec, out uint DIReturnSec,
            out uint bControlDOType, out uint bDOChannel, out uint DOOutputSec, out string strMsg)
        {
            string[] strFields;
            // The channel number is joined straight onto the token, so channel 2 sends @DIINF2;
            // the six numbers come back in the order of clsDIInfo's fields.
            bool bRW = getFields("@DIINF" + iChannel, 6, out strFields, out strMsg);
            bDIType = (uint)getNumber(strFields[1], ref bRW);
            DIHoldSec = (uint)getNumber(strFields[2], ref bRW);
            DIReturnSec = (uint)getNumber(strFields[3], ref bRW);
            bControlDOType = (uint)getNumber(strFields[4], ref bRW);
            bDOChannel = (uint)getNumber(strFields[5], ref bRW);
            DOOutputSec = (uint)getNumber(strFields[6], ref bRW);
            return bRW;
        }

        /// <summary>
        /// Reads one of the two alarm rules of an AI channel; the reply's first field is the rule.
        /// </summary>
        public bool getAIInfo(uint iChannel, uint iRule, out uint bAIType, out int AITriggerValue, out uint AIHoldSec,
            out uint AIReturnSec, out uint bControlDOType, out uint bDOChannel, out uint DOOutputSec, out string strMsg)
        {
            string[] strFields;
            // The rule follows the channel as a field, so channel 1, rule 0 sends "@AIINF1,0". Of
            // the reply's eight fields, the rule sits at 1 and is neither parsed nor compared, and
            // the seven numbers sit at 2 to 8.
            bool bRW = getFields("@AIINF" + iChannel + chrSplit + iRule, 8, out strFields, out strMsg);
            bAIType = (uint)getNumber(strFields[2], ref bRW);
            // Only the trigger value is kept as a signed int; every other number is cast to uint.
            AITriggerValue = getNumber(strFields[3], ref bRW);
            AIHoldSec = (uint)getNumber(strFields[4], ref bRW);
            AIReturnSec = (uint)getNumber(strFields[5], ref bRW);
            bControlDOType = (uint)getNumber(strFields[6], ref bRW);
            bDOChannel = (uint)getNumber(strFields[7], ref bRW);
            DOOutputSec = (uint)getNumber(strFields[8], ref bRW);
            return bRW;
        }
    }
}
