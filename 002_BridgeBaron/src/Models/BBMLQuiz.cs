/*
 * Holds a quiz's file name, title, an untyped user-data dictionary and a question count; the
 * constructor leaves every reference member null and the count 0, so UserData must be assigned
 * before entries are added.
 */
using System.Collections.Generic;

namespace BridgeBaron.Models
{
    public class BBMLQuiz
    {
        private string _filename;
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private Dictionary<object, object> _userdata;
        public Dictionary<object, object> UserData
        {
            get { return _userdata; }
            set { _userdata = value; }
        }

        private int _numofquestions;
        public int Numberofquestions
        {
            get { return _numofquestions; }
            set { _numofquestions = value; }
        }

        public BBMLQuiz()
        {
            Filename = null;
            Title = null;
            UserData = null;
            Numberofquestions = 0;
        }
    }
}
