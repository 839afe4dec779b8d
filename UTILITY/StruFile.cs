namespace UTILITY
{
    /// <summary>
    /// A plain file and the names of its encrypted parts, handed to Utility.Process_Encrypt.
    /// </summary>
    class StruFile
    {
        public string fileFullName;
        public string[] elrorenFullNames;
        public int split;
    }

    /// <summary>
    /// The encrypted parts of a file and where to restore it, handed to Utility.ProcessFile_restore.
    /// </summary>
    class StruRestoreFile
    {
        public string restoreFullName;
        public string[] elrorenFullNames;
        public int split;
        public int maxFolderNo;
    }
}
