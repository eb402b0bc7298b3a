using System;
using System.IO;
using System.Collections.ObjectModel;
using System.IO.Compression;

namespace BridgeBaron.Helpers
{
    public static class SearchHardDrive
    {
        /// <summary>
        /// Tries roaming app data, local app data, shared app data, then shared documents, in that
        /// order. It returns the first folder matching the name pattern under the first location
        /// with any match, or null when none match.
        /// </summary>
        public static string searchForFolder(string sDir)
        {
            // The whole subtree is listed before checking, so "first" means enumeration order, not
            // the shallowest folder.
            ObservableCollection<string> strFiles = new ObservableCollection<string>(
             Directory.EnumerateDirectories(
             Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), sDir, SearchOption.AllDirectories));
            if (strFiles.Count > 0)
                return strFiles[0];
            else
            {

                 strFiles = new ObservableCollection<string>(
                 Directory.EnumerateDirectories(
                 Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), sDir, SearchOption.AllDirectories));
                 if (strFiles.Count > 0)
                     return strFiles[0];
                 else
                 {

                     strFiles = new ObservableCollection<string>(
                     Directory.EnumerateDirectories(
                     Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), sDir, SearchOption.AllDirectories));
                     if (strFiles.Count > 0)
                         return strFiles[0];
                     else
                     {

                         strFiles = new ObservableCollection<string>(
                         Directory.EnumerateDirectories(
                         Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), sDir, SearchOption.AllDirectories));
                         if (strFiles.Count > 0)
                             return strFiles[0];
                         else
                             return null;
                     }
                 }
            }
        }
    }
}
