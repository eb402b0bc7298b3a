/*
 * Describes one step inside a point: ids tying it to its point, screen and topic, timing, a table,
 * buttons, display flags, a centre message, navigation targets and required calls or plays. GetXML
 * turns a small part of this into a step element and nests the table's own GetXML output, and
 * BBMLPoint.GetXml concatenates these elements for every step in its list. The buttons, SHOW_
 * flags, message, animation, HTML text, PointToLoad and RequiredCallPlay are plain data that
 * GetXML never reads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BridgeBaron.Models;

namespace BridgeBaron.BBML
{
    public class BBMLStep
    {
        int _uid;
        public int UID
        {
            get { return _uid; }
            set { _uid = value; }
        }

        int _id_inpoint;
        public int ID_InPoint
        {
            get { return _id_inpoint; }
            set { _id_inpoint = value; }
        }

        int _topicuid;
        public int TopicUID
        {
            get { return _topicuid; }
            set { _topicuid = value; }
        }

        int _pointuid;
        public int PointUID
        {
            get { return _pointuid; }
            set { _pointuid = value; }
        }

        int _screenuid;
        public int ScreenUID
        {
            get { return _screenuid; }
            set { _screenuid = value; }
        }

        /// <summary>
        /// Written as the playoutdeal attribute value, but only while Playoutdeal is true;
        /// otherwise GetXML ignores it.
        /// </summary>
        int _engine_forw_steps;
        public int EngineForwardSteps
        {
            get { return _engine_forw_steps; }
            set { _engine_forw_steps = value; }
        }

        int _duration;
        public int Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        /// <summary>
        /// FirstStepInPoint and LastStepInPoint are set independently; nothing here keeps them
        /// consistent with ID_InPoint or with the step's position in the point's list.
        /// </summary>
        bool _firststepinpoint;
        public bool FirstStepInPoint
        {
            get { return _firststepinpoint; }
            set { _firststepinpoint = value; }
        }

        bool _laststepinpoint;
        public bool LastStepInPoint
        {
            get { return _laststepinpoint; }
            set { _laststepinpoint = value; }
        }

        HTMLTableText _htmltext;
        public HTMLTableText HtmlText
        {
            get { return _htmltext; }
            set { _htmltext = value; }
        }

        bool _waitfornext;
        public bool WaitForNext
        {
            get { return _waitfornext; }
            set { _waitfornext = value; }
        }

        BBMLTable _bbmltable;
        public BBMLTable BbmlTable
        {
            get { return _bbmltable; }
            set { _bbmltable = value; }
        }

        BBMLButton _quizbutton;
        public BBMLButton QuizButton
        {
            get { return _quizbutton; }
            set { _quizbutton = value; }
        }

        BBMLButton _playbutton;
        public BBMLButton PlayButton
        {
            get { return _playbutton; }
            set { _playbutton = value; }
        }

        BBMLButton _lessonbutton;
        public BBMLButton LessonButton
        {
            get { return _lessonbutton; }
            set { _lessonbutton = value; }
        }

        BBMLButton _undobutton;
        public BBMLButton UndoButton
        {
            get { return _undobutton; }
            set { _undobutton = value; }
        }

        BBMLButton _nextbutton;
        public BBMLButton NextButton
        {
            get { return _nextbutton; }
            set { _nextbutton = value; }
        }

        bool _show_undo;
        public bool SHOW_UNDO
        {
            get { return _show_undo; }
            set { _show_undo = value; }
        }

        bool _show_replay;
        public bool SHOW_REPLAY
        {
            get { return _show_replay; }
            set { _show_replay = value; }
        }

        bool _show_answer;
        public bool SHOW_ANSWER
        {
            get { return _show_answer; }
            set { _show_answer = value; }
        }

        bool _show_lesson;
        public bool SHOW_LESSON
        {
            get { return _show_lesson; }
            set { _show_lesson = value; }
        }

        bool _show_plan;
        public bool SHOW_PLAN
        {
            get { return _show_plan; }
            set { _show_plan = value; }
        }

        bool _autobid;
        public bool SHOW_AUTOBID
        {
            get { return _autobid; }
            set { _autobid = value; }
        }

        bool _showwalk;
        public bool SHOW_WALK
        {
            get { return _showwalk; }
            set { _showwalk = value; }
        }

        bool _showclaim;
        public bool SHOW_CLAIM
        {
            get { return _showclaim; }
            set { _showclaim = value; }
        }

        bool _playoutdeal;
        public bool Playoutdeal
        {
            get { return _playoutdeal; }
            set { _playoutdeal = value; }
        }

        /// <summary>
        /// Gates the nextscreen attribute; ScreenToLoad only matters while this is true.
        /// </summary>
        bool _nextscreen;
        public bool Nextscreen
        {
            get { return _nextscreen; }
            set { _nextscreen = value; }
        }

        string _screentoload;
        public string ScreenToLoad
        {
            get { return _screentoload; }
            set { _screentoload = value; }
        }

        string pointtoload;
        public string PointToLoad
        {
            get { return pointtoload; }
            set { pointtoload = value; }
        }

        List<object> _requiredcallplay;
        public List<object> RequiredCallPlay
        {
            get { return _requiredcallplay; }
            set { _requiredcallplay = value; }
        }

        /// <summary>
        /// Starts null; the step never creates a message itself.
        /// </summary>
        private BBMLMessage _bluemessagecenter;
        public BBMLMessage BlueBoxCenterMessage
        {
            get { return _bluemessagecenter; }
            set { _bluemessagecenter = value; }
        }

        string animation;
        public string Animation
        {
            get { return animation; }
            set { animation = value; }
        }

        /// <summary>
        /// Emits attributes in the order n, pause, timer, nextscreen, playoutdeal; numbers carry a
        /// trailing literal i and the screen name a trailing literal @, as in BBMLPoint.GetXml.
        /// Example: ID_InPoint 3, Duration 0, Nextscreen true and ScreenToLoad null give &lt;step
        /// n='3i' timer='0i' nextscreen='true'&gt; and a newline, then the closing tag with no
        /// table.
        /// </summary>
        public string GetXML()
        {
            StringBuilder xmlstring;

            xmlstring = new StringBuilder();

            xmlstring.Append(string.Format("<step n='{0}i'", ID_InPoint));
            if (WaitForNext)
                xmlstring.Append(" pause='true'");
            xmlstring.Append(string.Format(" timer='{0}i'", Duration));
            // A named screen wins over the bare true value; with Nextscreen false no attribute is
            // written even if ScreenToLoad is set.
            if (Nextscreen)
            {
                if (ScreenToLoad != null)
                    xmlstring.Append(string.Format(" nextscreen='{0}@'", ScreenToLoad));
                else
                    xmlstring.Append(" nextscreen='true'");
            }
            // Example: Playoutdeal true and EngineForwardSteps 4 add playoutdeal='4i'; with
            // Playoutdeal false the step count is dropped even if it is non-zero.
            if (Playoutdeal)
                xmlstring.Append(string.Format(" playoutdeal='{0}i'", EngineForwardSteps));
            xmlstring.Append(">\n");
            // A missing table is allowed and just leaves the step element without children, unlike
            // BbmlSteps in BBMLPoint, which must not be null.
            if (BbmlTable != null)
            {
                xmlstring.Append(BbmlTable.GetXML());
            }
            xmlstring.Append("</step>\\n");

            return xmlstring.ToString();
        }
    }
}
