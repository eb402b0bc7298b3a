/*
 * Wraps a tournament bundle on disk: it loads Contents/info.plist for the tournament's metadata
 * and builds one TournamentSession for each entry in the plist's "sessions" list. While building
 * them, the constructor reads each session's save file to total the boards played. That total
 * decides Finished, which in turn sets the row colour.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;
using BridgeBaron.Helpers;
using BridgeBaron.Interfaces;
using BridgeBaron.Models;
using BridgeBaron.Types;

namespace BridgeBaron.Models
{
    /**
     * An encapsulation of a Tournament plist. 
     */

    public class TournamentBundle : Bundle
    {
        public ObservableCollection<TournamentSession> TournamentSessions
        {
            get { return (ObservableCollection<TournamentSession>)GetValue(TournamentSessionsProperty); }
            set { SetValue(TournamentSessionsProperty, value); }
        }

        /// <summary>
        /// Dependency property behind TournamentSessions. The constructor assigns a new collection
        /// once and then adds the sessions to it.
        /// </summary>
        public static DependencyProperty TournamentSessionsProperty =
            DependencyProperty.Register(" TournamentSessions",
            typeof(ObservableCollection<TournamentSession>), typeof(TournamentBundle), new FrameworkPropertyMetadata());


        public const string INFOPATH = "Contents/info.plist";
        public const string DATAPATH = "Contents/Resources/data";
        public string DataPath = "";

        public bool ExtraTournament = false;
        public bool Finished = false;

        public TournamentBundle(string tournamentName, string tournamentPath, bool extra)
        {
            ExtraTournament = extra;
            // info must be loaded first, because NumberOfSessions and Session read from it in the
            // loop below.
            info = new PList(Path.Combine(tournamentPath, INFOPATH));
            DataPath = Path.Combine(tournamentPath, DATAPATH);

            TournamentSessions = new ObservableCollection<TournamentSession>();

            int boardsplayed = 0;

            for (int i = 0; i < NumberOfSessions; i++)
            {
                TournamentSession sess = Session(i);
                // The save file is optional. Its first line holds the boards played as an integer:
                // "7" sets BoardsPlayed to 7 and adds 7 to the total. An empty file leaves the
                // session's count unchanged.
                if (File.Exists(sess.SaveFilePath))
                {
                    StreamReader f = new StreamReader(sess.SaveFilePath);
                    string firstLine;
                    if ((firstLine = f.ReadLine()) != null)
                    {
                        sess.BoardsPlayed = Convert.ToInt32(firstLine);
                        boardsplayed += sess.BoardsPlayed;
                    }
                    f.Close();
                }
                    
                // This is recomputed on every pass, so the final value compares the total of all
                // loaded sessions with the plist's boardcount. For example, two sessions with 12
                // boards played each against a boardcount of 24 give true.
                Finished = boardsplayed == TournamentBoardCount;
                TournamentSessions.Add(sess);
                // In demo mode, only the first two sessions are loaded.
                if (SettingsSingletonModel.Instance.DemoMode == true && TournamentSessions.Count == 2) break;
            }

            
        }

        public string TournamentName
        {
            get { return BBStrings.GetString(info["tname"]); }
        }

        public string TournamentYear
        {
            get { return info["year"]; }
        }

        public string TournamentLocation
        {
            get { return info["location"]; }
        }

        public string TournamentLogo
        {
            get { return info["logo"]; }
        }

        public int TournamentBoardCount
        {
            get { return Convert.ToInt32(info["boardcount"]); }
        }

        public int NumberOfSessions
        {
            // Each entry in the "sessions" array is a PList dictionary that Session wraps.
            get { return ((List<Object>)infoDictionary("sessions")).Count; }
        }

        public TournamentSession Session(int index)
        {
            // Builds a new wrapper on every call and links it to this bundle so that its paths can
            // use DataPath.
            return new TournamentSession((PList)((List<Object>)infoDictionary("sessions")).ElementAt(index), this);
        }

        public SolidColorBrush RowColour
        {
            get
            {
                // Finished is checked first, so a finished extra tournament shows green, not
                // yellow.
                if (Finished)
                    return Brushes.LightGreen;
                else if (ExtraTournament)
                    return Brushes.LightYellow;
                return Brushes.White;
            }
        }
    }
}
