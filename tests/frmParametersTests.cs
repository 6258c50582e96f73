using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using GPRS_Utility;
using Xunit;

// One serial line and one unit stand-in a test; frmMain.serialPort1 and the tables are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class frmParametersTests : IDisposable
{
    /// <summary>
    /// A fresh directory for each test instance keeps the pty links and configuration files of
    /// different tests apart; Dispose deletes it.
    /// </summary>
    private string strDir = Path.Combine(Path.GetTempPath(), "gprs" + Guid.NewGuid().ToString("N"));
    private Process procLine, procUnit;
    private List<string> lstMessages = new List<string>();
    /// <summary>
    /// A Windows Forms timer ticks on the UI thread, so it fires only while messages are pumped, by
    /// Pump or by a modal message box's own loop.
    /// </summary>
    private System.Windows.Forms.Timer tmrAnswer = new System.Windows.Forms.Timer { Interval = 50 };
    /// <summary>
    /// Expected message texts come from the application's resources, so the tests follow whatever
    /// the resources say.
    /// </summary>
    private ResourceManager rm = new ResourceManager("GPRS_Utility.Properties.Resources", typeof(frmMain).Assembly);
    private frmMain MainForm = new frmMain();

    public frmParametersTests()
    {
        Directory.CreateDirectory(strDir);
        // socat joins two raw pseudo-terminals without echo and links them as unit and pc in the
        // directory; the stub opens one end and frmMain the other.
        procLine = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + strDir + "/unit pty,raw,echo=0,link=" + strDir + "/pc") { UseShellExecute = false });
        // The links appear asynchronously, so nothing may open them before both exist.
        while (!File.Exists(strDir + "/unit") || !File.Exists(strDir + "/pc"))
            Thread.Sleep(20);
        // Every message box is answered OK, as a user would, and its text kept.
        tmrAnswer.Tick += (sender, e) =>
        {
            foreach (Form frm in Application.OpenForms)
                if (frm.GetType().Name == "MessageBoxForm")
                {
                    // The box's text is read from a non-public field by reflection and kept in
                    // order, so tests can check each message shown.
                    lstMessages.Add((string)frm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm));
                    // Setting DialogResult closes the modal box; the break answers one box per
                    // tick.
                    frm.DialogResult = DialogResult.OK;
                    break;
                }
        };
        tmrAnswer.Start();
        // The main form is shown so its controls exist before tests click them.
        MainForm.Show();
    }

    public void Dispose()
    {
        tmrAnswer.Stop();
        MainForm.Dispose();
        // The port is static and would otherwise stay open into the next test.
        frmMain.serialPort1.Close();
        // Tests that never start the unit leave procUnit null, and a test that kills it leaves it
        // exited.
        if (procUnit != null && !procUnit.HasExited)
            procUnit.Kill();
        procLine.Kill();
        Directory.Delete(strDir, true);
    }

    private void StartUnit(params string[] strConfig)
    {
        // The stub gets the port path, the password 1234 and optionally a start file; Login must
        // send the same password to succeed.
        string strArgs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UnitStub.exe") + " " + strDir + "/unit 1234";
        if (strConfig.Length > 0)
        {
            File.WriteAllLines(strDir + "/start.cfg", strConfig);
            strArgs += " " + strDir + "/start.cfg";
        }
        // Output is redirected because the stub's first console line is printed only after it has
        // opened its port.
        procUnit = Process.Start(new ProcessStartInfo("mono", strArgs) { UseShellExecute = false, RedirectStandardOutput = true });
        ManualResetEvent evtOpen = new ManualResetEvent(false);
        procUnit.OutputDataReceived += (sender, e) => { if (e.Data != null) evtOpen.Set(); };
        procUnit.BeginOutputReadLine();
        // Fails the test if the stub has not opened its port within 10 seconds.
        Assert.True(evtOpen.WaitOne(10000));
    }

    private void Pump(Func<bool> boDone)
    {
        Stopwatch swWait = Stopwatch.StartNew();
        // Gives up after 20 seconds; the final check then fails the test instead of letting it
        // hang.
        while (!boDone() && swWait.ElapsedMilliseconds < 20000)
        {
            // DoEvents lets the timer, the form events and the serial handling run while the test
            // thread waits.
            Application.DoEvents();
            Thread.Sleep(20);
        }
        Assert.True(boDone());
    }

    private void Click(Form frm, string strButton)
    {
        ((Button)frm.Controls[strButton]).PerformClick();
    }

    private void Login(string strPassword)
    {
        // The pc end of the pty pair is typed into the port box before Connect, as a user would.
        MainForm.Controls["cboPort"].Text = strDir + "/pc";
        Click(MainForm, "btnConnect");
        MainForm.Controls["txtPassword"].Text = strPassword;
        Click(MainForm, "btnLogin");
    }

    // Opens the parameters window, which reads the unit as soon as it is shown.
    private frmParameters OpenParameters()
    {
        frmParameters frmPars = new frmParameters(MainForm);
        frmPars.Show();
        // The first message box marks the end of that read, whether it succeeded or was refused.
        Pump(() => lstMessages.Count > 0);
        return frmPars;
    }

    private DataGridView SelectNode(frmParameters frmPars, int iGroup, int iChild)
    {
        TreeView tvwSysPars = (TreeView)frmPars.Controls["tvwSysPars"];
        // iGroup picks a top-level node and iChild picks one of its children.
        tvwSysPars.SelectedNode = tvwSysPars.Nodes[iGroup].Nodes[iChild];
        return (DataGridView)frmPars.Controls["dgvParsTable"];
    }

    // Enters a value cell, edits it as a user does and ends the edit; gives what the cell keeps.
    private string EditCell(DataGridView dgv, int iRow, string strText)
    {
        // Column 1 holds the values, and it must be the current cell before BeginEdit.
        dgv.CurrentCell = dgv[1, iRow];
        Assert.True(dgv.BeginEdit(true));
        // Combo cells take a listed item, while other editors take free text, so one helper serves
        // every kind of row.
        if (dgv.EditingControl is ComboBox)
            ((ComboBox)dgv.EditingControl).SelectedItem = strText;
        else
            dgv.EditingControl.Text = strText;
        // EndEdit runs the form's end-of-edit handling, which may cut, replace or clamp the text;
        // the returned value shows the outcome.
        dgv.EndEdit();
        return (string)dgv[1, iRow].Value;
    }

    private string[] Values(frmParameters frmPars)
    {
        List<string> lstValues = new List<string>();
        for (int iPIndex = 0; iPIndex < 3; iPIndex++)
            for (int iCIndex = 0; iCIndex < 4; iCIndex++)
                for (int iRow = 0; iRow < clsPartsInfo.iChildNum[iPIndex, iCIndex]; iRow++)
                    lstValues.Add(frmPars.ParsInfo.GetGridData(iPIndex, iCIndex, 1, iRow));
        return lstValues.ToArray();
    }

    [Fact]
    public void Upload_ShowsTheUnitsValues()
    {
        // Start lines go through the stub's own write path, and (-CLR) stands for an empty text,
        // so the SIM number shows as empty.
        StartUnit("@STAN,Unit-7,42,3", "@MODE,2", "@SIMNUM,(-CLR)", "@DIINF2,5,10,20,2,1,30", "@AIINF1,1,2,-250,5,6,1,1,7");
        Login("1234");
        Assert.Equal("Logged in", MainForm.Controls["lblLogin"].Text);
        frmParameters frmPars = OpenParameters();

        Assert.Equal(rm.GetString("strUploadSuccess"), lstMessages[0]);
        Assert.Equal(rm.GetString("strUploadSuccess"), MainForm.tsplblCmdStatus.Text);
        Assert.True(MainForm.MFile.Enabled);
        DataGridView dgv = SelectNode(frmPars, 0, 0);
        Assert.Equal(new object[] { "Unit-7", "", "E-Mail" }, new[] { dgv[1, 0].Value, dgv[1, 1].Value, dgv[1, 2].Value });
        Assert.Equal("42", SelectNode(frmPars, 0, 2)[1, 0].Value);
        dgv = SelectNode(frmPars, 1, 2);
        // DI channel 2's stored type 5 is expected to show as DI Counter, with the numeric fields
        // shown as they were stored.
        Assert.Equal(new object[] { "DI Counter", "10", "20", "1", "30", "Input Status" }, new[] { dgv[1, 0].Value, dgv[1, 1].Value, dgv[1, 2].Value, dgv[1, 3].Value, dgv[1, 4].Value, dgv[1, 5].Value });
        dgv = SelectNode(frmPars, 2, 1);
        // The stored trigger value -250 is expected back as -2.5.
        Assert.Equal(new object[] { "Low Alarm", "-2.5", "Time" }, new[] { dgv[1, 7].Value, dgv[1, 8].Value, dgv[1, 13].Value });
        frmPars.Close();
        // Closing the parameters window disables the Data File menu again.
        Assert.False(MainForm.MFile.Enabled);
    }

    [Fact]
    public void Download_WritesTheEditedValues()
    {
        StartUnit();
        Login("1234");
        frmParameters frmPars = OpenParameters();
        DataGridView dgv = SelectNode(frmPars, 0, 0);
        EditCell(dgv, 0, "Unit-9");
        EditCell(dgv, 2, "E-Mail");
        EditCell(SelectNode(frmPars, 2, 3), 1, "-4.35");
        Click(frmPars, "btnDownLoad");

        // The save-configuration question comes between the upload and download results, and the
        // timer answers it OK.
        Assert.Equal(new[] { rm.GetString("strUploadSuccess"), rm.GetString("strIsSaveConfigure"), rm.GetString("strDownloadSuccess") }, lstMessages);
        Assert.Contains("MachineID = True,OK", frmPars.Controls["txtWriteMsg"].Text);
        Assert.Contains("IOSendTm,iHeartbeatTm = True,OK", frmPars.Controls["txtWriteMsg"].Text);
        // The machine id is blanked locally, so the following upload proves that the value came
        // back from the unit.
        frmPars.ParsInfo.SetGridData(0, 0, 1, 0, "");
        Click(frmPars, "btnUpLoad");
        Assert.Equal(rm.GetString("strUploadSuccess"), lstMessages[3]);
        Assert.Equal("Unit-9", frmPars.ParsInfo.GetGridData(0, 0, 1, 0));
        Assert.Equal("E-Mail", frmPars.ParsInfo.GetGridData(0, 0, 1, 2));
        Assert.Equal("-4.35", frmPars.ParsInfo.GetGridData(2, 3, 1, 1)); // not cut to -4.34
    }

    [Fact]
    public void Login_WithTheWrongPassword_IsRefused()
    {
        StartUnit();
        // A wrong password leaves the login label unchanged.
        Login("4321");
        Assert.Equal("Not logged in", MainForm.Controls["lblLogin"].Text);
        frmParameters frmPars = OpenParameters();

        Assert.Equal(rm.GetString("strUnLogin"), lstMessages[0]);
        // The form is expected to close itself after the refusal.
        Pump(() => frmPars.IsDisposed);
        Assert.Equal("", MainForm.tsplblCmdStatus.Text);
    }

    [Fact]
    public void Upload_WithTheUnitStopped_EndsWithinTheTimeout()
    {
        StartUnit();
        Login("1234");
        frmParameters frmPars = OpenParameters();
        // With the stub gone nothing answers on the pty, so each command waits out the read
        // timeout.
        procUnit.Kill();
        procUnit.WaitForExit();

        Stopwatch swUpload = Stopwatch.StartNew();
        Click(frmPars, "btnUpLoad");
        // Three commands time out (debug level, login check, logout), and nothing more is sent.
        Assert.InRange(swUpload.ElapsedMilliseconds, 0, 4 * frmMain.serialPort1.ReadTimeout);
        Assert.Equal(rm.GetString("strUnLogin"), lstMessages[1]);
        Pump(() => frmPars.IsDisposed);
        // The failed upload also resets the main form's login state.
        Assert.Equal("Not logged in", MainForm.Controls["lblLogin"].Text);
    }

    [Fact]
    public void EndCellEdit_KeepsEachValueWithinItsRow()
    {
        StartUnit();
        Login("1234");
        frmParameters frmPars = OpenParameters();
        DataGridView dgv = SelectNode(frmPars, 0, 0);
        Assert.Equal("01234567890123456789", EditCell(dgv, 0, "0123456789012345678901234")); // txt: cut to 20
        Assert.Equal("Undefine", EditCell(dgv, 0, ""));          // txt: required
        Assert.Equal("", EditCell(dgv, 1, ""));                  // txt: may be empty
        Assert.Equal("300", EditCell(dgv, 3, "300"));            // num: within 0~65535
        Assert.Equal("0", EditCell(dgv, 3, "70000"));            // num: above the range
        Assert.Equal("0", EditCell(dgv, 3, "abc"));              // num: not a number
        Assert.Equal("E-Mail", EditCell(dgv, 2, "E-Mail"));      // cob
        // The mode cell lists exactly these two choices.
        Assert.Equal(new object[] { "RTU", "E-Mail" }, ((DataGridViewComboBoxCell)dgv[1, 2]).Items.Cast<object>());
        Assert.Equal("E-Mail", frmPars.ParsInfo.GetGridData(0, 0, 1, 2));
        Assert.Equal("1", EditCell(SelectNode(frmPars, 0, 2), 0, "0"));  // num: below 1~65535
        dgv = SelectNode(frmPars, 1, 0);
        Assert.Equal("DI NC", EditCell(dgv, 0, "DI NC"));
        Assert.Equal(4, ((DataGridViewComboBoxCell)dgv[1, 0]).Items.Count);
        dgv = SelectNode(frmPars, 2, 0);
        Assert.Equal("2.5", EditCell(dgv, 1, "2.5"));            // flt: within -10~10
        Assert.Equal("-10", EditCell(dgv, 1, "12.5"));           // flt: out of the range
        // The clamped value reaches the ParsInfo table, not only the grid cell.
        Assert.Equal("-10", frmPars.ParsInfo.GetGridData(2, 0, 1, 1));
        // A group node chosen while a value is still being edited: the edit ends on the old node.
        dgv.CurrentCell = dgv[1, 1];
        Assert.True(dgv.BeginEdit(true));
        dgv.EditingControl.Text = "3.75";
        TreeView tvwSysPars = (TreeView)frmPars.Controls["tvwSysPars"];
        tvwSysPars.SelectedNode = tvwSysPars.Nodes[2];
        // The typed value is kept in the table even though the grid moved to the group node.
        Assert.Equal("3.75", frmPars.ParsInfo.GetGridData(2, 0, 1, 1));
    }

    [Fact]
    public void SaveToFile_AndOpen_GiveBackTheSameTables()
    {
        StartUnit("@STAN,Unit-7,42,3", "@APN,internet,(-CLR),secret", "@DIINF0,3,1,2,1,0,4", "@AIINF3,0,1,975,8,9,2,1,6");
        Login("1234");
        frmParameters frmPars = OpenParameters();
        string[] strUnit = Values(frmPars);
        frmPars.ParsInfo.SetGridData(0, 0, 1, 0, "Saved");
        string[] strSaved = Values(frmPars);

        // The path is new in the test directory, so the file holds only this save's lines.
        frmPars.Setting.strFileName = strDir + "/saved.cfg";
        frmPars.HMItoRam();
        // RamtoMachine(true) routes the lines into the file through Setting; IsSaveFile is then
        // cleared so the next upload reads the unit.
        Assert.True(frmPars.RamtoMachine(true));
        frmPars.Setting.IsSaveFile = false;
        Assert.Equal(23, File.ReadAllLines(strDir + "/saved.cfg").Length);
        Click(frmPars, "btnUpLoad");
        Assert.Equal(strUnit, Values(frmPars)); // the unit was not written
        foreach (string strLine in File.ReadAllLines(strDir + "/saved.cfg"))
            frmPars.Encode_Command(strLine);
        Assert.Equal(strSaved, Values(frmPars));
    }

    [Fact]
    public void Encode_Command_ShortOrUnknownLines_FallBack()
    {
        // The form is only constructed and never shown, so no serial exchange happens and
        // Encode_Command runs alone.
        frmParameters frmPars = new frmParameters(MainForm);
        frmPars.Encode_Command("@RTUTM,60,30");
        // An unknown token is expected to change nothing.
        frmPars.Encode_Command("@NOSUCH,1");
        Assert.Equal(new[] { "60", "30" }, new[] { frmPars.ParsInfo.GetGridData(0, 2, 1, 1), frmPars.ParsInfo.GetGridData(0, 2, 1, 2) });
        // A token without fields resets both RTU times to 0.
        frmPars.Encode_Command("@RTUTM");
        Assert.Equal(new[] { "0", "0" }, new[] { frmPars.ParsInfo.GetGridData(0, 2, 1, 1), frmPars.ParsInfo.GetGridData(0, 2, 1, 2) });
        // A line short of the AI fields falls back to defaults for the missing rows.
        frmPars.Encode_Command("@AIINF2,1,2");
        Assert.Equal("Disable", frmPars.ParsInfo.GetGridData(2, 2, 1, 7));
        Assert.Equal("0.0", frmPars.ParsInfo.GetGridData(2, 2, 1, 8));
        frmPars.Dispose();
    }
}
