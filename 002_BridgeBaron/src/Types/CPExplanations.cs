/*
 * Looks up explanation text by numeric id in a per-language strings file, loaded once into a
 * static PList; the id is matched as its decimal string, and an unknown id yields an empty string.
 */
using System.IO;
using BridgeBaron.Helpers;

namespace BridgeBaron.Types
{
    public static class CPExplanations
    {
        static PList conventions = new PList(Path.Combine(FileHelper.DataFilesPath, Properties.Settings.Default.Language, "Strings", Properties.Settings.Default.ConventionsPracticeExplanationFile));

        public static string ExplanationForId(int cid)
        {
            if (conventions.ContainsKey(cid.ToString()))
                return conventions[cid.ToString()];
            return "";
        }
    }
}
