namespace AdapterInfo
{
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;

    internal sealed partial class HardwareProbe
    {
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
    }
}
