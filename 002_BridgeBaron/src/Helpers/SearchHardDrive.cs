/*
 * Finds a folder whose name matches a search pattern by looking, in a fixed order, under the
 * roaming application data, local application data, shared application data and shared documents
 * folders. It returns the full path of the first match from the first location that has any, or
 * null when none do. FoldersUnder does the search for one location, and searchForFolder chains the
 * four calls.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.IO.Compression;

namespace BridgeBaron.Helpers
{
    public static class SearchHardDrive
    {
        public static string searchForFolder(string sDir)
        {
            // A location is searched only when all earlier ones gave nothing, so a match under
            // local application data is ignored whenever roaming application data also holds one.
            ObservableCollection<string> strFiles = FoldersUnder(Environment.SpecialFolder.ApplicationData, sDir);
            if (strFiles.Count > 0)
                return strFiles[0];
            else
            {

                 strFiles = FoldersUnder(Environment.SpecialFolder.LocalApplicationData, sDir);
                 if (strFiles.Count > 0)
                     return strFiles[0];
                 else
                 {

                     strFiles = FoldersUnder(Environment.SpecialFolder.CommonApplicationData, sDir);
                     if (strFiles.Count > 0)
                         return strFiles[0];
                     else
                     {

                         // This is the last location, and null tells the caller that no location
                         // held a match.
                         strFiles = FoldersUnder(Environment.SpecialFolder.CommonDocuments, sDir);
                         if (strFiles.Count > 0)
                             return strFiles[0];
                         else
                             return null;
                     }
                 }
            }
        }

        /// <summary>
        /// A location whose subtree holds a folder the user may not read counts as having no
        /// match, so the search goes on to the next location.
        /// </summary>
        private static ObservableCollection<string> FoldersUnder(Environment.SpecialFolder location, string sDir)
        {
            // Only access denial is caught here, so other I/O failures reach the caller of
            // searchForFolder.
            try
            {
                // sDir is a name pattern matched at every depth, not a path. The whole subtree is
                // walked into the collection before any entry is used, so one unreadable folder
                // anywhere discards matches already found there.
                return new ObservableCollection<string>(
                Directory.EnumerateDirectories(
                Environment.GetFolderPath(location), sDir, SearchOption.AllDirectories));
            }
            catch (UnauthorizedAccessException)
            {
                return new ObservableCollection<string>();
            }
        }
    }
}
