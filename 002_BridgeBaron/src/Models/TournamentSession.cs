/*
 * Represents one tournament session, built either from a session dictionary in the tournament
 * plist or from just a scoring method and a name. Whenever info is set, the plist values take
 * precedence over the stored fields.
 */
using System;
using System.IO;
using BridgeBaron.Helpers;
using BridgeBaron.Types;

namespace BridgeBaron.Models
{
    /**
     * An encapsulation of a Tournament session in the Tournament plist. 
     */

    public class TournamentSession
    {
        private PList info = null;
        public TournamentBundle tournament = null;
        private string _Name = "";
        private int _ScoringMethod = 0;
        private int _BoardCount = 0;
        /// <summary>
        /// When info is set, the getter reads "boardcount" from the plist, so a value assigned
        /// through the setter is returned only for sessions made by the name-only constructor.
        /// </summary>
        public int BoardCount { get => info != null ? Convert.ToInt32(info["boardcount"]) : _BoardCount; set => _BoardCount = value; }
        /// <summary>
        /// This is not read from the plist; TournamentBundle fills it from the first line of the
        /// session's save file.
        /// </summary>
        public int BoardsPlayed { get; set; }

        public TournamentSession(PList plistdata, TournamentBundle fromTournament)
        {
             info = plistdata;
             tournament = fromTournament;
        }

        public TournamentSession(int scoringmethod, string name)
        {
            _ScoringMethod = scoringmethod;
            _Name = name;
        }

        /// <summary>
        /// This and the following path and file properties read info, and the paths also use
        /// tournament; only the plist constructor sets these.
        /// </summary>
        public string DataFilePath
        {
            get { return Path.Combine(tournament.DataPath, info["datafile"]); }
        }

        public string ScoresFilePath
        {
            // Unlike DataFilePath, this path and the save path are joined with a forward slash
            // instead of Path.Combine.
            get { return string.Format("{0}/{1}", tournament.DataPath, info["scoresfile"]); }
        }

        public string SaveFilePath
        {
            get { return String.Format("{0}/{1}", FileHelper.TournamentSavesDataPath, info["savefile"]); }
        }

        public string Name
        {
            get { return info != null ? BBStrings.GetString(info["sname"]) : _Name; }
        }

        public string DataFile
        {
            get { return info["datafile"]; }
        }

        public string ScoresFile
        {
            get { return info["scoresfile"]; }
        }

        public string SaveFile
        {
            get { return info["savefile"]; }
        }

        public int ScoringMethod
        {
            get { return info != null ? Convert.ToInt32(info["scoring_method"]) : _ScoringMethod; }
        }
    }
}
