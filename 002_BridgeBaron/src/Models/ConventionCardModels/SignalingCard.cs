/*
 * Wraps one signaling convention file: the constructor takes its name and display title from the
 * path, the engine agreements are loaded from that path on demand, and a custom card's file can be
 * deleted.
 */
using System.IO;
using BridgeBaronEngine;
using BridgeBaron.Types;
using BridgeBaron.Helpers;

namespace BridgeBaron.Models.ConventionCardModels
{
    public class SignalingCard 
    {
       public SignalingAgreements engineSC;
        public string Name { get; set; }
        public string DisplayTitle { get; set; }
        public string FilePath { get; set; }
        public bool isCustom { get; set; }

        public SignalingCard() { }

        public SignalingCard(string filePath, bool isCustom)
        {
            this.FilePath = filePath;
            this.isCustom = isCustom;
            this.Name = Path.GetFileNameWithoutExtension(filePath);
            DisplayTitle = BBStrings.GetString(Name);
        }

        public void loadCardFromEngine()
        {
            // Already loaded, so the file is not read again.
            if (engineSC != null)
                return;

            engineSC = new SignalingAgreements(FilePath); 
        }

        public void deleteSignalsCard()
        {
            try
            {
                // Builds the path from the custom convention folder, Name and a .bbs extension
                // rather than FilePath; any exception is swallowed.
                File.Delete(string.Format("{0}/{1}.bbs", FileHelper.CustomConventionPath, Name));
            }
            catch (System.Exception)
            {

            }
        }
    }
}
