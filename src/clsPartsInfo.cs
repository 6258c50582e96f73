/*
 * Holds the parameter tables for a configuration grid as static string arrays and gives indexed
 * read and write access to them. A two-level index picks one table: PIndex chooses a top-level
 * group, and CIndex chooses one of that group's child tables, while a negative CIndex selects the
 * group's root table. The constructor fills the shared row counts iRootNum and iChildNum from the
 * table sizes, so callers can read those counts to know how many rows to walk with GetGridData and
 * SetGridData. All tables and counts are static, so every instance and caller sees the same edited
 * values.
 */
using System;

namespace GPRS_Utility
{
	public class clsPartsInfo
	{
		private static string strLanguage;
		/// <summary>
		/// Row counts of the root tables, indexed by PIndex; the constructor sets only slots 0 to
		/// 3, and always to zero.
		/// </summary>
		public static int[] iRootNum = new int[16];
		/// <summary>
		/// Row counts of the child tables, indexed [PIndex, CIndex]; the constructor fills [0..2,
		/// 0..3], and all other slots stay zero.
		/// </summary>
		public static int[,] iChildNum = new int[16,16];
		public static bool[] iModbusIsUsed = new bool[3];
		/// <summary>
		/// Width of every table row; the constructor divides each table's total element count by
		/// this to get its row count. If a column is added to the tables, this must change with it.
		/// </summary>
		private int Column_Number = 8;

		#region -------- 設定各大項 root 的 物件

		/// <summary>
		/// Root tables for PIndex 0 to 3, each two rows of eight columns, read when CIndex is
		/// negative.
		/// </summary>
		private static string[,] strRootList_0={	{"P0-1", "1", "example1", "1",  "txt","non","255",	"0"},
											{"P0-2", "2", "example2", "1",  "txt","non","255",	"0"}};

		private static string[,] strRootList_1={	{"P1-1", "1", "example1", "1",  "txt","non","255",	"0"},
											{"P1-2", "2", "example2", "1",  "txt","non","255",	"0"}};
		
		private static string[,] strRootList_2={	{"P2-1", "1", "example1", "1",  "txt","non","255",	"0"},
											{"P2-2", "2", "example2", "1",  "txt","non","255",	"0"}};

		private static string[,] strRootList_3={	{"P3-1", "1", "example1", "1",  "txt","non","255",	"0"},
											{"P3-2", "2", "example2", "1",  "txt","non","255",	"0"}};

		#endregion

		#region -------- 設定 root 與 child 關係之 物件

		/// <summary>
		/// Each row has eight columns. For numeric, float and text rows, columns 6 and 7 hold the
		/// upper and lower ends of the range text in column 2. For example, "Machine Name" has
		/// "1~20 Char." with 20 and 1, and "Data Logger Period(sec)" has "0~65535" with 65535 and
		/// 0. Column 4 holds a kind tag: txt, num, flt or cob.
		/// </summary>
		private static string[,] strChildList_Pi0_0={	{"Machine Name",				"GT-540-OEM1",	"1~20 Char.",	"1", "txt","non","20",		"1"},
														{"SIM Card Number",				"",				"0~20 Char.",	"1", "txt","non","20",		"0"},
														{"Mode",						"RTU",			"",				"1", "cob","mod","255",		"0"},
														{"Data Logger Period(sec)",		"0",			"0~65535",		"1", "num","non","65535",	"0"},
														{"Enable GPS",					"0",			"",				"1", "cob","gps","1",		"0"}};
		
		private static string[,] strChildList_Pi0_1={	{"GPRS APN",					"internal",		"0~31 Char.",	"1", "txt","non","31",		"0"},
														{"GPRS User Name",				"guest",		"0~31 Char.",	"1", "txt","non","31",		"0"},
														{"GPRS User Password",			"guest",		"0~31 Char.",	"1", "txt","non","31",		"0"}};
		
		private static string[,] strChildList_Pi0_2={	{"Machine ID",					"16",			"1~65535",		"1", "num","non","65535",	"1"},
														{"Data Update Period(sec)",		"0",			"0~999999",		"1", "num","non","999999",	"0"},
														{"Heartbeat Period(sec)",		"0",			"0~999999",		"1", "num","non","999999",	"0"}};

		/// <summary>
		/// Five rows, so the constructor stores 5 in iChildNum[0,3].
		/// </summary>
		private static string[,] strChildList_Pi0_3={	{"Server Domain Name",			"msa.hinet.net",		"0~31",			"1", "txt","non","31",		"0"},
														{"Server IP",					"168.95.4.211",		"",				"1", "txt","non","15",		"0"},
														{"Server Port",					"25",			"0~65535",		"1", "num","non","65535",	"0"},
														{"Primary DNS",					"168.95.1.1",	"",				"1", "txt","non","15",		"0"},
														{"Second DNS",					"",	"",				"1", "txt","non","15",		"0"}};

		#region ----- PiX_0 ------

		/// <summary>
		/// Child tables for PIndex 1 are indexed [CIndex, row, column]: four identical blocks of
		/// six rows, one block for each CIndex from 0 to 3.
		/// </summary>
		private static string[,,] strChildList_Pi1={{	{"Type",						"Disable",	"",				"1", "cob","dit",	"0",	"0"},
														{"Triggered Hold Time(sec)",	"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"Return Hold Time(sec)",		"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Channel",					"0",		"0~1",			"1", "num","non",	"1",	"0"},
														{"DO On Time(sec)",				"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Off Condition",			"Time",		"",				"1", "cob","doc",	"0",	"0"}},

													  {{"Type",						"Disable",	"",				"1", "cob","dit",	"0",	"0"},
														{"Triggered Hold Time(sec)",	"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"Return Hold Time(sec)",		"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Channel",					"0",		"0~1",			"1", "num","non",	"1",	"0"},
														{"DO On Time(sec)",				"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Off Condition",			"Time",		"",				"1", "cob","doc",	"0",	"0"}},

													  {{"Type",						"Disable",	"",				"1", "cob","dit",	"0",	"0"},
														{"Triggered Hold Time(sec)",	"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"Return Hold Time(sec)",		"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Channel",					"0",		"0~1",			"1", "num","non",	"1",	"0"},
														{"DO On Time(sec)",				"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Off Condition",			"Time",		"",				"1", "cob","doc",	"0",	"0"}},

													  {{"Type",						"Disable",	"",				"1", "cob","dit",	"0",	"0"},
														{"Triggered Hold Time(sec)",	"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"Return Hold Time(sec)",		"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Channel",					"0",		"0~1",			"1", "num","non",	"1",	"0"},
														{"DO On Time(sec)",				"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Off Condition",			"Time",		"",				"1", "cob","doc",	"0",	"0"}}};

		#endregion

		#region ----- PiX_1 ------

		/// <summary>
		/// Child tables for PIndex 2 are four identical blocks of fourteen rows, each holding two
		/// seven-row condition groups. The float "Alarm Value(V)" rows carry the bounds 10 and -10.
		/// </summary>
		private static string[,,] strChildList_Pi2={{	{"Condition 1",					"Disable",	"",				"1", "cob","aic",	"0",	"0"},
														{"Alarm Value(V)",				"0",		"-10~10",		"1", "flt","non",	"10",	"-10"},
														{"Triggered Hold Time(sec)",	"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"Return Hold Time(sec)",		"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Channel",					"0",		"0~1",			"1", "num","non",	"1",	"0"},
														{"DO On Time(sec)",				"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Off Condition",			"Time",		"",				"1", "cob","doc",	"1",	"0"},
														{"Condition 2",					"Disable",	"",				"1", "cob","aic",	"0",	"0"},
														{"Alarm Value(V)",				"0",		"-10~10",		"1", "flt","non",	"10",	"-10"},
														{"Triggered Hold Time(sec)",	"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"Return Hold Time(sec)",		"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Channel",					"0",		"0~1",			"1", "num","non",	"1",	"0"},
														{"DO On Time(sec)",				"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Off Condition",			"Time",		"",				"1", "cob","doc",	"1",	"0"}},
														
													  {{"Condition 1",					"Disable",	"",				"1", "cob","aic",	"0",	"0"},
														{"Alarm Value(V)",				"0",		"-10~10",		"1", "flt","non",	"10",	"-10"},
														{"Triggered Hold Time(sec)",	"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"Return Hold Time(sec)",		"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Channel",					"0",		"0~1",			"1", "num","non",	"1",	"0"},
														{"DO On Time(sec)",				"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Off Condition",			"Time",		"",				"1", "cob","doc",	"1",	"0"},
														{"Condition 2",					"Disable",	"",				"1", "cob","aic",	"0",	"0"},
														{"Alarm Value(V)",				"0",		"-10~10",		"1", "flt","non",	"10",	"-10"},
														{"Triggered Hold Time(sec)",	"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"Return Hold Time(sec)",		"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Channel",					"0",		"0~1",			"1", "num","non",	"1",	"0"},
														{"DO On Time(sec)",				"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Off Condition",			"Time",		"",				"1", "cob","doc",	"1",	"0"}},															

													  {{"Condition 1",					"Disable",	"",				"1", "cob","aic",	"0",	"0"},
														{"Alarm Value(V)",				"0",		"-10~10",		"1", "flt","non",	"10",	"-10"},
														{"Triggered Hold Time(sec)",	"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"Return Hold Time(sec)",		"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Channel",					"0",		"0~1",			"1", "num","non",	"1",	"0"},
														{"DO On Time(sec)",				"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Off Condition",			"Time",		"",				"1", "cob","doc",	"1",	"0"},
														{"Condition 2",					"Disable",	"",				"1", "cob","aic",	"0",	"0"},
														{"Alarm Value(V)",				"0",		"-10~10",		"1", "flt","non",	"10",	"-10"},
														{"Triggered Hold Time(sec)",	"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"Return Hold Time(sec)",		"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Channel",					"0",		"0~1",			"1", "num","non",	"1",	"0"},
														{"DO On Time(sec)",				"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Off Condition",			"Time",		"",				"1", "cob","doc",	"1",	"0"}},

													  {{"Condition 1",					"Disable",	"",				"1", "cob","aic",	"0",	"0"},
														{"Alarm Value(V)",				"0",		"-10~10",		"1", "flt","non",	"10",	"-10"},
														{"Triggered Hold Time(sec)",	"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"Return Hold Time(sec)",		"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Channel",					"0",		"0~1",			"1", "num","non",	"1",	"0"},
														{"DO On Time(sec)",				"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Off Condition",			"Time",		"",				"1", "cob","doc",	"1",	"0"},
														{"Condition 2",					"Disable",	"",				"1", "cob","aic",	"0",	"0"},
														{"Alarm Value(V)",				"0",		"-10~10",		"1", "flt","non",	"10",	"-10"},
														{"Triggered Hold Time(sec)",	"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"Return Hold Time(sec)",		"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Channel",					"0",		"0~1",			"1", "num","non",	"1",	"0"},
														{"DO On Time(sec)",				"0",		"0~65535",		"1", "num","non",	"65535","0"},
														{"DO Off Condition",			"Time",		"",				"1", "cob","doc",	"1",	"0"}}};

		#endregion

		
		#endregion

		/// <summary>
		/// Recomputes the static counts on every construction, so creating more instances rewrites
		/// the same values rather than adding to them.
		/// </summary>
		public clsPartsInfo()
		{
			iRootNum[0] = 0;	
			iRootNum[1] = 0;
			iRootNum[2] = 0;
			iRootNum[3] = 0;


			// Length on a two-dimensional array counts every element. For example, Pi0_0 has 5
			// rows × 8 columns = 40 elements, and 40 / 8 = 5 rows.
			iChildNum[0,0] = strChildList_Pi0_0.Length / Column_Number;
			iChildNum[0,1] = strChildList_Pi0_1.Length / Column_Number;
			iChildNum[0,2] = strChildList_Pi0_2.Length / Column_Number;
			iChildNum[0,3] = strChildList_Pi0_3.Length / Column_Number;

			int i;
			// The 4 is the number of blocks in the first dimension and must match it. Each block
			// has 4 × 6 × 8 = 192 elements, so 192 / 4 / 8 = 6 rows for every CIndex.
			for(i = 0;i<4;i++)
				iChildNum[1,i] = strChildList_Pi1.Length / 4 / Column_Number;
			
			// Here 4 × 14 × 8 = 448 elements, and 448 / 4 / 8 = 14 rows for each block.
			for(i = 0;i<4;i++)
				iChildNum[2,i] = strChildList_Pi2.Length / 4 / Column_Number;
		}

		/// <summary>
		/// Returns one cell from the table chosen by PIndex and CIndex. The parameters come as
		/// (column, row), but the arrays are indexed [row, column]. Any PIndex/CIndex pair with no
		/// table falls through to an empty string. A row or column outside the table throws
		/// IndexOutOfRangeException.
		/// </summary>
		public string GetGridData(int PIndex,int CIndex, int column ,int row)
		{
			// A negative CIndex selects the root table, so the child branch below only ever sees
			// CIndex of zero or more.
			if( CIndex < 0 )
			{
				switch(PIndex)
				{
					case 0:
						return strRootList_0[row,column];
					case 1:
						return strRootList_1[row,column];
					case 2:
						return strRootList_2[row,column];
					case 3:
						return strRootList_3[row,column];
				}
			}
			else
			{
				switch(PIndex)
				{
					case 0:
					{
						// Group 0 has four separate two-dimensional child tables, chosen here by
						// CIndex 0 to 3.
						switch(CIndex)
						{
							case 0:
								return strChildList_Pi0_0[row,column];
							case 1:
								return strChildList_Pi0_1[row,column];
							case 2:
								return strChildList_Pi0_2[row,column];
							case 3:
								return strChildList_Pi0_3[row,column];
						}
						// A CIndex above 3 in group 0 leaves the switch and ends at the
						// empty-string return.
						break;
					}
					case 1:
						// Since CIndex is already known to be non-negative, this check keeps the
						// block index within the array's four blocks.
						if( CIndex < 4 )
							return strChildList_Pi1[CIndex,row,column];
						break;
					case 2:
						if( CIndex < 4 )
							return strChildList_Pi2[CIndex,row,column];
						break;
				}
			}
			// Also reached for PIndex 3 children and for any PIndex outside 0 to 3.
			return "";
		}

		/// <summary>
		/// Writes one cell into the static table chosen by PIndex and CIndex, using the same
		/// (column, row) argument order as GetGridData. The new value replaces the built-in one for
		/// every caller and stays until overwritten again. Pairs that match no case are ignored
		/// without error.
		/// </summary>
		public void SetGridData(int PIndex,int CIndex, int column ,int row,string strData)
		{
			if( CIndex < 0 )
			{
				// Root writes are handled for PIndex 0 and 1 only; other PIndex values leave the
				// root tables as they are.
				switch(PIndex)
				{
					case 0:
						strRootList_0[row,column] = strData;
						break;
					case 1:
						strRootList_1[row,column] = strData;
						break;
				}
			}
			else
			{
				switch(PIndex)
				{
					case 0:
					{
						switch(CIndex)
						{
							case 0:
								strChildList_Pi0_0[row,column] = strData;
								break;
							case 1:
								strChildList_Pi0_1[row,column] = strData;
								break;
							case 2:
								strChildList_Pi0_2[row,column] = strData;
								break;
							case 3:
								strChildList_Pi0_3[row,column] = strData;
								break;
						}
						break;
					}
					case 1:
						// As in GetGridData, this bound keeps the block index inside the
						// four-block array; a larger CIndex writes nothing.
						if( CIndex < 4 )
							strChildList_Pi1[CIndex,row,column] = strData;
						break;
					case 2:
						if( CIndex < 4 )
							strChildList_Pi2[CIndex,row,column] = strData;
						break;
				}
			}

		}

		public void MoveModbusData( int iTarget,int iSource)
		{

		}
	}
}
