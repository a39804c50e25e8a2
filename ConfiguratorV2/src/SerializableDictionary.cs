/*
 * Lets XmlSerializer read and write a dictionary as a list of item elements, each with key and
 * value children whose content is serialized by XmlSerializer for TKey and TValue. WriteXml writes
 * only the items inside the wrapper element the caller opened. ReadXml consumes the whole wrapper,
 * including its end tag.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;

[XmlRootAttribute("dictionary")]
public class SerializableDictionary<TKey, TValue>
: Dictionary<TKey, TValue>, IXmlSerializable
{
  public XmlSchema GetSchema() { return (null); }

  public void ReadXml(XmlReader reader)
  {
    XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
    XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

    // An empty wrapper such as <dictionary/> has no end tag, so after Read there is nothing left
    // to consume.
    bool wasEmpty = reader.IsEmptyElement;
    reader.Read();

    if (wasEmpty)
      return;

    // MoveToContent skips whitespace between items, so the loop stops at the wrapper's end tag.
    while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
    {
      reader.ReadStartElement("item");

      reader.ReadStartElement("key");
      TKey key = (TKey)keySerializer.Deserialize(reader);
      reader.ReadEndElement();

      reader.ReadStartElement("value");
      TValue value = (TValue)valueSerializer.Deserialize(reader);
      reader.ReadEndElement();

      // Dictionary.Add throws on a duplicate key in the XML.
      this.Add(key, value);

      reader.ReadEndElement();
      reader.MoveToContent();
    }
    // Leaves the reader after the wrapper, as callers of IXmlSerializable expect.
    reader.ReadEndElement();
  }

  public void WriteXml(XmlWriter writer)
  {
    XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
    XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

    foreach (TKey key in this.Keys)
    {
      writer.WriteStartElement("item");

      writer.WriteStartElement("key");
      keySerializer.Serialize(writer, key);
      writer.WriteEndElement();
      writer.WriteStartElement("value");

      TValue value = this[key];
      valueSerializer.Serialize(writer, value);
      writer.WriteEndElement();

      writer.WriteEndElement();
    }
  }
}
