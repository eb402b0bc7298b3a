/*
 * Wraps a bundle directory's Contents/info.plist, loaded into a PList, and exposes its entries as
 * string properties. Several getters first try a key suffixed with the current language from
 * SettingsSingletonModel and fall back to the unsuffixed key. ChallengeBundle adds challenge
 * entries, a data folder path and a Challenges collection.
 */
using System.Collections.ObjectModel;
using BridgeBaron.Types;

namespace BridgeBaron.Models
{
    public class Bundle : BaseModel
    {
    /// <summary>
    /// Assigned by the path constructors. The parameterless constructor leaves it null, and every
    /// property reads it.
    /// </summary>
    protected PList info = null;

        public Bundle()
        {
        }
        public Bundle(string path)
        {
            // Builds the plist path by plain string joining, so "X/Pack" becomes
            // "X/Pack/Contents/info.plist".
            info = new PList(string.Format("{0}/Contents/info.plist", path));
        }

        public string Name
        {
            get { return info["CFBundleName"]; }
        }
        public string Version
        {
            get { return info["CFBundleVersion"]; }
        }
        public string DevelopmentRegion
        {
            get { return info["CFBundleDevelopmentRegion"]; }
        }
        public string InfoDictionaryVersion
        {
            get { return info["CFBundleInfoDictionaryVersion"]; }
        }
        public string PackageType
        {
            get { return info["CFBundlePackageType"]; }
        }
        public string DisplayName
        {
            get
            {
                // Tries the language-suffixed key first, e.g. "BundleDisplayName_de" when Language
                // is "de", then falls back to CFBundleDisplayName. The suffixed key has no
                // CFBundle prefix.
                if (info.ContainsKey("BundleDisplayName_" + SettingsSingletonModel.Instance.Language))
                    return info["BundleDisplayName_" + SettingsSingletonModel.Instance.Language];
                return info["CFBundleDisplayName"];
                
            }
        }
        public string HumanReadableCopyright
        {
            get
            {
                if (info.ContainsKey("HumanReadableCopyright_" + SettingsSingletonModel.Instance.Language))
                    return info["HumanReadableCopyright_" + SettingsSingletonModel.Instance.Language];
                return info["NSHumanReadableCopyright"];
                
            }
        }
        
        /// <summary>
        /// Checks ContainsKey before indexing and returns null when the key is absent.
        /// </summary>
        public object infoDictionary(string key)
        {
            if (info.ContainsKey(key))
                return info[key];
            return null;
        }
    }

    public class ChallengeBundle : Bundle
    {
        public string Year
        {
            get
            {
                return info["year"];

            }
        }
        public string Description
        {
            get
            {
                // Same language-first fallback as DisplayName, used again for datafile and author.
                if (info.ContainsKey("description_" + SettingsSingletonModel.Instance.Language))
                    return info["description_"+ SettingsSingletonModel.Instance.Language];
                else
                    return info["description"];
            }
        }
        public string DataFile
        {
            get 
            {
                if (info.ContainsKey("datafile_" + SettingsSingletonModel.Instance.Language))
                    return info["datafile_" + SettingsSingletonModel.Instance.Language];
                else
                    return info["datafile"];
            }
        }
        public string Author
        {
            get
            {
                if (info.ContainsKey("author_" + SettingsSingletonModel.Instance.Language))
                    return info["author_" + SettingsSingletonModel.Instance.Language];
                else
                    return info["author"];
            }
        }
        public string DataPath = "";
        /// <summary>
        /// Starts empty, and nothing in this class adds to it.
        /// </summary>
        public ObservableCollection<Challenge> Challenges = new ObservableCollection<Challenge>();

        /// <summary>
        /// Does not chain to Bundle(string). It sets info itself using Path.Combine, which adds a
        /// separator only when challengePath lacks a trailing one.
        /// </summary>
        public ChallengeBundle(string challengePath)
        {
            info = new PList(System.IO.Path.Combine(challengePath,"Contents/info.plist"));
            // The path ends with a separator, so a file name can be appended directly.
            DataPath = System.IO.Path.Combine(challengePath,"Contents/Resources/data/");
        }
    }
}
