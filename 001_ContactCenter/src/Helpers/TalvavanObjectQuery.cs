/*
 * Bundles an Ids array, a string array named Properties and a BaseSettings object as settable
 * properties, with no logic.
 */
using System.Xml.Serialization;
using ContactCenter.Models.TalvavanObject;
using ContactCenter.Models.Shared;

namespace ContactCenter.Helpers
{
    public class TalvavanObjectQuery
    {
        #region Properties
        public long[] Ids { get; set; }
        public string[] Properties { get; set; }
        public BaseSettings Settings { get; set; }
        #endregion

    }

}
