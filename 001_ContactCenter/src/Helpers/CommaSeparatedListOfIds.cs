/*
 * Holds a list of T as one comma-joined string in Ids, the only serialized member; SetFromList
 * writes that string and GetAsList reads it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace ContactCenter.Helpers
{
    [DataContract]
    public class CommaSeparatedListOfIds<T>
    {
        [XmlAttribute("Ids"), DataMember()]
        public string Ids { get; set; }

        public List<T> GetAsList()
        {
            if (string.IsNullOrEmpty(Ids))
                return new List<T>();

            // Only a trailing comma is dropped, so "1,2," gives [1,2]; a piece that
            // Convert.ChangeType can't turn into T throws.
            return Ids
                .TrimEnd(',')
                .Split(',')
                .Select(curItem => (T)Convert.ChangeType(curItem, typeof(T)))
                .ToList();
        }

        public void SetFromList(List<T> lstToUse)
        {
            if (null == lstToUse)
            {
                Ids = string.Empty;
                return;
            }
            Ids = string.Join(",", lstToUse.Select(x => x.ToString()).ToArray());
        }

    }

}
