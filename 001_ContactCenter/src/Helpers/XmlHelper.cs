/*
 * Writes two equally sized collections as a <Dictionary> of <Entry Key Value/> elements, pairing
 * items by enumeration order, and reads such XML back into collections the caller supplies.
 * Writing escapes each key and value with MakeXMLProof; reading lets XmlReader decode the
 * references and uses Convert.ChangeType to rebuild T and Y. On any read failure both target
 * collections are cleared and false is returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using ContactCenter.Models.TalvavanObject.Enums;

namespace ContactCenter.Helpers
{
	/// <summary>
	/// XML helper methods.
	/// </summary>
	public class XmlHelper  
	{
        #region static functions
        public static string GetAsXmlDict<T, Y>(ICollection<T> colA, ICollection<Y> colB)
        {
            // Mismatched counts give an empty string, not partial XML.
            if (colA.Count != colB.Count)
                return ("");

            var strRes = ("<Dictionary>");
            var i = colA.GetEnumerator();
            var j = colB.GetEnumerator();
            while (i.MoveNext() && j.MoveNext())
            {
                // Each pair is escaped separately, so key 1 and value "a<b" give <Entry Key="1"
                // Value="a&lt;b" />.
                strRes +=
                    (string.Format(
                        "<Entry Key=\"{0}\" Value=\"{1}\" />", MakeXMLProof(i.Current.ToString()),
                        MakeXMLProof(j.Current.ToString())));
            }
            strRes += ("</Dictionary>");


            return strRes;
        }

        public static bool GetDictFromXml<T, Y>(ref string strXml, ICollection<T> colA, ICollection<Y> colB)
        {
            if (string.IsNullOrWhiteSpace(strXml))
                return false;

            try
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(strXml)))
                {
                    int i = 0;
                    // ReadToFollowing finds every Entry element wherever it sits, and the
                    // attribute names below are matched ignoring case.
                    while (reader.ReadToFollowing("Entry"))
                    {
                        // i counts the Key and Value attributes of the current entry; fewer than
                        // two raises InvalidDataException, which the catch below turns into a
                        // false result.
                        i = 0;
                        while (reader.MoveToNextAttribute())
                        {
                            if (string.Compare(reader.Name, "Key", true) == 0)
                            {
                                var t = (T)Convert.ChangeType(reader.Value, typeof(T));
                                colA.Add(t);
                                i++;
                            }
                            else if (string.Compare(reader.Name, "Value", true) == 0)
                            {
                                var y = (Y)Convert.ChangeType(reader.Value, typeof(Y));
                                colB.Add(y);
                                i++;
                            }
                        }
                        if (i < 2)
                            throw new InvalidDataException();
                    }
                }
            }
            catch (Exception )
            {
                // Clear empties the whole collections, so items the caller put in them before the
                // call are lost too, along with entries read before the failure.
                colA.Clear();
                colB.Clear();
                return false;
            }
            return true;
        }
        #endregion


        #region XML escaping helpers

        // Replaces all unallowed characters in the string with the HTML syntax of the character, for instance '"' turns into "&quot;".
        // Also, a space character must be replaced if there are two or more in a row and removing the first character would alter the result.
        private static string MakeXMLProof(string strString)
        {
            string strRes = "";
            for (int i = 0; i < strString.Length; i++)
            {
                char ch = strString[i];
                // Characters above 255 skip the switch; a surrogate pair such as U+1F600 becomes
                // the single reference "&#128512;" and i moves past its low half.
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
                            strRes +=  "&gt;";
                            break;
                        case '&':   // Ampersand
                            strRes +=  "&amp;";
                            break;
                        case ' ':   // Space
                            if (i > 0)
                            {
                                // Within a run of spaces only the first stays literal: "a  b"
                                // becomes "a &#32;b", which XmlReader reads back as two spaces.
                                if (strString[i - 1] == ' ')   // Make sure not to trim leading spaces even possible
                                    strRes +=  "&#32;";
                                else
                                    strRes +=  " ";
                            }
                            else
                                strRes +=  " ";
                            break;
                        default:
                            // Characters from '!' to 'z' stay literal; '{' to '~', control
                            // characters and Latin-1 letters become decimal references, so 'é'
                            // gives "&#233;".
                            if ((ch >= '!') && (ch <= 'z'))
                                strRes += ch.ToString();
                            else
                                strRes += string.Format("&#{0};", (int)ch);

                            break;
                    }
                }
                else if (char.IsSurrogatePair(strString, i))    // One reference for the whole character, as XML allows no halves
                    strRes += string.Format("&#{0};", char.ConvertToUtf32(ch, strString[++i]));
                else
                    strRes += string.Format("&#{0};", (int)ch);
            }
            return strRes;
        }

        /// <summary>
        /// Reverses the escaping by copying text between entities and decoding each one up to the
        /// next ';'. Only "quot" ignores case, unknown names are dropped, and numbers above 65535
        /// become a surrogate pair through ConvertFromUtf32, so "&amp;#128512;" reads back as one
        /// character.
        /// </summary>
        private static string ReadXMLProof(string strString)
        {
            string strRes = "";
            int ix = 0;
            int ix0 = 0;
            while ((ix = strString.IndexOf('&', ix)) != -1)
            {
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
                        strRes += nCharNum > char.MaxValue ? char.ConvertFromUtf32((int)nCharNum) : ((char)nCharNum).ToString();
                }

                ix = iy + 1;
                ix0 = ix;
            }

            // Appends the text after the last ';', or the whole string when it holds no '&'.
            ix = strString.Length - 1;
            if (ix >= ix0)
                strRes +=  strString.Substring(ix0, ix - ix0 + 1);

            return strRes;
        }
        #endregion
    }
}
