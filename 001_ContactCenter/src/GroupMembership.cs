/*
 * Holds one agent's group membership record as a plain data type whose properties serialize as XML
 * attributes of the same names.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace ContactCenter
{
    public class GroupMembership
    {
        [DataMember] [XmlAttribute("AgentId")] public Int64 AgentId { get; set; }
        /// <summary>
        /// Deleted and Active are separate flags; nothing in this type ties one to the other.
        /// </summary>
        [DataMember] [XmlAttribute("Deleted")] public bool Deleted { get; set; }
        [DataMember] [XmlAttribute("Id")] public Int64 Id { get; set; }
        [DataMember] [XmlAttribute("Active")] public bool Active { get; set; }
    }
}
