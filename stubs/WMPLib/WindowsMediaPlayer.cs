// Stand-in for the Windows Media Player COM library (WMPLib): keeps the address and the playlist it
// is given and plays nothing; each play says so on the trace output.
using System.Collections.Generic;
using System.Diagnostics;

namespace WMPLib
{
    public interface IWMPMedia
    {
        string sourceURL { get; }
    }

    public interface IWMPPlaylist
    {
        void appendItem(IWMPMedia item);
    }

    public class WindowsMediaPlayer
    {
        public WindowsMediaPlayer()
        {
            controls = new PlayerControls(this);
            playlistCollection = new PlaylistCollection();
        }

        private string _url;

        /// <summary>Setting an address replaces the current playlist, as a single item.</summary>
        public string URL
        {
            get { return _url; }
            set { _url = value; currentPlaylist = null; }
        }

        public IWMPPlaylist currentPlaylist { get; set; }
        public PlayerControls controls { get; private set; }
        public PlaylistCollection playlistCollection { get; private set; }

        public IWMPMedia newMedia(string url)
        {
            return new Media(url);
        }

        private class Media : IWMPMedia
        {
            public Media(string url) { sourceURL = url; }
            public string sourceURL { get; private set; }
        }
    }

    public class Playlist : IWMPPlaylist
    {
        public List<IWMPMedia> Items { get; } = new List<IWMPMedia>();

        public void appendItem(IWMPMedia item)
        {
            Items.Add(item);
        }
    }

    public class PlaylistCollection
    {
        public IWMPPlaylist newPlaylist(string name)
        {
            // Ignores the name in this stub, whereas WMPLib's newPlaylist creates a playlist under
            // that name.
            return new Playlist();
        }
    }

    public class PlayerControls
    {
        private readonly WindowsMediaPlayer _player;

        public PlayerControls(WindowsMediaPlayer player) { _player = player; }

        public void play()
        {
            var list = _player.currentPlaylist as Playlist;
            var what = list != null && list.Items.Count > 0
                ? string.Join(", ", list.Items.ConvertAll(m => m.sourceURL))
                : _player.URL;
            // Only writes a trace line in this stub; WMPLib's play starts playback.
            Trace.WriteLine("No media player in this build: not playing " + what);
        }

        /// <summary>
        /// Empty in this stub; WMPLib's stop halts playback.
        /// </summary>
        public void stop()
        {
        }
    }
}
