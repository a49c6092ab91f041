/*
 * Wraps a string so XmlSerializer writes it as a CDATA section, and converts implicitly to and
 * from string while keeping null as null. On reading it accepts an empty element, plain text or
 * CDATA.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    public sealed class CDataWrapper : IXmlSerializable
    {
        public string Value { get; set; }

        public static implicit operator string(CDataWrapper value)
        {
            return value != null ? value.Value : null;
        }

        public static implicit operator CDataWrapper(string value)
        {
            return value != null ? new CDataWrapper { Value = value } : null;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            // Null and empty both produce an empty element, which ReadXml turns into string.Empty,
            // so a null Value comes back as empty rather than null.
            if (!string.IsNullOrEmpty(Value))
            {
                writer.WriteCData(Value);
            }
        }

        public void ReadXml(XmlReader reader)
        {
            // Each case reads past the whole element, end tag included, so the serializer goes
            // on with the next sibling.
            if (reader.IsEmptyElement)
            {
                Value = string.Empty;
                reader.Read();
                return;
            }
            reader.Read();
            switch (reader.NodeType)
            {
                case XmlNodeType.Text:
                case XmlNodeType.CDATA:
                    Value = reader.ReadContentAsString();
                    reader.ReadEndElement();
                    return;
                case XmlNodeType.EndElement:
                    Value = string.Empty;
                    reader.ReadEndElement();
                    return;
            }
            // Reached when the first node inside the element is not text, CDATA or the end tag,
            // for example a child element.
            throw new System.InvalidOperationException("Expected text cdata");
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
