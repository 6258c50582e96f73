// Stand-in for the GPRS remote-terminal unit: a console program on the other end of the serial
// line. It keeps the latest fields of every token in memory and answers as shared/protocol.md
// says. Arguments: the serial port, the password, and optionally a configuration file to start
// from.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;

namespace GPRS_Utility
{
    public class clsUnitStub
    {
        private static string strPassword;
        private static bool boLogin = false;
        // Key: the token, or for @AIINF<n> the token and the rule. Value: the fields a write carries.
        private static Dictionary<string, string[]> dicFields = new Dictionary<string, string[]>();
        // How many of the stored fields a read answers (a write of @STAN adds the group id).
        private static Dictionary<string, int> dicReadCount = new Dictionary<string, int>();

        private static void AddToken(string strKey, string strDefault, int iReadCount)
        {
            dicFields[strKey] = strDefault.Split(',');
            dicReadCount[strKey] = iReadCount;
        }

        private static string Answer(string strLine)
        {
            string[] strarray = strLine.Split(',');
            string strKey = strarray[0];
            int iFirst = 1;
            if (strKey == "@LOGIN")
            {
                if (strarray.Length > 1)
                    boLogin = (strarray[1] == strPassword);
                return boLogin ? "@LOGIN,1,1" : "@LOGIN,0,0";
            }
            if (strKey == "@LOGOUT")
            {
                boLogin = false;
                return "OK";
            }
            // @AIINF<n> keeps its two rules apart; the rule is the first field of a read or write.
            if (strKey.StartsWith("@AIINF") && strarray.Length > 1)
            {
                strKey += "," + strarray[1];
                iFirst = (strarray.Length == 2) ? 2 : 1;
            }
            if (!boLogin || !dicFields.ContainsKey(strKey))
                return "ERR";
            if (strarray.Length == iFirst) // a read
                return strarray[0] + "," + string.Join(",", dicFields[strKey], 0, dicReadCount[strKey]);
            if (strarray.Length - iFirst != dicFields[strKey].Length)
                return "ERR";
            Array.Copy(strarray, iFirst, dicFields[strKey], 0, dicFields[strKey].Length);
            return "OK";
        }

        public static void Main(string[] args)
        {
            strPassword = args[1];
            AddToken("@DEBUG", "0", 1);
            AddToken("@STAN", "(-CLR),0,0", 2);
            AddToken("@MODE", "0", 1);
            AddToken("@RTUTM", "0,0", 2);
            AddToken("@SIMNUM", "(-CLR)", 1);
            AddToken("@IOSCAN", "0", 1);
            AddToken("@APN", "(-CLR),(-CLR),(-CLR)", 3);
            AddToken("@SVRIP", "(-CLR),(-CLR),0", 3);
            AddToken("@DNS", "(-CLR),(-CLR)", 2);
            AddToken("@GPS", "0", 1);
            for (int i = 0; i < 4; i++)
            {
                AddToken("@DIINF" + i, "0,0,0,0,0,0", 6);
                AddToken("@AIINF" + i + ",0", "0,0,0,0,0,0,0,0", 8);
                AddToken("@AIINF" + i + ",1", "1,0,0,0,0,0,0,0", 8);
            }
            if (args.Length > 2)
            {
                boLogin = true;
                foreach (string strLine in File.ReadAllLines(args[2]))
                    Answer(strLine);
                boLogin = false;
            }

            SerialPort serialPort1 = new SerialPort(args[0], 115200, Parity.None, 8, StopBits.One);
            serialPort1.Open();
            Console.WriteLine("Unit stand-in on " + args[0]);
            while (true)
            {
                string strLine = serialPort1.ReadTo("\r");
                string strReply = Answer(strLine);
                Console.WriteLine(strLine + " -> " + strReply);
                serialPort1.Write(strReply + "\r");
            }
        }
    }
}
