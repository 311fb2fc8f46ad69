/*
 * Declares an entity whose read-only name serializes as an XML attribute.
 */
using System.Xml.Serialization;

public interface NamedEntity
{
    [XmlAttribute]
    string name { get; }
}
