using System;

namespace TORTEZA.PrinoVex.Recovery.SysFileFinder
{
    /// <summary>
    /// Data of the FileFound event: one file found by the search.
    /// </summary>
    public class FileFoundEventArgs : EventArgs
    {
        /// <summary>
        /// Name of the machine that holds the file
        /// </summary>
        public string MachineName { get; set; }
        /// <summary>
        /// Name of the file
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Full path of the file on its machine
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// Size of the file in GB
        /// </summary>
        public string FileSize { get; set; }
    }
}
