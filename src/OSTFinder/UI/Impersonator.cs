using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace TORTEZA.PrinoVex.Recovery.OSTFinder.UI
{
    /// <summary>
    /// Logs an account on and impersonates it until disposed, so that the files of networked
    /// computers are reached with that account.
    /// </summary>
    public class Impersonator : IDisposable
    {
        /// <summary>
        /// The logon keeps this user and uses the given account for the network only.
        /// </summary>
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        private WindowsImpersonationContext m_objContext;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword,
            int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Logs the account on and starts impersonating it.
        /// </summary>
        /// <param name="p_strUserName">User name</param>
        /// <param name="p_strDomain">Domain of the account</param>
        /// <param name="p_strPassword">Password</param>
        public Impersonator(string p_strUserName, string p_strDomain, string p_strPassword)
        {
            IntPtr hToken;
            if (!LogonUser(p_strUserName, p_strDomain, p_strPassword, LOGON32_LOGON_NEW_CREDENTIALS,
                LOGON32_PROVIDER_WINNT50, out hToken))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            try
            {
                m_objContext = new WindowsIdentity(hToken).Impersonate();
            }
            finally
            {
                CloseHandle(hToken);
            }
        }

        /// <summary>
        /// Ends the impersonation.
        /// </summary>
        public void Dispose()
        {
            if (m_objContext != null)
            {
                m_objContext.Undo();
                m_objContext = null;
            }
        }
    }
}
