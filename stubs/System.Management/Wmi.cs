// Stand-in for WMI (System.Management), a Windows service that Mono does not provide (its System.Management
// throws NotImplementedException) and no Linux machine serves. Only the members that FileFinder calls are here.
// It answers from the folder that stands for the network, named by the environment variable OSTFINDER_NETWORK:
// one subfolder per computer, named by its host name, and in each one subfolder per fixed drive, named by its
// letter; the files below a drive folder are that drive's files. Credentials are not checked.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace System.Management
{
    public enum ImpersonationLevel { Impersonate = 3 }

    public enum AuthenticationLevel { Default = 0 }

    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public ImpersonationLevel Impersonation { get; set; }
        public AuthenticationLevel Authentication { get; set; }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; private set; }
    }

    public class ManagementScope
    {
        private readonly string m_strPath;

        public ManagementScope(string path)
        {
            m_strPath = path;
        }

        public ManagementScope(string path, ConnectionOptions options) : this(path)
        {
        }

        /// <summary>Folder of the machine named in the path \\MACHINE\root\cimv2; set by Connect.</summary>
        internal string MachineFolder { get; private set; }

        public void Connect()
        {
            string strMachine = m_strPath.TrimStart('\\').Split('\\')[0];
            string strNetwork = Environment.GetEnvironmentVariable("OSTFINDER_NETWORK");
            if (!string.IsNullOrEmpty(strNetwork) && Directory.Exists(strNetwork))
            {
                foreach (string strFolder in Directory.GetDirectories(strNetwork))
                {
                    if (string.Equals(Path.GetFileName(strFolder), strMachine, StringComparison.OrdinalIgnoreCase))
                    {
                        MachineFolder = strFolder;
                        return;
                    }
                }
            }
            // What WMI throws for a machine that does not answer.
            throw new COMException("The RPC server is unavailable. (Exception from HRESULT: 0x800706BA)", unchecked((int)0x800706BA));
        }
    }

    public class ManagementObject
    {
        private readonly Hashtable m_objProperties = new Hashtable(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(params object[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                m_objProperties[namesAndValues[i]] = namesAndValues[i + 1];
            }
        }

        public object this[string propertyName]
        {
            get { return m_objProperties[propertyName]; }
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> m_lstObjects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            m_lstObjects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return m_lstObjects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private static readonly Regex s_objDiskQuery = new Regex(
            @"^\s*select\s+caption\s+from\s+win32_logicaldisk\s+where\s+drivetype\s+like\s+'%3%'\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex s_objFileQuery = new Regex(
            @"^\s*select\s+\*\s+from\s+cim_datafile\s+where\s+drive\s*=\s*'((?:[^'\\]|\\.)*)'\s+and\s+extension\s*=\s*'((?:[^'\\]|\\.)*)'\s*$",
            RegexOptions.IgnoreCase);

        private readonly ManagementScope m_objScope;
        private readonly ObjectQuery m_objQuery;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            m_objScope = scope;
            m_objQuery = query;
        }

        public ManagementObjectCollection Get()
        {
            // Like WMI, a scope that was not connected yet is connected by the first query.
            if (m_objScope.MachineFolder == null)
            {
                m_objScope.Connect();
            }
            List<ManagementObject> lstResult = new List<ManagementObject>();
            Match objMatch = s_objFileQuery.Match(m_objQuery.QueryString);
            if (objMatch.Success)
            {
                string strDrive = Unescape(objMatch.Groups[1].Value).TrimEnd(':');
                string strExtension = Unescape(objMatch.Groups[2].Value);
                foreach (string strDriveFolder in DriveFolders())
                {
                    if (!string.Equals(Path.GetFileName(strDriveFolder), strDrive, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    foreach (string strFile in Directory.GetFiles(strDriveFolder, "*", SearchOption.AllDirectories))
                    {
                        if (string.Equals(Path.GetExtension(strFile).TrimStart('.'), strExtension, StringComparison.OrdinalIgnoreCase))
                        {
                            lstResult.Add(new ManagementObject("Name", Path.GetFullPath(strFile), "FileSize", (ulong)new FileInfo(strFile).Length));
                        }
                    }
                }
            }
            else if (s_objDiskQuery.IsMatch(m_objQuery.QueryString))
            {
                foreach (string strDriveFolder in DriveFolders())
                {
                    lstResult.Add(new ManagementObject("Caption", Path.GetFileName(strDriveFolder).ToUpper() + ":"));
                }
            }
            else
            {
                throw new NotSupportedException("Query not served by the WMI stand-in: " + m_objQuery.QueryString);
            }
            return new ManagementObjectCollection(lstResult);
        }

        public void Dispose()
        {
        }

        /// <summary>The drive folders of the machine: its subfolders named by one letter.</summary>
        private IEnumerable<string> DriveFolders()
        {
            foreach (string strFolder in Directory.GetDirectories(m_objScope.MachineFolder))
            {
                string strName = Path.GetFileName(strFolder);
                if (strName.Length == 1 && char.IsLetter(strName[0]))
                {
                    yield return strFolder;
                }
            }
        }

        /// <summary>Undoes the escapes of a quoted WQL literal: \' and \\.</summary>
        private static string Unescape(string p_strValue)
        {
            return Regex.Replace(p_strValue, @"\\(.)", "$1");
        }
    }
}
