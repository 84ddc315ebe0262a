namespace AdapterInfo
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Runtime.CompilerServices;

    internal sealed partial class HardwareProbe
    {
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
                    writer.WriteSection(section.Name, section.GetComment());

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

        // Writes the document back: comment lines, [section] lines and key = value lines.
        internal sealed class Writer
        {
            private readonly TextWriter writer;

            internal Writer(TextWriter writer)
            {
                this.writer = writer;
            }

            internal void WriteComment(string comment) => writer.WriteLine(comment == null ? "" : "; " + comment);

            internal void WriteSection(string name, string comment) => WriteLine("[" + name + "]", comment);

            // A value that would not read back the same unquoted (blanks at its ends, or a comment
            // after it) is written in quotes.
            internal void WriteKey(string name, string value, string comment) => WriteLine(name + " = " + (comment != null || value != value.Trim() ? "\"" + value + "\"" : value), comment);

            internal void Flush() => writer.Flush();

            private void WriteLine(string text, string comment) => writer.WriteLine(comment == null ? text : text + " ; " + comment);
        }
    }
}
