/*
 * Provides the id, name, description, deletion flag and creation and modification times that
 * Annotation inherits, each mapped to an XML attribute.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ContactCenter.Models.TalvavanObject.Enums;

namespace ContactCenter.Models.Shared
{
    /// <summary>
    /// Base object that all other helper classes derive from
    /// </summary>
    [DataContract]
    public class BaseObject
    {
        #region Properties
        [XmlAttribute("Id"), DataMember]
        public long Id { get; set; }

        [XmlAttribute("Name"), DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Without DataMember, Deleted is left out by DataContractSerializer while XmlSerializer
        /// still writes it.
        /// </summary>
        [XmlAttribute("Deleted")]
        public bool Deleted { get; set; }

        [XmlAttribute("Description"), DataMember]
        public string Description { get; set; }

        [XmlAttribute("DateCreated"), DataMember]
        public DateTime DateCreated { get; set; }

        [XmlAttribute("DateModified"), DataMember]
        public DateTime DateModified { get; set; }
        #endregion

    }
}
