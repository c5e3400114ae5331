/*
 * Static helpers that turn strings into enum values and copy object graphs through an in-memory
 * binary serialization round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace ContactCenter.Helpers
{
    public static class Utilities
    {
        public static List<TEnum> ParseFlags<TEnum>(string value) where TEnum : struct
        {
            var retList = new List<TEnum>();
            // Each entry is trimmed, so "A, B" parses the same as "A,B"; a null value throws here
            // on Split.
            var flagsAsStrings = value.Split(',').Select(sValue => sValue.Trim()).ToArray();

            //append flags
            foreach (var flag in flagsAsStrings)
            {
                TEnum parsedValue;

                // Entries that fail to parse are silently dropped, so "A, Bogus" yields a list
                // holding only A.
                if (Enum.TryParse<TEnum>(flag, out parsedValue)) retList.Add(parsedValue);
            }

            return retList;
        }

        public static T DeepClone<T>(T obj)
        {
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);
                // The stream is rewound so Deserialize reads from the start of the bytes that were
                // just written.
                ms.Position = 0;

                return (T)formatter.Deserialize(ms);
            }
        }

        public static TEnum ParseEnum<TEnum>(string stringValue, TEnum defaultValue) where TEnum : struct, IConvertible
        {
            TEnum parsedValue;

            // Any parse failure, null input included, returns defaultValue instead of throwing.
            if (Enum.TryParse<TEnum>(stringValue, out parsedValue))
                return parsedValue;
            else
                return defaultValue;
        }
    }
}
