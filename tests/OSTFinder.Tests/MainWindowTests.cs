using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using PrinoVex;
using Xunit;

namespace OSTFinder.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartShowsTheDemoTitleAndTheBuyButton()
        {
            Ui.Run(objMain =>
            {
                // The demo build shows this title and a visible Buy button.
                Assert.Equal("OST Finder-1.0 (Demo Version)", objMain.Text);
                Assert.True(Ui.Get<ToolStripButton>(objMain, "toolStripBtn_Buy").Visible);
            });
        }

        [Fact]
        public void StartListsTheComputersOfTheDomainUnderItsName()
        {
            // The second start meets a domain controller that answers only after the splash: slapd is held
            // for three seconds.
            foreach (bool blSlow in new[] { false, true })
            {
                if (blSlow)
                {
                    Process.Start("pkill", "-STOP -x slapd").WaitForExit();
                    // This shell is not waited on, so the window starts while slapd is still
                    // stopped.
                    Process.Start("sh", "-c \"sleep 3; pkill -CONT -x slapd\"");
                }
                Ui.Run(objMain =>
                {
                    TreeNode objRoot = Ui.Host(objMain, "");
                    // The root node shows the domain name in upper case.
                    Assert.Equal(IPGlobalProperties.GetIPGlobalProperties().DomainName.ToUpper(), objRoot.Text);
                    Assert.Equal(NetworkComputers(), objRoot.Nodes.Cast<TreeNode>().Select(objNode => objNode.Text).OrderBy(strName => strName));
                });
            }
        }

        [Fact]
        public void CheckingTheRootOrOneHostChoosesTheHostsToSearch()
        {
            Ui.Run(objMain =>
            {
                // This is the window's own list, so the asserts below see each change without
                // reading it again.
                ArrayList objSelected = Ui.Get<ArrayList>(objMain, "m_ArrLstSelectedHosts");
                Ui.Host(objMain, "LOCALHOST").Checked = true;
                // Checking a host and then the root must list each computer once. A duplicate
                // LOCALHOST would fail the comparison.
                Ui.Host(objMain, "").Checked = true;
                Assert.Equal(NetworkComputers(), objSelected.Cast<string>().OrderBy(strName => strName));
                Assert.All(Ui.Host(objMain, "").Nodes.Cast<TreeNode>(), objNode => Assert.True(objNode.Checked));

                // Unchecking the root empties the list and unchecks every host node.
                Ui.Host(objMain, "").Checked = false;
                Assert.Empty(objSelected);
                Assert.All(Ui.Host(objMain, "").Nodes.Cast<TreeNode>(), objNode => Assert.False(objNode.Checked));

                Ui.Host(objMain, Environment.MachineName).Checked = true;
                // Case is ignored because the node text may differ in case from
                // Environment.MachineName.
                Assert.Equal(new[] { Environment.MachineName }, objSelected.Cast<string>(), StringComparer.OrdinalIgnoreCase);
                Ui.Host(objMain, Environment.MachineName).Checked = false;
                Assert.Empty(objSelected);
            });
        }

        [Fact]
        public void SupportAndBuyHandTheirAddressesToIExplore()
        {
            // An IExplore of the test's own, first on PATH, writes down the address it was given.
            string strBin = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string strAddress = Path.Combine(strBin, "address");
            Directory.CreateDirectory(strBin);
            // The script writes its arguments and a newline, hence the "\n" in the expected text
            // below.
            File.WriteAllText(Path.Combine(strBin, "IExplore"), "#!/bin/sh\necho \"$*\" > " + strAddress + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(strBin, "IExplore")).WaitForExit();
            string strPath = Environment.GetEnvironmentVariable("PATH");
            // Prepending puts this IExplore ahead of any other. The finally block restores PATH
            // even when the run fails.
            Environment.SetEnvironmentVariable("PATH", strBin + ":" + strPath);
            try
            {
                Ui.Run(objMain =>
                {
                    Ui.Click(objMain, "toolStripBtn_Support");
                    Ui.WaitFor(() => File.Exists(strAddress) && File.ReadAllText(strAddress) == ConfigurationManager.OnlineSupportSite + "\n");
                    Ui.Click(objMain, "toolStripBtn_Buy");
                    // No File.Exists check is needed here because the first wait already saw the
                    // file.
                    Ui.WaitFor(() => File.ReadAllText(strAddress) == ConfigurationManager.BuyOnlineSite + "\n");
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", strPath);
            }
        }

        [Fact]
        public void HelpNamesAManualBesideTheProgram()
        {
            // Help opens this name in the folder of the program's exe, its application base; under the
            // test host the application base is the folder of the tests and the program they hold.
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.HelpFile)));
        }

        [Fact]
        public void ExitClosesTheWindowOnlyOnYes()
        {
            Ui.Run(objMain =>
            {
                // Answers are used in order: "No" for the first confirmation, "Yes" for the
                // second.
                using (Dialogs objDialogs = new Dialogs(Dialogs.Press("No"), Dialogs.Press("Yes")))
                {
                    Ui.Click(objMain, "toolStripBtn_Exit");
                    // Checked between the clicks, so exactly one confirmation has been shown and
                    // the window is still open.
                    Assert.Equal(new[] { Messages.CLOSE_CONFIRM }, objDialogs.Said);
                    Assert.True(objMain.Visible);
                    Ui.Click(objMain, "toolStripBtn_Exit");
                    Assert.True(objMain.IsDisposed);
                }
            });
        }

        /// <summary>The computers of the network folder, by name in upper case.</summary>
        internal static IEnumerable<string> NetworkComputers()
        {
            // OSTFINDER_NETWORK must be set. Each subfolder stands for one computer, and its name
            // in upper case is the expected host name.
            return Directory.GetDirectories(Environment.GetEnvironmentVariable("OSTFINDER_NETWORK"))
                .Select(strFolder => Path.GetFileName(strFolder).ToUpper()).OrderBy(strName => strName).ToList();
        }
    }
}
