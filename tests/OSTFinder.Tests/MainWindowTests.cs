using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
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
                Assert.Equal("OST Finder-1.0 (Demo Version)", objMain.Text);
                Assert.True(Ui.Get<ToolStripButton>(objMain, "toolStripBtn_Buy").Visible);
            });
        }

        [Fact]
        public void StartListsTheComputersOfTheDomainUnderItsName()
        {
            Ui.Run(objMain =>
            {
                TreeNode objRoot = Ui.Host(objMain, "");
                Assert.Equal(IPGlobalProperties.GetIPGlobalProperties().DomainName.ToUpper(), objRoot.Text);
                Assert.Equal(NetworkComputers(), objRoot.Nodes.Cast<TreeNode>().Select(objNode => objNode.Text).OrderBy(strName => strName));
            });
        }

        [Fact]
        public void CheckingTheRootOrOneHostChoosesTheHostsToSearch()
        {
            Ui.Run(objMain =>
            {
                ArrayList objSelected = Ui.Get<ArrayList>(objMain, "m_ArrLstSelectedHosts");
                Ui.Host(objMain, "LOCALHOST").Checked = true;
                Ui.Host(objMain, "").Checked = true;
                Assert.Equal(NetworkComputers(), objSelected.Cast<string>().OrderBy(strName => strName));
                Assert.All(Ui.Host(objMain, "").Nodes.Cast<TreeNode>(), objNode => Assert.True(objNode.Checked));

                Ui.Host(objMain, "").Checked = false;
                Assert.Empty(objSelected);
                Assert.All(Ui.Host(objMain, "").Nodes.Cast<TreeNode>(), objNode => Assert.False(objNode.Checked));

                Ui.Host(objMain, Environment.MachineName).Checked = true;
                Assert.Equal(new[] { Environment.MachineName }, objSelected.Cast<string>(), StringComparer.OrdinalIgnoreCase);
                Ui.Host(objMain, Environment.MachineName).Checked = false;
                Assert.Empty(objSelected);
            });
        }

        /// <summary>The computers of the network folder, by name.</summary>
        internal static IEnumerable<string> NetworkComputers()
        {
            return Directory.GetDirectories(Environment.GetEnvironmentVariable("OSTFINDER_NETWORK"))
                .Select(strFolder => Path.GetFileName(strFolder)).OrderBy(strName => strName).ToList();
        }
    }
}
