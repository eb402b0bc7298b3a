/*
 * Plays announcement audio through one shared Windows Media Player instance, which is created on
 * the first play call and reused after that. One overload plays a single file, and the other
 * queues several files as a playlist. Stop halts whatever that instance is playing.
 */
using System.Windows.Controls;
using System.Windows;
using BridgeBaron.GUI;
using BridgeBaronEngine;
using BridgeBaron.Controllers;
using WMPLib;
using BridgeBaron.Models;

namespace BridgeBaron.Controllers
{
    public class WMPlayer
    {
        // for web
        private static WMPLib.WindowsMediaPlayer splayer  = null;
        
        public static  void playFile(string sound)
        {
            if (splayer == null)
            {
                splayer = new WMPLib.WindowsMediaPlayer();
            }
            // Setting URL loads the file, and play then starts it. This overload does not check
            // the announcement settings.
            splayer.URL = sound;
            splayer.controls.play();
        }

        /// <summary>
        /// Skips playback entirely only when all four announcement options are off. If any one is
        /// on, it plays the whole list, in array order, with no per-category filtering.
        /// </summary>
        public static void playFile(string[] sound)
        {
            // if no sound is turned on in options setting, return instead
            if (!SettingsSingletonModel.Instance.AnnouncePlays && !SettingsSingletonModel.Instance.AnnounceHints && !SettingsSingletonModel.Instance.AnnounceGreetings && !SettingsSingletonModel.Instance.AnnounceBids)
            {
                return;
            }
            if (splayer == null)
            {
                splayer = new WMPLib.WindowsMediaPlayer();
            }
            // A fresh playlist is built on every call and becomes the current playlist, so clips
            // still queued from an earlier call are dropped.
            IWMPPlaylist pl = splayer.playlistCollection.newPlaylist("myplaylist");
            IWMPMedia media;
            foreach (string sj in sound)
            {
                media = splayer.newMedia(sj);
                pl.appendItem(media);
            }
            splayer.currentPlaylist = pl;
            splayer.controls.play();
        }

        /// <summary>
        /// Safe to call before anything has played, because it returns when no player exists yet.
        /// </summary>
        public static void stop()
        {
            if (splayer == null)
                return;
            splayer.controls.stop();
        }
        
    }
}
