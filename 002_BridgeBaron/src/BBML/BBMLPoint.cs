/*
 * Describes one point of a screen: its ids within the screen and topic, timing, media names, flags
 * and an ordered list of BBMLStep objects. GetXml writes a point element from a few of these
 * properties and then appends each step's own GetXML output in list order, so the steps must be
 * filled in before the point's markup is built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BridgeBaron.BBML
{
    public class BBMLPoint
    {
        int duration;
        public int Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        int uid;
        public int UID
        {
            get { return uid; }
            set { uid = value; }
        }

        int id_inscreen;
        public int ID_InScreen
        {
            get { return id_inscreen; }
            set { id_inscreen = value; }
        }

        int id_intopic;
        public int ID_InTopic
        {
            get { return id_intopic; }
            set { id_intopic = value; }
        }

        int topicuid;
        public int TopicUID
        {
            get { return topicuid; }
            set { topicuid = value; }
        }

        int screenuid;
        public int ScreenUID
        {
            get { return screenuid; }
            set { screenuid = value; }
        }

        int _numofsteps;
        public int NumberOfSteps
        {
            get { return _numofsteps; }
            set { _numofsteps = value; }
        }

        int _firststepuid;
        public int FirstStepUID
        {
            get { return _firststepuid; }
            set { _firststepuid = value; }
        }

        bool waitfornext;
        public bool WaitForNext
        {
            get { return waitfornext; }
            set { waitfornext = value; }
        }

        /// <summary>
        /// Only 1 and -1 reach the markup, as correct='true' and correct='false'; any other value,
        /// including 0, writes no correct attribute.
        /// </summary>
        int status;
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        string movie;
        public string Movie
        {
            get { return movie; }
            set { movie = value; }
        }

        string audio;
        public string Audio
        {
            get { return audio; }
            set { audio = value; }
        }

        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        bool hidden;
        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; }
        }

        bool iscopytext;
        public bool IsCopyText
        {
            get { return iscopytext; }
            set { iscopytext = value; }
        }

        bool endofbidding;
        public bool EndOfBidding
        {
            get { return endofbidding; }
            set { endofbidding = value; }
        }

        bool fullscreen;
        public bool Fullscreen
        {
            get { return fullscreen; }
            set { fullscreen = value; }
        }

        List<object> _answers;
        public List<object> Answers
        {
            get { return _answers; }
            set { _answers = value; }
        }

        List<BBMLStep> _bbmlsteps;
        public List<BBMLStep> BbmlSteps
        {
            get { return _bbmlsteps; }
            set { _bbmlsteps = value; }
        }

        string htmltext;
        public string HtmlText
        {
            get { return htmltext; }
            set { htmltext = value; }
        }
        
        /// <summary>
        /// Writes numeric values followed by a literal i and string values followed by a literal @
        /// inside the quotes; Name, Movie and Audio are left out only when null, so an empty string
        /// still produces an empty attribute. Example: ID_InScreen 2, Name "A", Status -1, Duration
        /// 5 and no media give &lt;point n='2i' name='A@' correct='false' timer='5i'&gt; followed
        /// by a newline.
        /// </summary>
        public string GetXml()
        {
            StringBuilder tmp;

            tmp = new StringBuilder();
            // Only ID_InScreen is written as n; UID, TopicUID, ScreenUID, Hidden, Fullscreen,
            // HtmlText, Answers and the other remaining properties never appear in the output.
            tmp.Append(string.Format("<point n='{0}i'", ID_InScreen));
            if (Name != null)
                tmp.Append(string.Format(" name='{0}@'", Name));
            if (WaitForNext)
                tmp.Append(" pause='true'");
            if (Status == 1)
                tmp.Append(" correct='true'");
            else if (Status == -1)
                tmp.Append(" correct='false'");
            tmp.Append(string.Format(" timer='{0}i'", Duration));
            if (Movie != null)
                tmp.Append(string.Format(" movie='{0}@'", Movie));
            if (Audio != null)
                tmp.Append(string.Format(" audio='{0}@'", Audio));
            tmp.Append(">\n");
            // BbmlSteps must be non-null here or the loop throws; an empty list yields a point
            // element with no step children.
            foreach (BBMLStep step in BbmlSteps)
                tmp.Append(step.GetXML());
            tmp.Append("</point>\\n");

            return tmp.ToString();
        }
    }
}
