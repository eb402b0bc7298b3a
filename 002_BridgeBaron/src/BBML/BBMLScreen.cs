/*
 * Holds one screen's identifiers, text, points and answers, and turns it into a screen markup
 * string. The constructor leaves BbmlPoints null, so it must be assigned before GetXML, whose loop
 * would otherwise throw.
 */
using System.Collections.Generic;
using System.Text;

namespace BridgeBaron.BBML
{
    public class BBMLScreen
    {
        public int IdInTopic;

        public int UID;

        public List<object> Answers;

        public List<BBMLPoint> BbmlPoints;

        public int FirstPointUID;

        public string HtmlText;

        public int LastPointUID;

        public string Name;

        public Dictionary<object, object> NamedPoints;

        public int TopicUID;

        public BBMLScreen()
        {
            HtmlText = null;
            NamedPoints = new Dictionary<object, object>(0);
            Answers = null;

            LastPointUID = 0;
            Name = null;
        }


        public string GetXML()
        {
            var out1 = new StringBuilder();
            // For IdInTopic 3 and Name "Deal" the opening reads <screen n='3i' name='Deal@'>, and
            // each point's own markup then follows in list order.
            out1.Append(string.Format("<screen n='{0}i'", IdInTopic));
            if (Name != null) out1.Append(string.Format(" name='{0}@'", Name));

            out1.Append(">\n");
            foreach (var p in BbmlPoints) out1.Append(p.GetXml());
            out1.Append("</screen>\\n");
            return out1.ToString();
        }
    }
}
