/*
 * Models a declarer's play plan as a list of titled, coloured sections, each holding items with
 * titles, values, check marks and focus, active and next-section flags. The plan's methods answer
 * count, title, colour and item lookups by section index or by an IndexPath's Section and Row, so
 * a caller can walk the plan section by section and row by row.
 */
using System.Collections.Generic;

namespace BridgeBaron.Models
{
    public class BBMLPlayPlan
    {
        private int _uid;
        public int UID
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _declarer;
        public string Declarer
        {
            get { return _declarer; }
            set { _declarer = value; }
        }

        private string _contract;
        public string Contract
        {
            get { return _contract; }
            set { _contract = value; }
        }

        private List<BBMLPlayPlanSection> _sections;
        public List<BBMLPlayPlanSection> Sections
        {
            get { return _sections; }
            set { _sections = value; }
        }

        private bool _active = false;
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        /// <summary>
        /// Starts with a fixed heading, no declarer or contract, inactive, and an empty section
        /// list (capacity 1, count 0), so NumberOfSections returns 0 until sections are added.
        /// </summary>
        public BBMLPlayPlan()
        {
            Title = "DECLARER'S PLAN — ABC'S";
            Declarer = null;
            Contract = null;
            Active = false;
            Sections = new List<BBMLPlayPlanSection>(1);
        }

        /// <summary>
        /// Indexes Sections directly: a section outside 0..Count-1 throws
        /// ArgumentOutOfRangeException, and a section whose Items was set to null throws
        /// NullReferenceException. The same bounds rule holds for TitleOfSection, BgColorOFSection
        /// and ItemAtIndexPath.
        /// </summary>
        public int NumberOfItemsInSection(int section)
        {
            int rc = 0;
            rc = Sections[section].Items.Count;
            return rc;
        }

        public string TitleOfSection(int section)
        {
            return Sections[section].Title;
        }

        public string BgColorOFSection(int section)
        {
            return Sections[section].Bgcolor;
        }

        /// <summary>
        /// Section picks the section and Row the item within it; for example Section 1, Row 0
        /// returns the first item of the second section, and either index out of range throws.
        /// </summary>
        public BBMLPlayPlanItem ItemAtIndexPath(IndexPath indexPath)
        {
            return Sections[indexPath.Section].Items[indexPath.Row];
        }

        public int NumberOfSections()
        {
            return Sections.Count;
        }
    }

    public class BBMLPlayPlanItem
    {
        /// <summary>
        /// Every reference member except Title is set to null explicitly and every flag to false;
        /// Title keeps its default null, so an item has no values or check marks until they are
        /// assigned.
        /// </summary>
        public BBMLPlayPlanItem()
        {
            StrValues = null;
            Identifier = null;
            Bgcolor = null;
            CheckMarks = null;
            OnFocus = false;
            Active = false;
            NextSection = false;
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private List<object> _strvalues;
        public List<object> StrValues
        {
            get { return _strvalues; }
            set { _strvalues = value; }
        }

        private string _identifier;
        public string Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        private string _bgcolor;
        public string Bgcolor
        {
            get { return _bgcolor; }
            set { _bgcolor = value; }
        }

        private List<object> _checkmarks;
        public List<object> CheckMarks
        {
            get { return _checkmarks; }
            set { _checkmarks = value; }
        }

        private bool _onfocus = false;
        public bool OnFocus
        {
            get { return _onfocus; }
            set { _onfocus = value; }
        }

        private bool _active = false;
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        private bool _nextsection = false;
        public bool NextSection
        {
            get { return _nextsection; }
            set { _nextsection = value; }
        }
    }

    public class BBMLPlayPlanSection
    {
        /// <summary>
        /// Items starts as an empty list rather than null, so a new section reports 0 items instead
        /// of throwing.
        /// </summary>
        public BBMLPlayPlanSection()
        {
            Title = null;
            Items = new List<BBMLPlayPlanItem>(1);
            Bgcolor = null;
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private List<BBMLPlayPlanItem> _items;
        public List<BBMLPlayPlanItem> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        private string _bgcolor;
        public string Bgcolor
        {
            get { return _bgcolor; }
            set { _bgcolor = value; }
        }
    }
}
