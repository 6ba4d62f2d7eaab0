using System;
using System.Collections;
using System.Linq;
using TORTEZA.PrinoVex.Recovery.SysFileFinder.FileFinderEngine;
using Xunit;

namespace OSTFinder.Tests
{
    public class FileFinderTests
    {
        [Fact]
        public void HostNamesOfTheDomainAreTheNamesOfItsComputerEntries()
        {
            ArrayList objHosts = new FileFinder().GetHostNamesInCurrentDomain();
            Assert.Equal(MainWindowTests.NetworkComputers(), objHosts.Cast<string>().OrderBy(strName => strName));
        }
    }
}
