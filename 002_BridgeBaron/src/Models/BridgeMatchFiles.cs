/*
 * Loads match files from the saved list of paths in settings, skipping paths whose file is gone
 * and pruning them from that list. Entries can then be looked up by path. In demo mode, Dispose
 * deletes every loaded match and removes its path from the same saved list, saving it again. The
 * constructor and Dispose share that persisted list, and both save it after editing.
 */
namespace BridgeBaron.Models
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.IO.Compression;
    using BridgeBaron.Properties;

    public class BridgeMatchFiles : BaseModel, IDisposable
    {
        public void Dispose()
        {
            // Outside demo mode, disposal leaves both the files and their saved paths untouched.
            if (SettingsSingletonModel.Instance.DemoMode == true)
            {
                foreach (BridgeMatchFile match in this.bridgeMatchFiles)
                {
                    match.DeleteMatch();
                    // Dropping each path keeps the saved list from naming a file that DeleteMatch
                    // has just removed.
                    Settings.Default.ListofMatches.Remove(match.FilePath);
                }
                Settings.Default.Save();
            }
        }
        #region Propeties

        /// <summary>
        /// This holds one entry for each saved path whose file existed at construction.
        /// </summary>
        public ObservableCollection<BridgeMatchFile> bridgeMatchFiles = new ObservableCollection<BridgeMatchFile>();

        #endregion Propeties



        #region Constructors

        public BridgeMatchFiles()
        {
            int count = Settings.Default.ListofMatches.Count;
            // Missing paths are gathered and removed after the loop, because changing a collection
            // while foreach walks it makes the enumeration fail.
            Collection<string> deleteFileList = new Collection<string>();
            string filePath;
            foreach (string filePathCustom in Settings.Default.ListofMatches)
            {
                filePath = filePathCustom;
                if (System.IO.File.Exists(filePath))
                {
                    this.bridgeMatchFiles.Add(new BridgeMatchFile(filePath));
                }
                else
                    deleteFileList.Add(filePath);
            }
            foreach (string filePathCustom in deleteFileList)
            {
                filePath = filePathCustom;
                Settings.Default.ListofMatches.Remove(filePath);
            }
            // The list is saved even when nothing was pruned.
            Settings.Default.Save();
        }

        #endregion Constructors



        #region Methods

        /// <summary>
        /// This uses case-sensitive ordinal comparison, so a path differing only in letter case or
        /// separators is not found. It returns the first entry with that path, or null.
        /// </summary>
        public BridgeMatchFile findMatchByPath(string filePath)
        {
            foreach (BridgeMatchFile tempFile in this.bridgeMatchFiles)
            {
                if (tempFile.FilePath == filePath)
                    return tempFile;
            }
            return null;
        }

        #endregion Methods
    }
}
