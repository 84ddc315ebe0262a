namespace AdapterInfo
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Text.RegularExpressions;

    internal sealed partial class HardwareProbe
    {
        internal sealed partial class ByteCodec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static string BytesToString(object text)
            {
                // An empty input still goes through the hash step, so the result depends on what
                // that step returns for zero bytes rather than being empty itself.
                string result = "";
                // The text is converted with ASCII, so any character outside that range becomes a
                // replacement byte before hashing; two inputs differing only in non-ASCII
                // characters can give the same digest.
                byte[] hash = (byte[])ConvertWithEncoding(text, GetAsciiEncoding());
                for (int i = 0; i < hash.Length; i++)
                {
                    // Appends each byte formatted with the table-supplied format string; with no
                    // separator, every byte must produce a fixed width for the result to be read
                    // back unambiguously.
                    result = (string)ConcatStrings(result, hash[i].ToString(ResourceStrings.StringTable.GetString(10762)));
                }
                return result;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static byte[] EncodeText(object text, object encoding)
            {
                byte[] bytes = (byte[])GetBytesFromText(encoding, text);
                // The encoded bytes are handed to the hash routine, so the returned array is the
                // digest of the text and not the raw encoded bytes.
                return (byte[])ComputeChecksum(bytes);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void Halt()
            {
                Startup.Bootstrap.Warmup();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object IntToBytes(int value) => BitConverter.GetBytes(value);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static uint BytesToUInt(object bytes, int startIndex) => BitConverter.ToUInt32((byte[])bytes, startIndex);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeTable(uint polynomial)
            {
                InitializeWithPolynomial(polynomial);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object UIntToBytes(uint value) => BitConverter.GetBytes(value);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetAsciiEncoding() => Encoding.ASCII;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ConvertWithEncoding(object text, object encoding) => EncodeText(text, encoding);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ConcatStrings(object first, object second) => (string)first + (string)second;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetBytesFromText(object encoding, object text) => ((Encoding)encoding).GetBytes((string)text);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ComputeChecksum(object bytes) => ComputeCrc32(bytes);
        }

        internal sealed partial class KeyValueMap
        {
            private object entries;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public KeyValueMap(string[] lines)
            {
                Halt();
                entries = new Hashtable();
                Regex splitter = new Regex(ResourceStrings.StringTable.GetString(12406), RegexOptions.Compiled);
                Regex cleaner = new Regex(ResourceStrings.StringTable.GetString(12438), RegexOptions.Compiled);
                string key = null;

                foreach (string line in lines)
                {
                    // Splitting is capped at three parts, so any further separator matches in the
                    // line stay inside the last part and reach the stored value.
                    string[] parts = (string[])SplitText(splitter, line, 3);
                    switch (parts.Length)
                    {
                        // A single part is a line with no separator match; it is only used as the
                        // value of a key left pending by the previous line, otherwise it is
                        // ignored.
                        case 1:
                            if (key != null)
                            {
                                // The first value seen for a key wins; later lines with the same
                                // key are dropped instead of overwriting it, and this check keeps
                                // Hashtable.Add from throwing on a duplicate.
                                if (!HasKey(entries, key))
                                {
                                    parts[0] = (string)ReplacePattern(cleaner, parts[0], ResourceStrings.StringTable.GetString(12476));
                                    AddEntry(entries, key, parts[0]);
                                }
                                // The pending key is cleared even when its value was skipped as a
                                // duplicate, so a following one-part line is not attached to it.
                                key = null;
                            }
                            break;
                        // Two parts means a key with no value on the same line; its value is
                        // expected on the next line, so the key is held pending.
                        case 2:
                            // A key still pending when another key starts never got a value line,
                            // so it is stored with the table's default value to keep it present in
                            // the lookup.
                            if (key != null && !HasKey(entries, key))
                            {
                                AddEntry(entries, key, ResourceStrings.StringTable.GetString(12484));
                            }
                            key = parts[1];
                            break;
                        case 3:
                            if (key != null && !HasKey(entries, key))
                            {
                                AddEntry(entries, key, ResourceStrings.StringTable.GetString(12484));
                            }
                            key = parts[1];
                            // Key and value on one line are stored at once and nothing is left
                            // pending afterwards.
                            if (!HasKey(entries, key))
                            {
                                parts[2] = (string)ReplacePattern(cleaner, parts[2], ResourceStrings.StringTable.GetString(12476));
                                AddEntry(entries, key, parts[2]);
                            }
                            key = null;
                            break;
                    }
                }

                // A key on the last line with no value after it would otherwise be lost, so it
                // gets the default value here.
                if (key != null && !HasKey(entries, key))
                {
                    AddEntry(entries, key, ResourceStrings.StringTable.GetString(12484));
                }
            }

            /// <summary>
            /// Returns null for a key that was never added, because a Hashtable indexer does not
            /// throw on a missing key.
            /// </summary>
            public string this[string key]
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return (string)LookupValue(entries, key); }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void Halt()
            {
                Startup.Bootstrap.Warmup();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object SplitText(object regex, object input, int count) => ((Regex)regex).Split((string)input, count);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool HasKey(object table, object key) => ((Hashtable)table).Contains(key);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ReplacePattern(object regex, object input, object replacement) => ((Regex)regex).Replace((string)input, (string)replacement);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AddEntry(object table, object key, object value) => ((Hashtable)table).Add(key, value);

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object LookupValue(object table, object key) => ((Hashtable)table)[key];
        }

        internal sealed partial class DataProvider
        {
            private EntryVisitor root;

            private ArrayList items;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public DataProvider(TextReader reader)
                : this(reader, ReaderOptions.None)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public DataProvider(TextReader reader, ReaderOptions options)
            {
                root = new EntryVisitor();
                items = new ArrayList();
                Parse(new CsvRecordReader(reader, options));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public DataProvider(CsvRecordReader reader)
            {
                root = new EntryVisitor();
                items = new ArrayList();
                Parse(reader);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public DataProvider()
            {
                root = new EntryVisitor();
                items = new ArrayList();
            }

            public EntryVisitor Root
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return root; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void WriteTo(TextWriter textWriter)
            {
                Writer writer = new Writer(textWriter);

                // Leading comments gathered before the first section are written first, so they
                // stay at the top of the output.
                IEnumerator enumerator = items.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        string comment = (string)enumerator.Current;
                        writer.WriteComment(comment);
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }

                for (int sectionIndex = 0; sectionIndex < root.Count; sectionIndex++)
                {
                    CsvSchema section = (CsvSchema)root[sectionIndex];
                    writer.WriteSection(section.Name, section.GetDefaultValue());

                    for (int entryIndex = 0; entryIndex < section.ColumnCount(); entryIndex++)
                    {
                        ColumnEntry entry = section.GetColumnAt(entryIndex);
                        // Only key lines and comment or blank lines are written back; an entry in
                        // any other state is silently left out.
                        switch (entry.State)
                        {
                            case FieldState.Key:
                                writer.WriteKey(entry.Name, entry.Value, entry.Comment);
                                break;
                            case FieldState.Empty:
                                writer.WriteComment(entry.Comment);
                                break;
                        }
                    }
                }

                // The writer is finished once, after every section, so nothing is flushed part-way
                // through.
                writer.Flush();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SaveToFile(string filePath)
            {
                // The file is overwritten and not appended, and the stream is closed only after
                // WriteTo returns; an exception while writing leaves it open.
                StreamWriter writer = new StreamWriter(filePath);
                WriteTo(writer);
                writer.Close();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void Parse(CsvRecordReader reader)
            {
                bool sectionFound = false;
                CsvSchema section = null;

                reader.skipWhitespace = false;
                while (reader.Read())
                {
                    switch (reader.State)
                    {
                        case FieldState.Section:
                            sectionFound = true;
                            // A section name that appears again replaces the earlier section of
                            // that name, so only the last occurrence and its keys survive.
                            if (root[reader.Name] != null)
                            {
                                root.Remove(reader.Name);
                            }
                            section = new CsvSchema(reader.Name, reader.Comment);
                            root.Add(section.Name, section);
                            break;
                        case FieldState.Key:
                            // A key line before any section header opens a section with an empty
                            // name, which is written back as [].
                            if (section == null)
                            {
                                sectionFound = true;
                                section = new CsvSchema(string.Empty);
                                root.Add(section.Name, section);
                            }
                            section.SetColumn(reader.Name, reader.Value, reader.Comment);
                            break;
                        case FieldState.Empty:
                            // Comment or blank lines before the first header belong to the file as
                            // a whole; after a header they belong to the current section, which
                            // keeps their position when written back.
                            if (sectionFound)
                            {
                                section.AddComment(reader.Comment);
                            }
                            else
                            {
                                items.Add(reader.Comment);
                            }
                            break;
                    }
                }
                reader.Close();
            }
        }
    }
}
