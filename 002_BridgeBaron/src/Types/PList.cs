using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Linq;

namespace BridgeBaron.Types
{
    /// <summary>
    /// An XML property list whose root is a dict. Values are string, int (long when too large),
    /// double, bool, DateTime, byte[], List&lt;object&gt; for an array and PList for a dict. A
    /// pack:// path is read from the program's resources, any other path from disk; a missing
    /// file throws.
    /// </summary>
    public class PList : Dictionary<string, dynamic>
    {
        public PList()
        {
        }

        public PList(string file)
        {
            Stream stream = file.StartsWith("pack://", StringComparison.OrdinalIgnoreCase)
                ? Application.GetResourceStream(new Uri(file)).Stream
                : File.OpenRead(file);
            using (stream)
            using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                XElement dict = XDocument.Load(reader).Root.Elements("dict").First();
                Fill(this, dict);
            }
        }

        private static void Fill(PList plist, XElement dict)
        {
            XElement[] items = dict.Elements().ToArray();
            for (int i = 0; i + 1 < items.Length; i += 2)
                plist[items[i].Value] = Parse(items[i + 1]);
        }

        private static object Parse(XElement value)
        {
            switch (value.Name.LocalName)
            {
                case "dict":
                    PList dict = new PList();
                    Fill(dict, value);
                    return dict;
                case "array":
                    return value.Elements().Select(Parse).ToList();
                case "integer":
                    long number = long.Parse(value.Value, CultureInfo.InvariantCulture);
                    return number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : number;
                case "real":
                    return double.Parse(value.Value, CultureInfo.InvariantCulture);
                case "true":
                    return true;
                case "false":
                    return false;
                case "date":
                    return DateTime.Parse(value.Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                case "data":
                    return Convert.FromBase64String(value.Value);
                default:
                    return value.Value;
            }
        }
    }
}
