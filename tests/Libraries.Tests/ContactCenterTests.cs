/*
 * Pins down the behaviour of the ContactCenter helpers through xUnit facts. The covered helpers
 * are: separated vectors of ids, strings and enums; the XML key/value dictionary; the
 * comma-separated id list; flag and enum parsing; deep cloning; the server time shift; annotation
 * suffixes; and XML serialization of annotations and key/value pairs. Each test builds its values
 * in memory. Only the time test changes process-wide state (the TZ variable and static TimeTools
 * fields), and it restores that state in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ContactCenter.Helpers;
using ContactCenter.Models.Shared;
using ContactCenter.Models.TalvavanObject.Enums;
using Xunit;

namespace Libraries.Tests
{
    public class ContactCenterTests
    {
        [Fact]
        public void VectorsOfIdsAndStringsRoundTripAndRejectInnerGaps()
        {
            Assert.Equal("1,2,3", TalvavanSerializerHelper.CreateXmlForTalvavanVectorOfIds(new long[] { 1, 2, 3 }, ','));
            Assert.Equal("", TalvavanSerializerHelper.CreateXmlForTalvavanVectorOfIds(null, ','));
            // Blank items at both ends are skipped, so " ,1,2, " gives [1, 2]. The next lines show
            // a string of separators alone giving an empty array, and an empty item between
            // numbers throwing FormatException.
            Assert.Equal(new long[] { 1, 2 }, TalvavanSerializerHelper.ParseXmlForTalvavanVectorOfIds(" ,1,2, ", ','));
            Assert.Empty(TalvavanSerializerHelper.ParseXmlForTalvavanVectorOfIds(";;", ';'));
            Assert.Throws<FormatException>(() => TalvavanSerializerHelper.ParseXmlForTalvavanVectorOfIds("1,,2", ','));

            Assert.Equal("a|b", TalvavanSerializerHelper.CreateXmlForTalvavanVectorOfStrings(new[] { "a", "b" }, '|'));
            // Unlike ids, strings keep an inner empty item while dropping the empty ends: "|a||b|"
            // gives a, "", b.
            Assert.Equal(new[] { "a", "", "b" }, TalvavanSerializerHelper.ParseXmlForTalvavanVectorOfStrings("|a||b|", '|'));
        }

        [Fact]
        public void VectorsOfEnumsUseTheirNumbersAndRejectWhatTheyCannotRead()
        {
            var sources = new List<AnnotationSource> { AnnotationSource.Auto, AnnotationSource.Edit };
            // Enums are written as their numbers: Auto and Edit become "1,3".
            Assert.Equal("1,3", TalvavanSerializerHelper.CreateXmlForTalvavanVectorOfEnums(sources, ','));
            // Parsing accepts numbers or names and ignores a trailing empty item, so "1,Edit,"
            // reads back as Auto, Edit.
            Assert.Equal(sources, TalvavanSerializerHelper.ParseXmlForTalvavanVectorOfEnums<AnnotationSource>("1,Edit,", ','));
            Assert.Throws<ArgumentException>(() => TalvavanSerializerHelper.CreateXmlForTalvavanVectorOfEnums(new List<int> { 1 }, ','));
            // A non-enum type throws when writing but parses to an empty list.
            Assert.Empty(TalvavanSerializerHelper.ParseXmlForTalvavanVectorOfEnums<int>("1,2", ','));
            Assert.Throws<ArgumentException>(() => TalvavanSerializerHelper.ParseXmlForTalvavanVectorOfEnums<AnnotationSource>("Auto,Unknown", ','));
            // An unknown name and a leading empty item both throw ArgumentException.
            Assert.Throws<ArgumentException>(() => TalvavanSerializerHelper.ParseXmlForTalvavanVectorOfEnums<AnnotationSource>(",Auto", ','));
        }

        [Fact]
        public void XmlDictionaryRoundTripsEscapedTextAndClearsOnBadEntries()
        {
            var xml = XmlHelper.GetAsXmlDict(new List<long> { 5, 7 }, new List<string> { "1,2", "say \"a  <b>\" & c \U0001F600" });
            // The expected text shows the escaping. Quotes, angle brackets and ampersands become
            // entities, and the second of two spaces becomes &#32;. The emoji becomes one numeric
            // reference to its code point, &#128512;, not a surrogate pair.
            Assert.Equal("<Dictionary><Entry Key=\"5\" Value=\"1,2\" /><Entry Key=\"7\" Value=\"say &quot;a &#32;&lt;b&gt;&quot; &amp; c &#128512;\" /></Dictionary>", xml);

            var keys = new List<long>();
            var values = new List<string>();
            Assert.True(XmlHelper.GetDictFromXml(ref xml, keys, values));
            Assert.Equal(new long[] { 5, 7 }, keys);
            Assert.Equal(new[] { "1,2", "say \"a  <b>\" & c \U0001F600" }, values);

            // Key and value lists of different lengths produce an empty string instead of a
            // document.
            Assert.Equal("", XmlHelper.GetAsXmlDict(new List<long> { 1 }, new List<string>()));

            // The second entry has no Value, which makes the parse fail.
            var bad = "<Dictionary><Entry Key=\"1\" Value=\"x\" /><Entry Key=\"2\" /></Dictionary>";
            keys = new List<long> { 9 };
            values = new List<string> { "earlier" };
            Assert.False(XmlHelper.GetDictFromXml(ref bad, keys, values));
            // A failed parse clears both lists, including what they held before the call.
            Assert.Empty(keys);
            Assert.Empty(values);

            var notANumber = "<Dictionary><Entry Key=\"x\" Value=\"1\" /></Dictionary>";
            // A key that is not a number also fails the parse.
            Assert.False(XmlHelper.GetDictFromXml(ref notANumber, keys, values));
        }

        [Fact]
        public void CommaSeparatedListOfIdsKeepsAListInOneString()
        {
            var list = new CommaSeparatedListOfIds<long>();
            list.SetFromList(new List<long> { 3, 4 });
            Assert.Equal("3,4", list.Ids);
            // Setting Ids directly with a trailing comma still reads back as [3, 4].
            list.Ids = "3,4,";
            Assert.Equal(new long[] { 3, 4 }, list.GetAsList());
            // A null list leaves an empty id list.
            list.SetFromList(null);
            Assert.Empty(list.GetAsList());
        }

        [Fact]
        public void UtilitiesParseFlagsAndEnumsAndCloneDeeply()
        {
            // ParseFlags keeps input order and duplicates and skips the unreadable "x".
            Assert.Equal(new List<AnnotationSource> { AnnotationSource.Auto, AnnotationSource.Script, AnnotationSource.Auto },
                Utilities.ParseFlags<AnnotationSource>("Auto, Script, x, Auto"));
            Assert.Equal(AnnotationSource.Edit, Utilities.ParseEnum("Edit", AnnotationSource.Manual));
            // An unknown name falls back to the default given.
            Assert.Equal(AnnotationSource.Manual, Utilities.ParseEnum("nope", AnnotationSource.Manual));

            var original = new List<List<long>> { new List<long> { 1 } };
            var clone = Utilities.DeepClone(original);
            // Adding to the cloned inner list must leave the original's inner list untouched,
            // which shows the clone copies nested lists too.
            clone[0].Add(2);
            Assert.Equal(new long[] { 1 }, original[0]);
            Assert.Equal(new long[] { 1, 2 }, clone[0]);
        }

        [Fact]
        public void TimeToolsShiftsByTheServerDifferenceOnceReceived()
        {
            string timeZone = Environment.GetEnvironmentVariable("TZ");
            try
            {
                // TZ is set and the cached zone data cleared so the local zone is read again.
                // Tokyo's offset is 9 × 3600 = 32400 seconds; the loop checks that the value stays
                // stable across repeated calls.
                Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
                TimeZoneInfo.ClearCachedData();
                for (int i = 0; i < 100; i++) Assert.Equal(32400, TimeTools.GetCurrentUTCOffsetLocal_system());
                TimeTools.m_nUTCShift_sec = 3600;
                // A shift that has not been marked as received has no effect, so the time stays
                // within 5 s of UtcNow.
                Assert.InRange((DateTime.UtcNow - TimeTools.GetCurrentTimeUTC()).TotalSeconds, -5, 5);
                TimeTools.m_bReceivedServerUTC = true;
                // Once marked as received, GetCurrentTimeUTC runs 3600 s behind UtcNow, and the
                // local offset becomes 32400 + 3600.
                Assert.InRange((DateTime.UtcNow - TimeTools.GetCurrentTimeUTC()).TotalSeconds, 3595, 3605);
                for (int i = 0; i < 100; i++) Assert.Equal(32400 + 3600, TimeTools.GetCurrentUTCOffsetLocal());
            }
            finally
            {
                // Restores the previous zone and the static TimeTools state so other tests see the
                // defaults.
                Environment.SetEnvironmentVariable("TZ", timeZone);
                TimeZoneInfo.ClearCachedData();
                TimeTools.m_bReceivedServerUTC = false;
                TimeTools.m_nUTCShift_sec = 0;
            }
        }

        [Fact]
        public void AnnotationSuffixFollowsSourceOrderAndKeepsOnlyTheFileName()
        {
            var suffix = Annotation.GetSuffixForSources(new List<AnnotationSource> { AnnotationSource.Auto, AnnotationSource.Manual, AnnotationSource.Auto });
            // Each source appears once, and Manual's part comes before Auto's even though Auto was
            // listed first.
            Assert.Equal("-Man-Auto", suffix);
            // The directory is dropped, and the suffix goes between the file name and its
            // extension.
            Assert.Equal("call-Man-Auto.wav", Annotation.AppendSuffixToFile(Path.Combine("rec", "call.wav"), suffix));
        }

        [Fact]
        public void AnnotationSerializesToXmlAttributes()
        {
            var annotation = new Annotation { Id = 1, CallId = 5, RecordingId = 9, Source = AnnotationSource.Script, Value = 0.5 };
            var serializer = new XmlSerializer(typeof(Annotation));
            var writer = new StringWriter();
            serializer.Serialize(writer, annotation);
            var xml = writer.ToString();
            // RecordingId is written as the ConversationId attribute, and the enums are written by
            // name. OccurenceType was never set and is written as None.
            Assert.Contains("ConversationId=\"9\"", xml);
            Assert.Contains("Source=\"Script\"", xml);
            Assert.Contains("OccurenceType=\"None\"", xml);

            var read = (Annotation)serializer.Deserialize(new StringReader(xml));
            Assert.Equal(9, read.RecordingId);
            Assert.Equal(AnnotationSource.Script, read.Source);
            Assert.Equal(0.5, read.Value);
        }

        /// <summary>
        /// A complex value type used to show that the value is serialized as a child element.
        /// </summary>
        public class Option
        {
            public string Text { get; set; }
        }

        [Fact]
        public void KeyValuePairsWriteTheirValueAsAttributeOrElement()
        {
            var plain = Serialize(new TalvavanKeyValuePair<string, int> { Key = "k", Value = 3 });
            Assert.Contains("<TalvavanKeyValuePair", plain);
            // The plain pair writes both Key and Value as attributes of the root element.
            Assert.Contains("Key=\"k\" Value=\"3\"", plain);

            var complex = Serialize(new TalvavanKeyValuePairComplexValue<string, Option> { Key = "k", Value = new Option { Text = "t" } });
            Assert.Contains("Key=\"k\"", complex);
            // The complex pair keeps Key as an attribute but writes Value as an element containing
            // the object's own elements, and it reads back.
            Assert.Contains("<Value>", complex);
            Assert.Contains("<Text>t</Text>", complex);
            var read = (TalvavanKeyValuePairComplexValue<string, Option>)new XmlSerializer(typeof(TalvavanKeyValuePairComplexValue<string, Option>)).Deserialize(new StringReader(complex));
            Assert.Equal("t", read.Value.Text);
        }

        private static string Serialize<T>(T value)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, value);
            return writer.ToString();
        }
    }
}
