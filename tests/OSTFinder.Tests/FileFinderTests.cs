using System;
using System.Collections;
using System.Data;
using System.Linq;
using TORTEZA.PrinoVex.Recovery.SysFileFinder;
using TORTEZA.PrinoVex.Recovery.SysFileFinder.FileFinderEngine;
using Xunit;

namespace OSTFinder.Tests
{
    public class FileFinderTests
    {
        [Fact]
        public void HostNamesOfTheDomainAreTheNamesOfItsComputerEntries()
        {
            // The finder returns names in no set order, so they are sorted before comparing with
            // the upper-case folder names.
            ArrayList objHosts = new FileFinder().GetHostNamesInCurrentDomain();
            Assert.Equal(MainWindowTests.NetworkComputers(), objHosts.Cast<string>().OrderBy(strName => strName));
        }

        /// <summary>
        /// Each case leaves out one argument. User name and password are left out only in Network
        /// cases, so a Local search with no account is not tested here but in
        /// ALocalSearchNeedsNoAccount.
        /// </summary>
        [Theory]
        [InlineData(FileFinder.MachineType.Local, "", "u", "p", "ost", "C:", "Machine name is not specified.")]
        [InlineData(FileFinder.MachineType.Network, "LOCALHOST", "", "p", "ost", "C:", "User name is not specified.")]
        [InlineData(FileFinder.MachineType.Network, "LOCALHOST", "u", "", "ost", "C:", "Password is not specified.")]
        [InlineData(FileFinder.MachineType.Local, "LOCALHOST", "u", "p", "", "C:", "Extension is not specified.")]
        [InlineData(FileFinder.MachineType.Local, "LOCALHOST", "u", "p", "ost", null, "Drive list is not specified.")]
        public void SearchRejectsAMissingArgument(FileFinder.MachineType p_objType, string p_strMachine, string p_strUserName,
            string p_strPassword, string p_strExtension, string p_strDrive, string p_strMessage)
        {
            // A null drive stands for an empty list. An empty list, not a null one, counts as "not
            // specified".
            ArrayList objDrives = p_strDrive == null ? new ArrayList() : new ArrayList { p_strDrive };
            FileFinderException objEx = Assert.Throws<FileFinderException>(() =>
                new FileFinder().Search(p_objType, p_strMachine, p_strUserName, p_strPassword, p_strExtension, objDrives));
            Assert.Equal(p_strMessage, objEx.Message);
        }

        [Fact]
        public void ALocalSearchNeedsNoAccount()
        {
            DataTable objTable = new FileFinder().Search(FileFinder.MachineType.Local, Environment.MachineName, "", "", "ost", new ArrayList { "C:" });
            // The size is a string with two decimals, "5.00", not a number.
            Assert.Equal(new object[] { Environment.MachineName, "user.ost", SearchTests.ThisMachine + "/C/Users/user/Outlook/user.ost", "5.00" },
                objTable.Rows.Cast<DataRow>().Single().ItemArray);
        }

        [Fact]
        public void AStopBeforeASearchCancelsOnlyThatSearch()
        {
            FileFinder objFinder = new FileFinder();
            // A stop before any search cancels only the next Search, which returns null. The
            // Search after it runs in full and finds one file on each drive.
            objFinder.StopSearch();
            ArrayList objDrives = new ArrayList { "C:", "D:" };
            Assert.Null(objFinder.Search(FileFinder.MachineType.Local, Environment.MachineName, "", "", "ost", objDrives));
            Assert.Equal(2, objFinder.Search(FileFinder.MachineType.Local, Environment.MachineName, "", "", "ost", objDrives).Rows.Count);
        }

        [Fact]
        public void AnUnreachableNetworkMachineGivesAnEmptyTable()
        {
            // An unreachable host raises no error. It gives a table with the four usual columns
            // and no rows.
            DataTable objTable = new FileFinder().Search(FileFinder.MachineType.Network, "NO-SUCH-HOST", "u", "p", "ost", new ArrayList { "C:" });
            Assert.Equal(new[] { "MachineName", "FileName", "FilePath", "FileSize" }, objTable.Columns.Cast<DataColumn>().Select(objCol => objCol.ColumnName));
            Assert.Empty(objTable.Rows);
        }

        [Fact]
        public void TheDriveListHoldsTheFixedDrivesOfTheMachineOrNothingForAnUnknownOne()
        {
            FileFinder objFinder = new FileFinder();
            // Drive order is not fixed, so the list is sorted first. An unknown host gives an
            // empty list, not an exception.
            Assert.Equal(new[] { "C:", "D:" }, objFinder.GetDriveListOnRemoteMachine(Environment.MachineName, "", "").Cast<string>().OrderBy(strDrive => strDrive));
            Assert.Empty(objFinder.GetDriveListOnRemoteMachine("NO-SUCH-HOST", "u", "p"));
        }
    }
}
