using System;

namespace TORTEZA.PrinoVex.Recovery.SysFileFinder
{
    /// <summary>
    /// Thrown by FileFinder when the arguments of a search are not valid.
    /// </summary>
    public class FileFinderException : Exception
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        /// <param name="p_strMessage">What is wrong</param>
        public FileFinderException(string p_strMessage) : base(p_strMessage)
        {
        }
    }
}
