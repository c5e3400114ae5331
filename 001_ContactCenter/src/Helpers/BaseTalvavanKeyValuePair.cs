using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace ContactCenter.Helpers
{
    /// <summary>
    /// All variants share this root name, so the XML looks alike whichever subclass is used.
    /// </summary>
    [DataContract]
    [XmlRoot(ElementName = "TalvavanKeyValuePair")]
    public abstract class BaseTalvavanKeyValuePair<K, V>
    {
        [DataMember] [XmlAttribute("Key")] public K Key { get; set; }
        [DataMember] [XmlIgnore] public V Value { get; set; } //the xml sends the option back in an element called "Value", not an attribute (xs:any My_Value0...n), so we need to serialize it as an element. We can serialize just the actual value as an attribute though. That's what the next code sections do.
    }

    /// <summary>
    /// For complex values: Value is written as a child element named Value.
    /// </summary>
    [XmlRoot(ElementName = "TalvavanKeyValuePair")]
    public class TalvavanKeyValuePairComplexValue<K,V> : BaseTalvavanKeyValuePair<K,V>
    {
        //properties
        [IgnoreDataMember] [XmlElement("Value")] public V ValueAsElement { get { return this.Value; } set { this.Value = value; } }
    }

    /// <summary>
    /// For IConvertible values: Value is written as a Value attribute beside Key.
    /// </summary>
    [XmlRoot(ElementName = "TalvavanKeyValuePair")]
    public class TalvavanKeyValuePair<K, V> : BaseTalvavanKeyValuePair<K, V> where V : System.IConvertible
    {
        //properties
        [IgnoreDataMember] [XmlAttribute("Value")] public V ValueAsAttribute { get { return this.Value; } set { this.Value = value; } }
    }
}
