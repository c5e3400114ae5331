/*
 * Declares the AnnotationType classification and the Annotation record, a BaseObject whose members
 * serialize as XML attributes and data-contract members. Its static helpers turn a set of
 * AnnotationSource values into a file-name suffix and insert that suffix before a file's
 * extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ContactCenter.Models.TalvavanObject.Enums;
using ContactCenter.Helpers;
using ContactCenter.Models;
using ContactCenter.Models.TalvavanObject;

namespace ContactCenter.Models.Shared
{
    #region AnnotationType
    /// <summary>
    /// Defines classification of annotation
    /// </summary>
    public enum AnnotationType
    {
        None,
        User,
        KeywordGroup
    }
    #endregion
    /// <summary>
    /// Represents an annotation (event)
    /// </summary>
    [DataContract]
    public class Annotation : BaseObject
    {
        #region Properties
        [XmlAttribute("CallId"), DataMember]
        public long CallId { get; set; }
        /// <summary>
        /// The XML attribute is named ConversationId while the data-contract member keeps the name
        /// RecordingId, so the two formats use different names for this value.
        /// </summary>
        [XmlAttribute("ConversationId"), DataMember]
        public long RecordingId { get; set; }

        [XmlAttribute("Source"), DataMember]
        public AnnotationSource Source { get; set; }

        [XmlAttribute("Type"), DataMember]
        public AnnotationType Type { get; set; }

        [XmlAttribute("CreatedBy"), DataMember]
        public long CreatedBy { get; set; }

        [XmlAttribute("ModifiedBy"), DataMember]
        public long ModifiedBy { get; set; }

        [XmlAttribute("ChannelId"), DataMember]
        public long ChannelId { get; set; }

        [XmlAttribute("StartTime"), DataMember]
        public DateTime StartTime { get; set; }
        [XmlAttribute("EndTime"), DataMember]
        public DateTime EndTime { get; set; }

        [XmlAttribute("Processed"), DataMember]
        public bool Processed;

        [XmlAttribute("OccurenceType"), DataMember]
        public SpeechConstants.OccurenceType OccurenceType;

        [XmlAttribute("ExcludedByWorkflow"), DataMember]
        public bool ExcludedByWorkflow;

        [XmlAttribute("Value"), DataMember]
        public double Value;

        [XmlAttribute("SpeechJobId"), DataMember]
        public long SpeechJobId { get; set; }
        [XmlAttribute("JobInstanceId"), DataMember]
        public long JobInstanceId { get; set; }
        [XmlAttribute("KeywordGroupId"), DataMember]
        public long KeywordGroupId { get; set; }

        #endregion

        /// <summary>
        /// Maps the four listed sources to short prefixes; any other value gives an empty string.
        /// </summary>
        public static string GetSourcePrefix(AnnotationSource src)
        {
            switch (src)
            {
                case AnnotationSource.Manual: return "Man";
                case AnnotationSource.Auto: return "Auto";
                case AnnotationSource.Script: return "Script";
                case AnnotationSource.Edit: return "Edit";
            }
            return "";
        }

        public static string GetSuffixForSources(List<AnnotationSource> lstSources)
        { // add suffix to the file names
            // Finds the largest numeric value in AnnotationSource so the loop below checks every
            // value from 0 up to it; negative values are never checked.
            int nMaxEnumVal = 0;
            foreach (var item in Enum.GetValues(typeof(AnnotationSource)))
            {
                if ((int)item > nMaxEnumVal)
                    nMaxEnumVal = (int)item;
            }

            var strRes = "";
            // Walking values in order makes the suffix follow enum order rather than list order
            // and lists a repeated source once, so Manual and Script give "-Man-Script" when
            // Manual's value is lower; a present value with no prefix adds a bare "-".
            for (int nIndex = 0; nIndex <= nMaxEnumVal; nIndex++)
            {
                var src = (AnnotationSource)nIndex;
                if (lstSources.Exists((item) => ((int)item) == nIndex))
                    strRes += "-" + Annotation.GetSourcePrefix(src);
            }

            return strRes;
        }

        /// <summary>
        /// Any directory part is dropped, so "dir/call.wav" with "-Man" gives "call-Man.wav".
        /// </summary>
        public static string AppendSuffixToFile(string strFileName, string strSuffix)
        {
            return Path.GetFileNameWithoutExtension(strFileName) + strSuffix + Path.GetExtension(strFileName);
        }

    }
}
