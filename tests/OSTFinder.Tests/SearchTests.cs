using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PrinoVex;
using TORTEZA.PrinoVex.Recovery.SysFileFinder.FileFinderEngine;
using Xunit;

namespace OSTFinder.Tests
{
    public class SearchTests
    {
        /// <summary>The folder of this machine in the network folder.</summary>
        internal static readonly string ThisMachine = Path.Combine(Environment.GetEnvironmentVariable("OSTFINDER_NETWORK"), Environment.MachineName);

        /// <summary>
        /// Fields in grid column order, joined by '|': machine, file name, path, size with two
        /// decimals.
        /// </summary>
        private static readonly string CRow = Environment.MachineName.ToUpper() + "|user.ost|" + ThisMachine + "/C/Users/user/Outlook/user.ost|5.00";
        /// <summary>
        /// The upper-case ".OST" shows the extension "ost" is matched without regard to case. A
        /// file under 0.005 shows as 0.00.
        /// </summary>
        private static readonly string DRow = Environment.MachineName.ToUpper() + "|archive.OST|" + ThisMachine + "/D/Mail/archive.OST|0.00";

        [Fact]
        public void FindOnThisMachineListsTheOstFilesOfAllDrivesOrOfTheOneChosen()
        {
            Ui.Run(objMain =>
            {
                Ui.Host(objMain, Environment.MachineName).Checked = true;
                // A null drive picks "All Drives".
                Dialogs objDialogs = Ui.Search(objMain, "", "", null);
                Assert.Equal(new[] { DRow, CRow }, Ui.Rows(objMain));
                Assert.Equal("2", Ui.Get<Label>(objMain, "label2").Text);
                Assert.Equal("Search Completed.", Ui.Get<Label>(objMain, "label_Searching").Text);
                // Said[0] is the Find dialog's title. Said[1] is the completion message with the
                // count.
                Assert.Equal(Messages.SEARCH_COMPLETE + Environment.NewLine + "Outlook Data Files Found : 2", objDialogs.Said[1]);
                Assert.True(Ui.Get<ToolStripButton>(objMain, "toolStripBtn_Copy").Enabled);
                Assert.True(Ui.Get<ToolStripButton>(objMain, "toolStripBtn_CSV").Enabled);

                // A second search replaces the earlier rows instead of adding to them, so only the
                // C: row is left.
                Ui.Search(objMain, "", "", "C:");
                Assert.Equal(new[] { CRow }, Ui.Rows(objMain));
            });
        }

        [Fact]
        public void FindOnANetworkMachineNeedsTheAccountOrSkipsIt()
        {
            Ui.Run(objMain =>
            {
                Ui.Host(objMain, "LOCALHOST").Checked = true;
                Ui.Search(objMain, "user", "secret", null);
                string strFolder = Path.Combine(Environment.GetEnvironmentVariable("OSTFINDER_NETWORK"), "LOCALHOST");
                Assert.Equal(new[] { "LOCALHOST|remote.ost|" + strFolder + "/C/Mail/remote.ost|1.00" }, Ui.Rows(objMain));

                // With the password empty, the network machine is skipped without an error and the
                // count is 0.
                Dialogs objDialogs = Ui.Search(objMain, "user", "", null);
                Assert.Empty(Ui.Rows(objMain));
                Assert.Equal(Messages.SEARCH_COMPLETE + Environment.NewLine + "Outlook Data Files Found : 0", objDialogs.Said[1]);
            });
        }

        [Fact]
        public void FindWithoutAHostOrCancelledStartsNoSearch()
        {
            Ui.Run(objMain =>
            {
                using (Dialogs objDialogs = new Dialogs(Dialogs.Press("OK")))
                {
                    // With no host checked, only the SELECT_MACHINE message appears and no Find
                    // dialog opens.
                    Ui.Click(objMain, "toolStripBtn_Find");
                    Assert.Equal(new[] { Messages.SELECT_MACHINE }, objDialogs.Said);
                }
                Ui.Host(objMain, Environment.MachineName).Checked = true;
                // "&Cancel" is the text of FindUserControl's Cancel button.
                using (Dialogs objDialogs = new Dialogs(Dialogs.Press("&Cancel")))
                {
                    Ui.Click(objMain, "toolStripBtn_Find");
                    Assert.Equal(new[] { "Find" }, objDialogs.Said);
                }
                // A cancelled Find leaves no worker and no Find form behind, and Find stays
                // enabled.
                Assert.Null(Ui.Get<BackgroundWorker>(objMain, "m_objBckGrndWorker"));
                Assert.Null(Ui.Get<Form>(objMain, "m_objFind"));
                Assert.True(Ui.Get<ToolStripButton>(objMain, "toolStripBtn_Find").Enabled);
            });
        }

        [Fact]
        public void StopDuringASearchAsksAndThenCancelsIt()
        {
            Ui.Run(objMain =>
            {
                // Holds the search after its first file until Stop was answered.
                ManualResetEvent objGate = new ManualResetEvent(false);
                // FileFound runs on the search's own thread. Blocking it holds the search after
                // the first file, so label2 reaches "1" and stops there.
                Ui.Get<FileFinder>(objMain, "m_objFileFinder").FileFound += delegate { objGate.WaitOne(); };
                Ui.Host(objMain, Environment.MachineName).Checked = true;
                using (new Dialogs(Dialogs.Find("", "", null)))
                {
                    Ui.Click(objMain, "toolStripBtn_Find");
                }
                Ui.WaitFor(() => Ui.Get<Label>(objMain, "label2").Text == "1");
                using (Dialogs objDialogs = new Dialogs(Dialogs.Press("Yes")))
                {
                    Ui.Click(objMain, "toolStripBtn_Stop");
                    Assert.Equal(new[] { Messages.STOP_SEARCH }, objDialogs.Said);
                }
                // The gate opens only after Stop was answered, so the cancel lands before a second
                // file and exactly one row remains.
                objGate.Set();
                Ui.WaitFor(() => Ui.Get<Label>(objMain, "label_Searching").Text == "Search Cancelled.");
                Assert.Single(Ui.Rows(objMain));
                Assert.True(Ui.Get<ToolStripButton>(objMain, "toolStripBtn_Find").Enabled);
                Assert.False(Ui.Get<ToolStripButton>(objMain, "toolStripBtn_Stop").Enabled);
                Assert.True(Ui.Get<TreeView>(objMain, "treeView_HostNames").Enabled);
            });
        }

        [Fact]
        public void ClickedRowsAreChosenAndCopyAsksForTheFullVersion()
        {
            Ui.Run(objMain =>
            {
                Ui.Host(objMain, Environment.MachineName).Checked = true;
                Ui.Search(objMain, "", "", null);
                DataGridView objGrid = Ui.Get<DataGridView>(objMain, "dataGridView_FileResult");
                Hashtable objChosen = Ui.Get<Hashtable>(objMain, "m_HshTblFilesToCopy");
                ClickRow(objGrid, 1);
                Assert.Equal(true, objGrid.Rows[1].Cells[0].Value);
                // The chosen entry is "\\" + cell 1 + "\" + cell 3, for example \\HOST\path for
                // the machine and path columns.
                Assert.Equal(new[] { @"\\" + objGrid.Rows[1].Cells[1].Value + @"\" + objGrid.Rows[1].Cells[3].Value }, objChosen.Values.Cast<string>());
                ClickRow(objGrid, 1);
                Assert.Equal(false, objGrid.Rows[1].Cells[0].Value);
                Assert.Empty(objChosen);

                // A click on a column header sorts the rows; the choice stays with its file.
                ClickRow(objGrid, 0);
                string strChosen = objChosen.Values.Cast<string>().Single();
                // After the sort the chosen row may have a new index, so it is found again by its
                // check box.
                objGrid.Sort(objGrid.Columns[2], ListSortDirection.Descending);
                Assert.Equal(new[] { strChosen }, objChosen.Values.Cast<string>());
                ClickRow(objGrid, objGrid.Rows.Cast<DataGridViewRow>().Single(objRow => (bool)objRow.Cells[0].Value).Index);
                Assert.Empty(objChosen);

                ClickRow(objGrid, 0);
                using (Dialogs objDialogs = new Dialogs(Dialogs.Press("OK")))
                {
                    Ui.Click(objMain, "toolStripBtn_Copy");
                    Assert.Equal(new[] { Messages.PURCHASE_FULL_VERSION }, objDialogs.Said);
                }
                // In the demo, Copy starts no worker; it only asks for the full version.
                Assert.Null(Ui.Get<BackgroundWorker>(objMain, "m_objBckGrndWorker"));
            });
        }

        [Fact]
        public void SaveAsCsvWritesTheHeaderAndOneRowPerGridRow()
        {
            Ui.Run(objMain =>
            {
                Ui.Host(objMain, Environment.MachineName).Checked = true;
                Ui.Search(objMain, "", "", null);
                string strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
                using (Dialogs objDialogs = new Dialogs(Dialogs.SaveAs(strPath), Dialogs.Press("OK")))
                {
                    Ui.Click(objMain, "toolStripBtn_CSV");
                    // Waits until both answers are used: the file name and the OK of the success
                    // message.
                    Ui.WaitFor(() => objDialogs.Answered);
                    Assert.Equal(Messages.SAVE_AS_CSV_SUCCESSFULL, objDialogs.Said[1]);
                }
                string[] arrLines = File.ReadAllLines(strPath);
                Assert.Equal("Machine Name,File Name,File Location,File Size", arrLines[0]);
                // The lines are sorted before comparing. Both rows start with the same machine
                // name, and "archive" sorts before "user", so the D: row comes first.
                Assert.Equal(new[] { DRow, CRow }.Select(strRow => strRow.Replace('|', ',')), arrLines.Skip(1).OrderBy(strLine => strLine));
            });
        }

        /// <summary>A click on a cell of the row, as the grid delivers it.</summary>
        private static void ClickRow(DataGridView p_objGrid, int p_intRow)
        {
            // The current cell is set to column 1, not the check box in column 0, so the toggle
            // comes only from the click handler.
            p_objGrid.CurrentCell = p_objGrid.Rows[p_intRow].Cells[1];
            // OnCellClick is protected and is called through reflection. This raises CellClick as
            // a real click would.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(p_objGrid, new object[] { new DataGridViewCellEventArgs(1, p_intRow) });
        }
    }
}
