/*
 * Stores a field-name map as a "Fields" XML element: each key becomes a child element's name and
 * its value that element's text, and ReadFromXML rebuilds the map from such an element.
 */
using System.Xml;
using System.Collections.Specialized;

namespace WashGUI_ArcMap10
{
    public class FieldNameCollection : NameValueCollection
    {
        public void WriteToXML(XmlTextWriter xw)
        {
            xw.WriteStartElement("Fields");
            for (int i = 0; i < this.Count; i++)
            {
                // Each key is used as an element name, so it must be a valid XML name.
                xw.WriteElementString(this.GetKey(i), this[i]);
            }
            xw.WriteEndElement();
        }
        public void ReadFromXML(XmlReader xr)
        {
            //Load frag (Field) Name Collection
            if (xr.IsEmptyElement)
            {
                xr.ReadElementString();
            }
            else
            {
                xr.ReadStartElement("Fields");
                while (xr.IsStartElement())
                {
                    string key = xr.Name;
                    string value = xr.ReadElementString();
                    this.Add(key, value);
                }
                xr.ReadEndElement();
            }
        }
    }
}
