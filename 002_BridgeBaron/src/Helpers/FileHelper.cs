using System;
using System.IO;
using System.IO.Compression;
using BridgeBaron.Properties;

namespace BridgeBaron.Helpers
{
    /// <summary>
    /// Folders and files of the program. The data files ship in the Data folder beside the
    /// program and are copied by unpackDataFiles into DataFilesPath (LocalAppData\BridgeBaron\Data),
    /// where everything reads them; language-specific files sit in a folder named after the
    /// Language setting.
    /// </summary>
    public static class FileHelper
    {
        public static string BridgeBaronDocuments
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BridgeBaron"); }
        }

        public static string DataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BridgeBaron"); }
        }

        public static string UserDataPath { get { return Path.Combine(DataPath, "UserData"); } }
        public static string DataFilesPath { get { return Path.Combine(DataPath, "Data"); } }
        public static string SharedDataFilesPath { get { return Path.Combine(DataFilesPath, "Shared"); } }
        public static string TournamentSavesDataPath { get { return Path.Combine(UserDataPath, "Tournaments"); } }
        public static string TournamentData { get { return Path.Combine(DataFilesPath, "Tournaments"); } }
        public static string ExtraTournamentData { get { return Path.Combine(DataFilesPath, "ExtraTournaments"); } }
        public static string ChallengesPath { get { return Path.Combine(DataFilesPath, "Challenges"); } }
        public static string ChallengesPath25 { get { return Path.Combine(DataFilesPath, "Challenges25"); } }
        public static string ConventionCardPath { get { return Path.Combine(DataFilesPath, "ConventionCards"); } }
        public static string CustomConventionPath { get { return Path.Combine(BridgeBaronDocuments, "Conventions"); } }
        public static string TempPath { get { return Path.GetTempPath(); } }

        /// <summary>
        /// The folder that held custom cards before they moved to Documents, or null.
        /// </summary>
        public static string CustomConventionPathMove
        {
            get { return SearchHardDrive.searchForFolder("CustomConventions"); }
        }

        private static string LanguagePath
        {
            get { return Path.Combine(DataFilesPath, Settings.Default.Language); }
        }

        /// <summary>
        /// An installation for an affiliate carries its id in affiliate.txt beside the program.
        /// </summary>
        public static void CheckAffilaite()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "affiliate.txt");
            if (!File.Exists(file)) return;
            string id = File.ReadAllText(file).Trim();
            if (id.Length == 0 || id == Settings.Default.AffiliateID) return;
            Settings.Default.AffiliateID = id;
            Settings.Default.Save();
        }

        /// <summary>
        /// Copies each shipped data file that is missing or older in DataFilesPath.
        /// </summary>
        public static void unpackDataFiles()
        {
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            if (!Directory.Exists(source)) return;
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(DataFilesPath, file.Substring(source.Length + 1));
                if (File.Exists(target) && File.GetLastWriteTimeUtc(target) >= File.GetLastWriteTimeUtc(file)) continue;
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        /// <summary>
        /// Extracts a zip file into a folder; false when it cannot be read or written.
        /// </summary>
        public static bool Unzip(string zipFile, string destination, bool overwrite)
        {
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(zipFile))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string target = Path.Combine(destination, entry.FullName);
                        if (entry.Name.Length == 0)
                        {
                            Directory.CreateDirectory(target);
                            continue;
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        if (overwrite || !File.Exists(target))
                            entry.ExtractToFile(target, overwrite);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string getWelcomeSoundFile() { return Path.Combine(LanguagePath, "Sounds", "Welcome.mp3"); }
        public static string getLeaveSoundFile(int index) { return Path.Combine(LanguagePath, "Sounds", string.Format("Leave{0}.mp3", index)); }
        public static string getHintSoundFile(int index) { return Path.Combine(LanguagePath, "Sounds", string.Format("Hint{0}.mp3", index)); }
        public static string getBidSoundFile(string call) { return Path.Combine(LanguagePath, "Sounds", "Bids", call + ".mp3"); }
        public static string getCardSoundFile(string card) { return Path.Combine(LanguagePath, "Sounds", "Cards", card + ".mp3"); }

        public static string getGenHelpFile(string page) { return Path.Combine(LanguagePath, "help", page); }
        public static string getCCHelpFile(string name) { return Path.Combine(LanguagePath, "help", "bb_refs", name + ".htm"); }

        /// <summary>
        /// A page named by a bridgebaron://localhtml/... address.
        /// </summary>
        public static Uri getHTMLFile(string localPath)
        {
            return new Uri(Path.Combine(LanguagePath, "help", localPath.TrimStart('/', '\\')));
        }

        /// <summary>
        /// A custom card in Documents wins over the shipped card of the same name.
        /// </summary>
        public static string getConventionCardFilePath(string name) { return CardFile(name + ".bbp"); }
        public static string getSignalingAgreementFilePath(string name) { return CardFile(name + ".bbs"); }

        /// <summary>
        /// A custom card's name is its file name, so each character that a file name cannot hold
        /// becomes "_".
        /// </summary>
        public static string CardFileName(string name)
        {
            return String.Join("_", name.Split(Path.GetInvalidFileNameChars()));
        }

        private static string CardFile(string fileName)
        {
            string custom = Path.Combine(CustomConventionPath, fileName);
            return File.Exists(custom) ? custom : Path.Combine(ConventionCardPath, fileName);
        }

        public static string getMyDeals() { return Path.Combine(BridgeBaronDocuments, "My Deals.ppl"); }
        public static string getSFSConfigFilePath() { return Path.Combine(DataFilesPath, "sfs-config.xml"); }
        public static string getWebSession() { return Path.Combine(DataPath, "WebSession"); }
    }
}
