/*
 * Searches the drives of the local machine or of a remote Windows machine over WMI for files with
 * a given extension, and reports each match two ways: it raises a FileFound event and adds a row
 * to a DataTable. Search checks its arguments and picks the local or network path; for a remote
 * host it pings first. It then passes the table by reference to SearchLocalMachine or
 * SearchNetworkMachine, which run one CIM_DataFile query per drive. Helper methods list domain
 * computers through LDAP and list a host's drives through Win32_LogicalDisk, so a caller can build
 * the drive list before searching. One instance-wide stop flag, set by StopSearch, is polled
 * between steps; the first check that sees it clears it and returns what has been gathered so far.
 */
using System;
using System.Data;
using System.Management;
using log4net.Config;
using log4net;
using System.Collections;
using System.Net.NetworkInformation;

namespace TORTEZA.PrinoVex.Recovery.SysFileFinder.FileFinderEngine
{
    /// <summary>
    /// FileFinder class exposes functions to search files on local disk drives or remote disk drives.
    /// </summary>
    public class FileFinder
    {
        /// <summary>
        /// Enum to specify the type of machine
        /// </summary>
        public enum MachineType
        {
            /// <summary>
            /// Local machine
            /// </summary>
            Local = 0,
            /// <summary>
            /// Remote machine
            /// </summary>
            Network = 1
        }

        #region "Data members"
        /// <summary>
        /// Variable to refer the log 
        /// </summary>
        internal static ILog m_objLogFile;
        /// <summary>
        /// Variable to accept the delegates of FileFound event
        /// </summary>
        public delegate void OnFileFound(object sender, FileFoundEventArgs e);
        /// <summary>
        /// FIle found event declaration
        /// </summary>
        public event OnFileFound FileFound;
        /// <summary>
        /// Variable to accept and keep track of the stop function call
        /// </summary>
        private Boolean m_blStopFlag;
        #endregion

        #region "Constructor & Destructor"

        /// <summary>
        /// Static constructor to initialize the log
        /// </summary>
        static FileFinder()
        {
            // The logger is created once for the type, so every FileFinder instance writes to the
            // same logger named FileFinder, and it exists before any instance constructor runs.
            m_objLogFile = LogManager.GetLogger("FileFinder");
        }

        /// <summary>
        /// Default constructor for FileFinder class
        /// </summary>
        public FileFinder()
        {
            // Each new instance calls XmlConfigurator.Configure() with no arguments, which loads
            // log4net settings from the application's configuration file, so creating several
            // finders repeats this configuration.
            XmlConfigurator.Configure();
        }
        #endregion

        #region "Public methods"
        /// <summary>
        /// Public method to search drive on the local/Remote machine against a specfied extension. This method also raises an event with 
        /// the file name when the file is found with the specified extension.
        /// </summary>
        /// <param name="p_strMachineType">Type of the machine local/Remote</param>
        /// <param name="p_strMachineName">Name of the machine</param>
        /// <param name="p_strUserName">User Name</param>
        /// <param name="p_strPassword">Password</param>
        /// <param name="p_strExtension">Extension type</param>
        /// <param name="p_LstDriveLst">List of drive's</param>
        /// <returns>Returns the dataset</returns>
        public DataTable Search(MachineType p_strMachineType, string p_strMachineName, string p_strUserName,
            string p_strPassword, string p_strExtension, ArrayList p_LstDriveLst)
        {
            // Stays null until the arguments pass validation, so a stop request seen at the first
            // flag check makes Search return null rather than an empty table with columns.
            DataTable dtTmpTable = null;
            try
            {
                // Validation runs before any stop check, so a pending stop request does not
                // suppress these exceptions; the flag stays set until a later check consumes it.
                if (string.IsNullOrEmpty(p_strMachineName))
                {
                    throw new FileFinderException("Machine name is not specified.");
                }
                // Credentials are required only for the Network type. A Network call that names
                // this machine must still supply them, even though the local branch below never
                // uses them.
                if (p_strMachineType == MachineType.Network)
                {
                    if (string.IsNullOrEmpty(p_strUserName))
                    {
                        throw new FileFinderException("User name is not specified.");
                    }
                    if (string.IsNullOrEmpty(p_strPassword))
                    {
                        throw new FileFinderException("Password is not specified.");
                    }
                }
                if (string.IsNullOrEmpty(p_strExtension))
                {
                    throw new FileFinderException("Extension is not specified.");
                }
                if (p_LstDriveLst == null || p_LstDriveLst.Count == 0)
                {
                    throw new FileFinderException("Drive list is not specified.");
                }
                // Every stop check in this class follows the same rule: clear the flag, then
                // return the current result. One StopSearch call therefore cancels one running
                // operation, and a stop made while nothing runs is kept and ends the next call at
                // its first check.
                if (m_blStopFlag)
                {
                    m_blStopFlag = false;
                    return dtTmpTable;
                }
                // These four columns match, in this order, the four values each search helper adds
                // per row: machine name, file name, full path and size string.
                dtTmpTable = new DataTable();
                dtTmpTable.Columns.Add("MachineName");
                dtTmpTable.Columns.Add("FileName");
                dtTmpTable.Columns.Add("FilePath");
                dtTmpTable.Columns.Add("FileSize");

                if (m_blStopFlag)
                {
                    m_blStopFlag = false;
                    return dtTmpTable;
                }
                //If the machine type is local.
                if (p_strMachineType == MachineType.Local || Environment.MachineName.ToUpper() == p_strMachineName.ToUpper())
                {
                    if (m_blStopFlag)
                    {
                        m_blStopFlag = false;
                        return dtTmpTable;
                    }
                    // The table is filled in place through the ref parameter, and the boolean
                    // result is not checked. A failed local search shows up only as a table with
                    // fewer or no rows, plus entries in the log.
                    SearchLocalMachine(p_strMachineName, p_strExtension, p_LstDriveLst, ref dtTmpTable);
                    if (m_blStopFlag)
                    {
                        m_blStopFlag = false;
                        return dtTmpTable;
                    }
                }
                //If the machine type is Remote
                else if (p_strMachineType == MachineType.Network)
                {
                    if (m_blStopFlag)
                    {
                        m_blStopFlag = false;
                        return dtTmpTable;
                    }
                    // A host that does not answer the ping in IsAccessible is skipped without an
                    // error: Search returns the empty table with its columns and no event is
                    // raised.
                    if (IsAccessible(p_strMachineName) == true)
                    {
                        if (m_blStopFlag)
                        {
                            m_blStopFlag = false;
                            return dtTmpTable;
                        }
                        // This is the only place the credentials reach WMI for a search; the
                        // domain is not passed in but read from this machine's own domain inside
                        // SearchNetworkMachine.
                        SearchNetworkMachine(p_strMachineName, p_strUserName, p_strPassword,
                            p_strExtension, p_LstDriveLst, ref dtTmpTable);
                        if (m_blStopFlag)
                        {
                            m_blStopFlag = false;
                            return dtTmpTable;
                        }
                    }
                }
            }
            catch (FileFinderException fe)
            {
                // Only validation errors of type FileFinderException go through this handler;
                // exceptions of other types are not caught here and travel to the caller.
                throw fe;
            }
            return dtTmpTable;
        }

        /// <summary>
        /// Public method to get the host names in the current domain.
        /// </summary>
        /// <returns>returns the arraylist</returns>
        public ArrayList GetHostNamesInCurrentDomain()
        {
            // Collects upper-cased host names. On a failure, the names added before it are
            // returned and the error is only logged, so the caller cannot tell a partial list from
            // a complete one.
            ArrayList objHostList = new ArrayList();
            try
            {
                System.DirectoryServices.DirectoryEntry objDomainEntry = null;
                // RootDSE is read to get the DNS host name of the directory server this machine
                // binds to; that name becomes the root of the computer search.
                System.DirectoryServices.DirectoryEntry objRootDse = new System.DirectoryServices.DirectoryEntry("LDAP://RootDSE");
                // If RootDSE gives no dnshostname, objDomainEntry stays null and the searcher is
                // built without an explicit search root.
                if (objRootDse.Properties["dnshostname"].Value != null)
                {
                    objDomainEntry = new System.DirectoryServices.DirectoryEntry("LDAP://" + objRootDse.Properties["dnshostname"].Value);
                }
                System.DirectoryServices.DirectorySearcher search = new System.DirectoryServices.DirectorySearcher(objDomainEntry);
                // The filter matches computer objects under the search root, and FindAll returns
                // them as a single result collection.
                search.Filter = "(objectClass=computer)";

                foreach (System.DirectoryServices.SearchResult result in search.FindAll())
                {
                    string strEntryName = null;
                    string[] strSplitArray = null;

                    // The entry Name is a relative distinguished name such as "CN=HOST01".
                    // Splitting on '=' and taking element 1 gives "HOST01", which is upper-cased
                    // before it is stored; a name with no '=' throws and ends the loop through the
                    // handlers below.
                    strEntryName = result.GetDirectoryEntry().Name;
                    strSplitArray = strEntryName.Split('=');
                    strSplitArray[1] = strSplitArray[1].ToUpper();
                    objHostList.Add(strSplitArray[1]);
                }

            }
            catch (System.Runtime.InteropServices.COMException objExp)
            {
                // The same hint about the domain controller is logged for COM errors and for other
                // exceptions; in both cases the partial list is returned.
                m_objLogFile.Fatal("Domain controller is not configured properly or does not contain any host(s)");
                m_objLogFile.Fatal("COM Exception in GetHostNamesInCurrentDomain() function:\n");
                m_objLogFile.Fatal("Diagnostic Info : " + objExp.Message);
                m_objLogFile.Fatal("Stack Trace: " + objExp.StackTrace);
            }
            catch (Exception e)
            {
                m_objLogFile.Fatal("Domain controller is not configured properly or does not contain any host(s)");
                m_objLogFile.Fatal("Diagnostic Info : " + e.Message);
                m_objLogFile.Fatal("Stack Trace: " + e.StackTrace);
            }
            return objHostList;
        }

        /// <summary>
        /// Public method to get the drive list on the remote machine. 
        /// </summary>
        /// <param name="p_strMachineName">Name of the remote machine</param>
        /// <param name="p_strUserName">User account name</param>
        /// <param name="p_strPassword">Password</param>
        /// <returns>returns the list of drive retrieved</returns>
        public ArrayList GetDriveListOnRemoteMachine(string p_strMachineName, string p_strUserName,
            string p_strPassword)
        {
            // Drive captions such as "C:" are collected here. The list comes back empty or partial
            // on a stop request or on an error, and errors are logged, not thrown.
            ArrayList objRemoteDriveList = new ArrayList();
            ManagementScope objMgScope = null;
            ConnectionOptions objConOptions = null;
            string strDomainName = string.Empty;
            try
            {
                // A stop left pending from an earlier call ends this listing at once: the flag is
                // cleared and an empty list is returned.
                if (m_blStopFlag)
                {
                    m_blStopFlag = false;
                    return objRemoteDriveList;
                }
                // When the name is this machine's, the scope is built with the current identity
                // and no ConnectionOptions, and the searcher connects it when the query runs.
                if (Environment.MachineName.ToUpper() == p_strMachineName.ToUpper())
                {
                    objMgScope = new ManagementScope(@"\\" + p_strMachineName + @"\root\cimv2");
                }
                else
                {
                    // The user name is qualified with this machine's own DNS domain, so the domain
                    // "DOM" and user "svc" become "DOM\svc"; accounts from another domain cannot
                    // be given through this parameter.
                    strDomainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                    objConOptions = new ConnectionOptions();
                    objConOptions.EnablePrivileges = true;
                    objConOptions.Username = strDomainName + @"\" + p_strUserName;
                    objConOptions.Password = p_strPassword;
                    objConOptions.Impersonation = ImpersonationLevel.Impersonate;
                    objConOptions.Authentication = AuthenticationLevel.Default;
                    if (m_blStopFlag)
                    {
                        m_blStopFlag = false;
                        objConOptions = null;
                        return objRemoteDriveList;
                    }

                    objMgScope = new ManagementScope(@"\\" + p_strMachineName + @"\root\cimv2", objConOptions);
                    // Connecting here makes bad credentials or an unreachable host fail before the
                    // query; the exception goes to the handlers below, and an empty list is
                    // returned.
                    objMgScope.Connect();

                }

                if (m_blStopFlag)
                {
                    m_blStopFlag = false;
                    objConOptions = null;
                    objMgScope = null;
                    return objRemoteDriveList;
                }
                if (m_blStopFlag)
                {
                    m_blStopFlag = false;
                    objConOptions = null;
                    objMgScope = null;
                    return objRemoteDriveList;
                }
                // The WQL LIKE pattern matches any DriveType whose value contains the digit 3.
                // Only the caption property is requested, since it is the only one read below.
                ObjectQuery query = new ObjectQuery("select caption from win32_logicaldisk where drivetype like '%3%' ");

                ManagementObjectSearcher objManSearcher = new ManagementObjectSearcher(objMgScope, query);
                if (m_blStopFlag)
                {
                    m_blStopFlag = false;
                    objConOptions = null;
                    objMgScope = null;
                    objManSearcher.Dispose();
                    return objRemoteDriveList;
                }
                // The stop flag is checked before and after this call and for each returned drive,
                // but never while a WMI call is in progress.
                ManagementObjectCollection oReturnCollection = objManSearcher.Get();
                if (m_blStopFlag)
                {
                    m_blStopFlag = false;
                    objConOptions = null;
                    objMgScope = null;
                    objManSearcher.Dispose();
                    oReturnCollection.Dispose();
                    return objRemoteDriveList;
                }
                string strDriveLetter = String.Empty;
                // Each iteration polls the stop flag, so a stop during enumeration returns the
                // captions gathered so far.
                foreach (ManagementObject oReturn in oReturnCollection)
                {
                    if (m_blStopFlag)
                    {
                        m_blStopFlag = false;
                        objConOptions = null;
                        objMgScope = null;
                        objManSearcher.Dispose();
                        oReturnCollection.Dispose();
                        return objRemoteDriveList;
                    }
                    // The caption is a drive name in the "C:" form, the same form the search
                    // helpers place in their Drive = '...' query.
                    strDriveLetter = oReturn["caption"].ToString();
                    objRemoteDriveList.Add(strDriveLetter);
                }
                // The searcher and the collection are disposed on this normal path, as they are on
                // each stop path above.
                objManSearcher.Dispose();
                oReturnCollection.Dispose();
            }
            catch (System.Runtime.InteropServices.COMException objExp)
            {
                m_objLogFile.Fatal("COM Exception in GetDriveListOnRemoteMachine() function:\n");
                m_objLogFile.Fatal("Diagnostic Info : " + objExp.Message);
                m_objLogFile.Fatal("Stack Trace: " + objExp.StackTrace);
            }
            catch (Exception e)
            {
                m_objLogFile.Fatal("Exception in GetDriveListOnRemoteMachine() function:\n");
                m_objLogFile.Fatal("Diagnostic Info : " + e.Message);
                m_objLogFile.Fatal("Stack Trace: " + e.StackTrace);
            }
            return objRemoteDriveList;
        }
        /// <summary>
        /// Public method to get the domain name of the architecture in which the machine is connected.
        /// </summary>
        /// <returns>returns Domain name</returns>
        public string GetCurrentDomainName()
        {
            // Null is returned when the domain lookup throws, so callers must handle null as well
            // as a real domain name.
            string strDomainName = null;
            try
            {
                strDomainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            }
            catch (Exception e)
            {
                m_objLogFile.Fatal("Exception at GetCurrentDomainName Method");
                m_objLogFile.Fatal("Diagnostic Info...    " + e.Message);
                m_objLogFile.Fatal("Stack Trace: " + e.StackTrace);
            }
            return strDomainName;
        }
        /// <summary>
        /// Public method to stop the file search on the drives.
        /// </summary>
        public void StopSearch()
        {
            try
            {
                // Setting the flag only requests a stop. The running operation notices it at its
                // next poll, clears it and returns what it has; until then the flag stays set.
                m_blStopFlag = true;
            }
            catch (Exception e)
            {
                m_objLogFile.Fatal("Exception at StopSearch() function");
                m_objLogFile.Fatal("Diagnostic Info :" + e.Message);
                m_objLogFile.Fatal("Stack Trace: " + e.StackTrace);
            }
        }
        #endregion

        #region "Private methods"

        /// <summary>
        /// Escapes a value for use inside a quoted WQL string literal.
        /// </summary>
        /// <param name="p_strValue">Value to escape</param>
        /// <returns>Returns the escaped value</returns>
        private static string EscapeWqlValue(string p_strValue)
        {
            // Backslashes are doubled before quotes are escaped; in the reverse order, the
            // backslash added in front of each quote would itself be doubled. For example, a'b
            // becomes a\'b and x\y becomes x\\y.
            return p_strValue.Replace(@"\", @"\\").Replace("'", @"\'");
        }

        /// <summary>
        /// Searches the specified drive with the specific extension in the local machine.
        /// </summary>
        /// <param name="p_strMachineName">Name of the local machine</param>
        /// <param name="p_strExtension">Specifies the file Extension</param>
        /// <param name="p_LstDriveLst">List of drives</param>
        /// <param name="f_objDtTbl">Reference of the data table</param>
        /// <returns>Find the result set</returns>
        private bool SearchLocalMachine(string p_strMachineName, string p_strExtension, ArrayList p_LstDriveLst,
                            ref DataTable f_objDtTbl)
        {
            // Starts as false and becomes true only after every drive has been visited, so a stop
            // request returns false while a failure on a single drive does not.
            bool blIsSearched = false;
            try
            {
                if (m_blStopFlag)
                {
                    m_blStopFlag = false;
                    return blIsSearched;
                }
                // The local scope carries no credentials. It is connected by the first searcher
                // that uses it, and that one scope serves every drive in the list.
                ManagementScope objMgmtScp = new ManagementScope(@"\\" + p_strMachineName + @"\root\cimv2");
                if (m_blStopFlag)
                {
                    m_blStopFlag = false;
                    objMgmtScp = null;
                    return blIsSearched;
                }
                double dbFilesize = 0.0;
                string strfilename = string.Empty;
                string strfilepath = string.Empty;
                string strFileSize = string.Empty;
                // Each element must be a string such as "C:". Any other type fails the cast
                // outside the per-drive handler and ends the whole search through the outer catch.
                foreach (string strDrive in p_LstDriveLst)
                {
                    try
                    {
                        // The drive and extension are upper-cased and escaped before being placed
                        // in quotes; for example, the drive "c:" and the extension "txt" give
                        // Drive = 'C:' AND Extension = 'TXT'.
                        ObjectQuery objQuery = new ObjectQuery("SELECT * FROM CIM_DataFile WHERE Drive = '"
                                                    + EscapeWqlValue(strDrive.ToUpper()) + @"' AND Extension = '" + EscapeWqlValue(p_strExtension.ToUpper()) + "'");
                        ManagementObjectSearcher objMgSearcher = new ManagementObjectSearcher(objMgmtScp, objQuery);

                        // A stop request made while this query runs takes effect only after Get
                        // returns.
                        ManagementObjectCollection objMgmtCollection = objMgSearcher.Get();
                        if (m_blStopFlag)
                        {
                            m_blStopFlag = false;
                            objMgSearcher.Dispose();
                            objMgmtCollection.Dispose();
                            objMgmtScp = null;
                            return blIsSearched;
                        }
                        // The loop variables for size, name and path are declared outside the
                        // drive loop, so each row gets the values set in this iteration.
                        foreach (ManagementObject objMgmtObj in objMgmtCollection)
                        {
                            if (objMgmtObj["FileSize"].ToString() != null)
                            {
                                // FileSize in bytes is divided by 1024 three times to give
                                // gigabytes, formatted to two decimals in the current culture. For
                                // example, 1610612736 bytes gives 1.5, shown as "1.50", and a 5 MB
                                // file shows as "0.00".
                                dbFilesize = Convert.ToDouble(objMgmtObj["FileSize"]);
                                dbFilesize = dbFilesize / (1024);
                                dbFilesize = dbFilesize / (1024);
                                dbFilesize = dbFilesize / (1024);
                                strFileSize = dbFilesize.ToString("0.00");
                            }
                            // Name holds the full path of the file, such as C:\data\a.txt; the
                            // file name a.txt and a normalized full path are both derived from it.
                            strfilename = System.IO.Path.GetFileName(objMgmtObj["Name"].ToString());
                            strfilepath = System.IO.Path.GetFullPath(objMgmtObj["Name"].ToString());
                            if (m_blStopFlag)
                            {
                                m_blStopFlag = false;
                                objMgSearcher.Dispose();
                                objMgmtCollection.Dispose();
                                objMgmtScp = null;
                                return blIsSearched;
                            }
                            // The event fires before the row is added, so a handler that calls
                            // StopSearch keeps the current file out of the table even though
                            // listeners have already seen it.
                            RaiseFileFoundEvent(p_strMachineName, strfilename, strfilepath, strFileSize);
                            if (m_blStopFlag)
                            {
                                m_blStopFlag = false;
                                objMgSearcher.Dispose();
                                objMgmtCollection.Dispose();
                                objMgmtScp = null;
                                return blIsSearched;
                            }
                            // The order of these values must match the columns created in Search.
                            f_objDtTbl.Rows.Add(new object[] { p_strMachineName, strfilename, strfilepath, strFileSize });
                            if (m_blStopFlag)
                            {
                                m_blStopFlag = false;
                                objMgSearcher.Dispose();
                                objMgmtCollection.Dispose();
                                objMgmtScp = null;
                                return blIsSearched;
                            }
                        }
                        // The searcher and the collection for this drive are disposed before the
                        // next drive's query is built.
                        objMgSearcher.Dispose();
                        objMgmtCollection.Dispose();
                    }
                    catch (System.Runtime.InteropServices.COMException COMExp)
                    {
                        // A COMException for one drive is logged, and the loop moves on to the
                        // next drive.
                        try
                        {
                            m_objLogFile.Fatal("Exception Occurred in SearchLocalMachine() function in loop.");
                            m_objLogFile.Fatal("Diagnostic Info : " + COMExp.Message);
                            m_objLogFile.Fatal("Stack Trace: " + COMExp.StackTrace);
                            blIsSearched = false;
                        }
                        catch { }
                    }
                    catch (Exception e)
                    {
                        m_objLogFile.Fatal("Exception Occurred in SearchLocalMachine() function in loop.");
                        m_objLogFile.Fatal("Diagnostic Info : " + e.Message);
                        m_objLogFile.Fatal("Stack Trace: " + e.StackTrace);
                        blIsSearched = false;
                    }
                }
                // Set after the loop, so any per-drive failure logged above is overwritten and the
                // method still reports success.
                blIsSearched = true;
            }
            catch (System.Runtime.InteropServices.COMException objExp)
            {
                // Failures outside the per-drive handlers, such as a drive-list element that is
                // not a string, end the whole search here with false.
                m_objLogFile.Fatal("Exception Occurred in SearchLocalMachine() function.");
                m_objLogFile.Fatal("Diagnostic Info : " + objExp.Message);
                m_objLogFile.Fatal("Stack Trace: " + objExp.StackTrace);
                m_objLogFile.Fatal("Error Code: " + objExp.ErrorCode);
                m_objLogFile.Fatal("Help Link : " + objExp.HelpLink);
                blIsSearched = false;
            }
            catch (Exception e)
            {
                m_objLogFile.Fatal("Exception Occurred in SearchLocalMachine() function:\n");
                m_objLogFile.Fatal("Diagnostic Info : " + e.Message);
                m_objLogFile.Fatal("Stack Trace: " + e.StackTrace);
                blIsSearched = false;
            }
            return blIsSearched;
        }

        /// <summary>
        /// Searches the specified drive with the specific extension in the network machine.
        /// </summary>
        /// <param name="p_strMachineName">Name of the regular machine</param>
        /// <param name="p_strUserName">User account name</param>
        /// <param name="p_strPassword">Password</param>
        /// <param name="p_strExtension">Specifies the extension</param>
        /// <param name="p_LstDriveLst">List of drives</param>
        /// <param name="f_objDtTbl">Reference of the data table</param>
        /// <returns>returns true on success</returns>
        private bool SearchNetworkMachine(string p_strMachineName, string p_strUserName, string p_strPassword,
            string p_strExtension, ArrayList p_LstDriveLst, ref DataTable f_objDtTbl)
        {
            bool blIsSearched = false;
            string strDomainName = string.Empty;
            try
            {
                // A stop left pending from an earlier call ends the remote search before any
                // connection is made.
                if (m_blStopFlag)
                {
                    m_blStopFlag = false;
                    return blIsSearched;
                }
                // The credentials are built the same way as in GetDriveListOnRemoteMachine, with
                // the user qualified by this machine's domain.
                strDomainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                ConnectionOptions objConOptions = new ConnectionOptions();
                objConOptions.EnablePrivileges = true;
                objConOptions.Username = strDomainName + @"\" + p_strUserName;
                objConOptions.Password = p_strPassword;
                objConOptions.Impersonation = ImpersonationLevel.Impersonate;
                objConOptions.Authentication = AuthenticationLevel.Default;
                if (m_blStopFlag)
                {
                    m_blStopFlag = false;
                    return blIsSearched;
                }
                ManagementScope objMgScope = new ManagementScope(@"\\" + p_strMachineName + @"\root\cimv2", objConOptions);
                // Connecting explicitly before the drive loop means that wrong credentials or a
                // refused connection fail once, in the outer handlers, rather than once per drive.
                objMgScope.Connect();
                if (m_blStopFlag)
                {
                    m_blStopFlag = false;
                    objConOptions = null;
                    objMgScope = null;
                    return blIsSearched;
                }
                double dbFilesize = 0.0;
                string strfilename = string.Empty;
                string strfilepath = string.Empty;
                string strFileSize = string.Empty;
                // From here the loop mirrors SearchLocalMachine: one CIM_DataFile query per drive
                // on the connected scope, the size in GB, the event before the row, and a stop
                // poll around each step.
                foreach (string strDrive in p_LstDriveLst)
                {
                    try
                    {
                        // The drive and extension are upper-cased and escaped before being quoted,
                        // as in the local search.
                        ObjectQuery objQuery = new ObjectQuery("SELECT * FROM CIM_DataFile WHERE Drive = '"
                                             + EscapeWqlValue(strDrive.ToUpper()) + @"' AND Extension = '" + EscapeWqlValue(p_strExtension.ToUpper()) + "'");
                        ManagementObjectSearcher objMgSearcher = new ManagementObjectSearcher(objMgScope, objQuery);
                        ManagementObjectCollection objMgCollection = objMgSearcher.Get();

                        if (m_blStopFlag)
                        {
                            m_blStopFlag = false;
                            objMgSearcher.Dispose();
                            objMgCollection.Dispose();
                            objMgScope = null;
                            return blIsSearched;
                        }
                        foreach (ManagementObject objMgmtObj in objMgCollection)
                        {
                            if (objMgmtObj["FileSize"].ToString() != null)
                            {
                                // The same conversion as the local search: bytes divided by 1024
                                // three times, formatted with two decimals.
                                dbFilesize = Convert.ToDouble(objMgmtObj["FileSize"]);
                                dbFilesize = dbFilesize / (1024);
                                dbFilesize = dbFilesize / (1024);
                                dbFilesize = dbFilesize / (1024);
                                strFileSize = dbFilesize.ToString("0.00");
                            }
                            strfilename = System.IO.Path.GetFileName(objMgmtObj["Name"].ToString());
                            // Path.GetFullPath runs on this machine and only normalizes the path
                            // text; the drive letter still refers to the remote host.
                            strfilepath = System.IO.Path.GetFullPath(objMgmtObj["Name"].ToString());
                            if (m_blStopFlag)
                            {
                                m_blStopFlag = false;
                                objMgSearcher.Dispose();
                                objMgCollection.Dispose();
                                objMgScope = null;
                                return blIsSearched;
                            }
                            // Raised before the row is added, so a handler that stops the search
                            // keeps this file out of the table.
                            RaiseFileFoundEvent(p_strMachineName, strfilename, strfilepath, strFileSize);
                            if (m_blStopFlag)
                            {
                                m_blStopFlag = false;
                                objMgSearcher.Dispose();
                                objMgCollection.Dispose();
                                objMgScope = null;
                                return blIsSearched;
                            }
                            // The values follow the column order that Search created.
                            f_objDtTbl.Rows.Add(new object[] { p_strMachineName, strfilename, strfilepath, strFileSize });
                            if (m_blStopFlag)
                            {
                                m_blStopFlag = false;
                                objMgSearcher.Dispose();
                                objMgCollection.Dispose();
                                objMgScope = null;
                                return blIsSearched;
                            }
                        }
                        objMgSearcher.Dispose();
                        objMgCollection.Dispose();
                    }
                    catch (System.Runtime.InteropServices.COMException COMExp)
                    {
                        // A per-drive COM error is logged and the loop continues with the next
                        // drive.
                        try
                        {
                            m_objLogFile.Fatal("Exception Occurred in SearchNetworkMachine() function in loop.");
                            m_objLogFile.Fatal("Diagnostic Info : " + COMExp.Message);
                            m_objLogFile.Fatal("Stack Trace: " + COMExp.StackTrace);
                            blIsSearched = false;
                        }
                        catch { }
                    }
                    catch (Exception e)
                    {
                        m_objLogFile.Fatal("Exception Occurred in SearchNetworkMachine() function in loop.");
                        m_objLogFile.Fatal("Diagnostic Info : " + e.Message);
                        m_objLogFile.Fatal("Stack Trace: " + e.StackTrace);
                        blIsSearched = false;
                    }
                }
                // Overwrites any failure logged for a single drive, so only a stop request or an
                // outer exception gives false.
                blIsSearched = true;
            }
            catch (UnauthorizedAccessException UnAuthExp)
            {
                // An access refusal from Connect or a query is logged and false is returned; the
                // caller of Search sees only an empty table.
                m_objLogFile.Fatal("Exception Occurred in SearchNetworkMachine() function");
                m_objLogFile.Fatal("Diagnostic Info : " + UnAuthExp.Message);
                m_objLogFile.Fatal("Stack Trace: " + UnAuthExp.StackTrace);
                blIsSearched = false;
            }
            catch (System.Runtime.InteropServices.COMException COMExp)
            {
                try
                {
                    // The message text is searched for "Access" only to add an extra "Access is
                    // denied" log line; both branches return false.
                    if (COMExp.Message.Contains("Access"))
                    {
                        m_objLogFile.Fatal("Exception Occurred in SearchNetworkMachine() function");
                        m_objLogFile.Fatal("Access is denied");
                        m_objLogFile.Fatal("Diagnostic Info : " + COMExp.Message);
                        m_objLogFile.Fatal("Stack Trace: " + COMExp.StackTrace);
                        blIsSearched = false;
                    }
                    else
                    {
                        m_objLogFile.Fatal("Exception Occurred in SearchNetworkMachine() function");
                        m_objLogFile.Fatal("Diagnostic Info : " + COMExp.Message);
                        m_objLogFile.Fatal("Stack Trace: " + COMExp.StackTrace);
                        blIsSearched = false;
                    }
                }
                catch { }
            }
            catch (Exception e)
            {
                // Any other failure, for example while building the connection options, is logged
                // and reported as false.
                m_objLogFile.Fatal("Exception Occurred in SearchNetworkMachine() function");
                m_objLogFile.Fatal("Diagnostic Info : " + e.Message);
                m_objLogFile.Fatal("Stack Trace: " + e.StackTrace);
                blIsSearched = false;
            }
            return blIsSearched;
        }

        /// <summary>
        /// Gets the drive letter
        /// </summary>
        /// <param name="p_strDrive">Specifies the drive</param>
        /// <returns>Returns the drive's array list</returns>
        private string[] GetDrive(string p_strDrive)
        {
            string[] strarrDrive = null;
            try
            {
                // Splits a drive caption on ':', so "C:" gives "C" followed by an empty element. A
                // null argument makes Split throw; that is logged and null is returned.
                strarrDrive = p_strDrive.Split(':');
            }
            catch (Exception e)
            {
                m_objLogFile.Error(e.Message);
            }
            return strarrDrive;
        }

        /// <summary>
        /// Checks wheather the machine is accessible or not.
        /// </summary>
        /// <param name="p_strMachineName">Machine name</param>
        /// <returns>Returns true if the machine connected </returns>
        private bool IsAccessible(string p_strMachineName)
        {
            bool blIsAccessible = false;
            // Ping.Send takes its timeout in milliseconds, so a host that takes longer than five
            // seconds to reply is treated as not accessible.
            int timeout = 5000;
            PingReply objRespReply = null;
            try
            {
                // A pending stop is consumed here and reported as not accessible, so Search skips
                // the network search and returns the empty table.
                if (m_blStopFlag)
                {
                    m_blStopFlag = false;
                    return blIsAccessible;
                }
                using (Ping objPing = new Ping())
                {
                    // The machine name is upper-cased before it is sent. The Ping object is
                    // disposed as soon as Send returns, and the reply is read afterwards.
                    objRespReply = objPing.Send(p_strMachineName.ToUpper(), timeout);
                }
                // Any status other than Success, such as a timeout after the 5000 ms wait, leaves
                // the result false.
                if (objRespReply.Status == IPStatus.Success)
                {
                    blIsAccessible = true;
                }
            }
            catch (Exception e)
            {
                // Send throws, for example, when the host name cannot be resolved; the error is
                // logged and the host is treated as not accessible.
                m_objLogFile.Fatal("Exception Occured in IsAccessible() function: ");
                m_objLogFile.Fatal("Could not connect to the system " + p_strMachineName + ", skipping...");
                m_objLogFile.Fatal("Diagnostic Info : " + e.Message);
                m_objLogFile.Fatal("Stack Trace : " + e.StackTrace);
                blIsAccessible = false;
            }
            return blIsAccessible;
        }

        /// <summary>
        /// Raises the Event when the file is found on the machine.
        /// </summary>
        /// <param name="p_strMachineName">Name of the machine</param>
        /// <param name="p_strfilename">Name of the file</param>
        /// <param name="p_strfilepath">Location of the file</param>
        /// <param name="p_strFileSize">Size of the file in GB</param>
        private void RaiseFileFoundEvent(string p_strMachineName, string p_strfilename, string p_strfilepath
                                                , string p_strFileSize)
        {
            try
            {
                FileFoundEventArgs objArgs = new FileFoundEventArgs();
                objArgs.MachineName = p_strMachineName;
                objArgs.FileName = p_strfilename;
                objArgs.FilePath = p_strfilepath;
                objArgs.FileSize = p_strFileSize;
                // Handlers run synchronously on the searching thread, so a slow handler delays the
                // search; when no handler is attached, nothing is raised.
                if (FileFound != null)
                {
                    FileFound(this, objArgs);
                }
            }
            catch (Exception e)
            {
                // An exception thrown by a handler is logged here and not passed on, so the search
                // continues and the row for that file is still added.
                m_objLogFile.Fatal("Exception at RaiseFileFoundEvent() function");
                m_objLogFile.Fatal("Diagnostic Info : " + e.Message);
                m_objLogFile.Fatal("Stack Trace : " + e.StackTrace);
            }
        }
        #endregion
    }
}
