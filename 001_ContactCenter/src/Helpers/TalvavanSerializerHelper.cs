/*
 * Joins arrays of longs, strings and enums into separator-delimited strings and parses such
 * strings back, and adds private helpers that escape text for XML and undo that escaping. A null
 * input to a Create method gives an empty string, which the matching Parse method reads back as an
 * empty result; enums are written as their integer values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ContactCenter.Helpers
{
    public static class TalvavanSerializerHelper
    {        
        #region static functions
        // used for passing index vectors like channelId and segmentStartIndex
        public static string CreateXmlForTalvavanVectorOfIds(long[] arrIds, char separator)
        {
            if (arrIds == null)
                return "";
            
            return string.Join(separator.ToString(), arrIds);
        }

        public static long[] ParseXmlForTalvavanVectorOfIds(string xmlToParse, char separator)
        {
            var arrRes = new long[] { };

            // Whitespace and separators at both ends are stripped, so " ;1;2; " with ';' gives
            // [1,2]; an empty inner piece, as in "1;;2", reaches long.Parse and throws
            // FormatException, and a null string throws at Trim.
            xmlToParse = xmlToParse.Trim().TrimStart(separator).TrimEnd(separator);

            if (!string.IsNullOrEmpty(xmlToParse))
            {
                arrRes = xmlToParse.Split(separator).Select(long.Parse).ToArray();
            }

            return arrRes;
        }

        // used for passing vector of strings like phrase list
        public static string CreateXmlForTalvavanVectorOfStrings(string[] arrStrs, char separator)
        {
            if (arrStrs == null)
                return "";

            return string.Join(separator.ToString(), arrStrs);
        }

        public static string[] ParseXmlForTalvavanVectorOfStrings(string xmlToParse, char separator)
        {
            var arrRes = new string[]{};

            // Empty inner pieces are kept here, so "a;;b" gives ["a","","b"].
            xmlToParse = xmlToParse.Trim().TrimStart(separator).TrimEnd(separator);

            if (!string.IsNullOrEmpty(xmlToParse))
            {
                arrRes = xmlToParse.Split(separator).ToArray(); 
            }

            return arrRes;
        }

        public static List<T> ParseXmlForTalvavanVectorOfEnums<T>(string xmlToParse, char separator)
        {
            // Null, empty or a non-enum T gives an empty list rather than the exception the Create
            // method throws; only trailing separators are trimmed, and Enum.Parse accepts member
            // names or numbers and matches case.
            if (string.IsNullOrEmpty(xmlToParse) || !typeof(T).IsEnum)
                return new List<T>();

            return xmlToParse
                .TrimEnd(separator)
                .Split(separator)
                .Select(curItem => (T) Enum.Parse(typeof (T), curItem))
                .ToList();
        }

        public static string CreateXmlForTalvavanVectorOfEnums<T>(List<T> lstEnums, char separator)
        {
            Type enumType = typeof(T);
            if (!enumType.IsEnum)
                throw new ArgumentException("T must be an enumerated type");
            
            if (lstEnums == null)
                return "";

            // Each item goes back through Enum.Parse and is cast to int, so a member with value 2
            // is written as "2"; the cast succeeds only when the enum's underlying type is int.
            return string.Join(separator.ToString(), lstEnums.Select(i => (int) Enum.Parse(enumType, i.ToString())));
        }
        #endregion

        #region XML escaping helpers
        /// <summary>
        /// Escapes one character at a time: the four markup characters become named entities, '!'
        /// to 'z' stay literal, and other characters apart from space, such as '{', control
        /// characters or 'é', become decimal references like "&amp;#233;".
        /// </summary>
        private static string MakeXMLProof(string strString)
        {
            string strRes = "";
            for (int i = 0; i < strString.Length; i++)
            {
                char ch = strString[i];
                // Characters above 255 skip the switch and each UTF-16 code unit gets its own
                // reference, so a character outside the Basic Multilingual Plane becomes two
                // references.
                if (ch < 256)
                {
                    switch (ch)
                    {
                        case '\"':  // Double quote
                            strRes += "&quot;";
                            break;
                        case '<':   // Less Than
                            strRes += "&lt;";
                            break;
                        case '>':   // Greater Than
                            strRes += "&gt;";
                            break;
                        case '&':   // Ampersand
                            strRes += "&amp;";
                            break;
                        case ' ':   // Space
                            // Only a space that follows another space becomes "&#160;", so "a  b"
                            // becomes "a &#160;b"; a run of spaces keeps its first one literal.
                            if (i > 0)
                            {
                                if (strString[i - 1] == ' ')   // Make sure not to trim leading spaces even possible
                                    strRes += "&#160;";
                                else
                                    strRes += " ";
                            }
                            else
                                strRes += " ";
                            break;
                        default:
                            if (ch >= '!' && ch <= 'z')
                                strRes += ch.ToString();
                            else
                                strRes += string.Format("&#{0};", (int)ch);

                            break;
                    }
                }
                else
                    strRes += string.Format("&#{0};", (int)ch);
            }
            return strRes;
        }

        /// <summary>
        /// Copies text up to each '&amp;' and decodes the entity ending at the next ';'; only
        /// "quot" ignores case, "#160" returns a plain space, other "#N" become (char)N keeping the
        /// low 16 bits, and unknown entities are dropped.
        /// </summary>
        private static string ReadXMLProof(string strString)
        {
            string strRes = "";
            int ix = 0;
            int ix0 = 0;

            while ((ix = strString.IndexOf('&', ix)) != -1)
            {
                // An '&' with no later ';' leaves iy at -1, and the Substring call then throws.
                int iy = strString.IndexOf(';', ix);
                string strValue = strString.Substring(ix + 1, iy - ix - 1);
                strRes += strString.Substring(ix0, ix - ix0);
                if (string.Compare(strValue, "quot", true) == 0)
                    strRes += "\"";
                else if (string.Compare(strValue, "lt") == 0)
                    strRes += "<";
                else if (string.Compare(strValue, "gt") == 0)
                    strRes += ">";
                else if (string.Compare(strValue, "amp") == 0)
                    strRes += "&";
                else if (string.Compare(strValue, "#160") == 0)
                    strRes += " ";
                else if (strValue[0] == '#')    // Number
                {
                    strValue = strValue.Substring(1);
                    long nCharNum;
                    if (long.TryParse(strValue, out nCharNum))
                        strRes += ((char)nCharNum).ToString();
                }

                ix = iy + 1;
                ix0 = ix;
            }

            // Copies the text after the last entity, so "a&lt;b" yields "a", "<", then "b".
            ix = strString.Length - 1;
            if (ix >= ix0)
                strRes += strString.Substring(ix0, ix - ix0 + 1);

            return strRes;
        }

        
        #endregion

    }
}
