/*
 * Parses a text stream one line per Read call into a bracketed section name, a blank or
 * comment-only line, or a key with its value, and exposes the result through Name, Value, Comment
 * and State. Read clears Name, Value and Comment, then peeks at the first non-blank character to
 * choose a path: ReadBracketedValue for sections, SkipRecord for blank and comment lines, or a key
 * loop followed by ReadValue and SkipRecord. SkipRecord consumes the rest of the line and captures
 * any trailing comment. Every consumed character goes through ReadChar, which keeps the line count
 * that CsvParseException formats into its message when a quote or bracket is left open. The
 * ReaderOptions flags, fixed at construction, switch on backslash line continuation and let
 * comment characters end an unquoted value, and disposing closes the wrapped TextReader.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace AdapterInfo
{
	internal sealed partial class HardwareProbe
	{
		internal partial class CsvRecordReader : IDisposable
		{
			/// <summary>
			/// The TextReader passed to the constructor; Close and Dispose close it, so the reader
			/// takes ownership of it.
			/// </summary>
			private object reader;
			/// <summary>
			/// One-based line counter, advanced by ReadChar for each LF it consumes. ReadValue and
			/// ReadBracketedValue only peek at the LF before throwing, so the counter still names
			/// the offending line.
			/// </summary>
			internal int lineNumber = 1;
			private int columnNumber = 1;
			// Comment characters, and the characters between a key and its value.
			private object delimiterChars = new char[] { ';', '#' };
			private object separatorChars = new char[] { '=', ':' };
			/// <summary>
			/// Set from ReaderOptions.TolerateErrors; enables the backslash line continuation in
			/// ReadValue.
			/// </summary>
			private bool tolerateErrors;
			/// <summary>
			/// Set from ReaderOptions.KeepEmptyFields; when true, an unquoted value stops at the
			/// first ';' or '#', and SkipRecord then reads that character as the start of a
			/// comment.
			/// </summary>
			private bool keepEmptyFields;
			/// <summary>
			/// When true, SkipRecord discards the text after a comment character instead of storing
			/// it, so Comment stays null.
			/// </summary>
			internal bool skipWhitespace;
			private object fieldBuilder = new StringBuilder();
			private object rowBuffer = new StringBuilder();
			private object commentText;
			/// <summary>
			/// Kind of the last line read; it is None while a section header is being parsed.
			/// </summary>
			private HardwareProbe.FieldState currentState;

			public CsvRecordReader(TextReader reader, HardwareProbe.ReaderOptions options)
			{
				this.reader = reader;
				this.tolerateErrors = (options & HardwareProbe.ReaderOptions.TolerateErrors) != 0;
				this.keepEmptyFields = (options & HardwareProbe.ReaderOptions.KeepEmptyFields) != 0;
			}

			/// <summary>
			/// Key or section name from the last Read; empty after a blank or comment line.
			/// </summary>
			public string Name => ((StringBuilder)this.fieldBuilder).ToString();

			public string Value => ((StringBuilder)this.rowBuffer).ToString();

			// Null when the line has no comment.
			public string Comment => (string)this.commentText;

			public HardwareProbe.FieldState State => this.currentState;

			// Reads one line: a [section], a blank or comment line, or a key with its value.
			// Returns false at the end of the stream.
			public bool Read()
			{
				((StringBuilder)this.fieldBuilder).Length = 0;
				((StringBuilder)this.rowBuffer).Length = 0;
				this.commentText = null;
				// Spaces, tabs and CRs are skipped but the LF is not, so an empty line still
				// reaches the end-of-line branch below.
				this.SkipWhitespace();
				int ch = this.PeekChar();
				if (ch == -1)
				{
					return false;
				}
				// 91 is '['; the section name goes into Name and Value stays empty.
				if (ch == 91)
				{
					this.ReadBracketedValue();
					this.currentState = HardwareProbe.FieldState.Section;
				}
				else if (this.IsDelimiterChar(ch) || this.IsEndOfLine(ch))
				{
					// SkipRecord first reads the comment character itself, so a comment-only line
					// fills Comment, and a blank line just consumes its LF.
					this.SkipRecord();
					this.currentState = HardwareProbe.FieldState.Empty;
				}
				else
				{
					// The key runs up to the first '=' or ':' or the end of the line. With no
					// separator, ReadValue starts at the LF and Value comes out empty, but State
					// is still Key.
					while (!this.IsSeparatorChar(this.PeekChar()) && !this.IsEndOfLine(this.PeekChar()))
					{
						HardwareProbe.CsvRecordReader.AppendChar(this.fieldBuilder, (char)this.ReadChar());
					}
					// Trailing blanks before the separator are trimmed and leading ones were
					// skipped above, so "name = x" gives Name "name".
					TrimBuilderEnd((StringBuilder)this.fieldBuilder);
					if (this.IsSeparatorChar(this.PeekChar()))
					{
						this.ReadChar();
					}
					this.ReadValue();
					// ReadValue leaves its stopping character unread, except a closing quote, so
					// this step consumes the LF and picks up any comment after the value.
					this.SkipRecord();
					this.currentState = HardwareProbe.FieldState.Key;
				}
				return true;
			}

			/// <summary>
			/// Close, Dispose and DisposeInstance all end in Dispose(bool), which closes the
			/// wrapped TextReader whatever disposing is.
			/// </summary>
			public void Close() => DisposeInstance(this, true);

			public void Dispose() => this.Close();

			private void Dispose(bool disposing) => CloseReader(this.reader);

			/// <summary>
			/// TrimEndChars with null trims trailing white space, and setting Length to the trimmed
			/// string's length drops the same characters from the builder.
			/// </summary>
			private static void TrimBuilderEnd(StringBuilder builder) => builder.Length = ((string)TrimEndChars(builder.ToString(), null)).Length;

			// Reads the rest of the line, after a comment character, as the comment.
			private void ReadComment()
			{
				StringBuilder comment = new StringBuilder();
				for (int ch = this.ReadChar(); !this.IsEndOfLine(ch); ch = this.ReadChar())
				{
					HardwareProbe.CsvRecordReader.AppendChar(comment, (char)ch);
				}
				// SkipRecord already consumed the comment character; the loop above also consumes
				// the LF, and surrounding blanks are trimmed.
				this.commentText = comment.ToString().Trim();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void ReadValue()
			{
				// count tallies non-blank characters peeked, so a quote opens quoting only when it
				// is the first non-blank character of the value.
				bool quoted = false;
				int count = 0;
				this.SkipWhitespace();
				for (;;)
				{
					int ch = this.PeekChar();
					if (!this.IsBlankChar(ch))
					{
						count++;
					}
					// 34 is '"'. A second quote, or a quote later in an unquoted value, is
					// consumed and ends the value, leaving the rest of the line to SkipRecord. For
					// example, k = "a b" ; n gives Value "a b" and Comment "n".
					if (ch == 34)
					{
						this.ReadChar();
						if (quoted || count != 1)
						{
							break;
						}
						quoted = true;
						continue;
					}
					if (quoted && this.IsEndOfLine(ch))
					{
						// An open quote reaching LF or end of stream throws whatever the options
						// are, and the LF is left unread.
						throw new HardwareProbe.CsvParseException(this, ResourceStrings.StringTable.GetString(12804));
					}
					// Line continuation: a backslash followed only by blanks and then LF joins the
					// next line. CRs in between are dropped and the LF is consumed. If anything
					// else follows, the backslash and the blanks read after it are copied into the
					// value as ordinary text, and the character after them is read as usual.
					if (this.tolerateErrors && ch == 92)
					{
						// The backslash was already counted as non-blank, so a quote after a
						// joined line does not open quoting.
						StringBuilder pending = new StringBuilder();
						pending.Append((char)this.ReadChar());
						while (this.PeekChar() != 10 && this.IsBlankChar(this.PeekChar()))
						{
							if (this.PeekChar() == 13)
							{
								this.ReadChar();
							}
							else
							{
								pending.Append((char)this.ReadChar());
							}
						}
						if (this.PeekChar() == 10)
						{
							this.ReadChar();
							continue;
						}
						HardwareProbe.CsvRecordReader.AppendString(this.rowBuffer, pending.ToString());
						continue;
					}
					// Without keepEmptyFields, or inside quotes, delimiters are not checked here and
					// stay inside the value. Only the end of the line ends it.
					if ((this.keepEmptyFields && !quoted && this.IsDelimiterChar(ch)) || this.IsEndOfLine(ch))
					{
						break;
					}
					HardwareProbe.CsvRecordReader.AppendChar(this.rowBuffer, (char)this.ReadChar());
				}
				// A quoted value keeps its trailing blanks; only unquoted values are trimmed.
				if (quoted)
				{
					return;
				}
				TrimBuilderEnd((StringBuilder)this.rowBuffer);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void ReadBracketedValue()
			{
				// Read sets Section after this returns, so if the exception below is thrown, State
				// stays None.
				this.currentState = HardwareProbe.FieldState.None;
				this.ReadChar();
				for (;;)
				{
					int ch = this.PeekChar();
					if (ch == 93)
					{
						// SkipField consumes the ']' and the rest of the line, so text after the
						// header, including a comment, is discarded and Comment stays null.
						this.SkipField();
						break;
					}
					if (this.IsEndOfLine(ch))
					{
						throw new HardwareProbe.CsvParseException(this, ResourceStrings.StringTable.GetString(12860));
					}
					HardwareProbe.CsvRecordReader.AppendChar(this.fieldBuilder, (char)this.ReadChar());
				}
				// Only trailing blanks are trimmed; blanks right after '[' stay in Name.
				TrimBuilderEnd((StringBuilder)this.fieldBuilder);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void SkipRecord()
			{
				// Reads rather than peeks, so the first character consumed can be the comment
				// character on which Read or ReadValue stopped.
				int ch = this.ReadChar();
				while (!this.IsEndOfLine(ch))
				{
					if (this.IsDelimiterChar(ch))
					{
						if (this.skipWhitespace)
						{
							this.SkipField();
						}
						else
						{
							this.ReadComment();
						}
						return;
					}
					ch = this.ReadChar();
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void SkipField()
			{
				int ch;
				do
				{
					// Consumes at least one character and stops after the LF, or at end of stream.
					ch = this.ReadChar();
				}
				while (!this.IsEndOfLine(ch));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private int ReadChar()
			{
				// All consumption passes through here, which keeps lineNumber in step with the
				// stream; PeekChar does not move it.
				int ch = HardwareProbe.CsvRecordReader.ReadFromReader(this.reader);
				if (ch == 10)
				{
					this.lineNumber++;
					this.columnNumber = 1;
				}
				else
				{
					this.columnNumber++;
				}
				return ch;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private int PeekChar()
			{
				return HardwareProbe.CsvRecordReader.PeekFromReader(this.reader);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool IsDelimiterChar(int ch)
			{
				return this.ContainsChar((char[])this.delimiterChars, ch);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool IsSeparatorChar(int ch)
			{
				return this.ContainsChar((char[])this.separatorChars, ch);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool ContainsChar(char[] arrayToSearch, int ch)
			{
				for (int i = 0; i < arrayToSearch.Length; i++)
				{
					if (ch == arrayToSearch[i])
					{
						return true;
					}
				}
				return false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool IsBlankChar(int intCh)
			{
				// Space, tab, CR and LF; IsEndOfLine separately decides where a line stops.
				return intCh == 32 || intCh == 9 || intCh == 13 || intCh == 10;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void SkipWhitespace()
			{
				while (this.IsBlankChar(this.PeekChar()) && !this.IsEndOfLine(this.PeekChar()))
				{
					this.ReadChar();
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool IsEndOfLine(int ch)
			{
				// -1 is TextReader's end-of-stream value and counts as a line end, so a last line
				// without an LF still ends its record.
				return ch == 10 || ch == -1;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool ReturnTrue()
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool ReturnFalse()
			{
				return false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void InvokeStaticInitializer()
			{
				Startup.Bootstrap.Warmup();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void CloseReader(object o)
			{
				((TextReader)o).Close();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void DisposeInstance(object o, bool disposing)
			{
				((HardwareProbe.CsvRecordReader)o).Dispose(disposing);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void CopyArray(object o, int index, object array, int arrayIndex, int length)
			{
				Array.Copy((Array)o, index, (Array)array, arrayIndex, length);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SuppressFinalization(object o)
			{
				GC.SuppressFinalize(o);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetBuilderLength(object o)
			{
				return ((StringBuilder)o).Length;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object RemoveFromBuilder(object o, int startIndex, int length)
			{
				return ((StringBuilder)o).Remove(startIndex, length);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object AppendChar(object o, char value)
			{
				return ((StringBuilder)o).Append(value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object TrimEndChars(object o, object trimChars)
			{
				return ((string)o).TrimEnd((char[])trimChars);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object AppendString(object o, object value)
			{
				return ((StringBuilder)o).Append((string)value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object FormatMessage(object format, object arg)
			{
				return string.Format((string)format, arg);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int ReadFromReader(object o)
			{
				return ((TextReader)o).Read();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int PeekFromReader(object o)
			{
				return ((TextReader)o).Peek();
			}
		}

		/// <summary>
		/// Value is an alias of Key with the same number, so a key line reports as either.
		/// </summary>
		internal enum FieldState
		{
			None,
			Section,
			Key,
			Empty,
			Value = Key
		}

		/// <summary>
		/// The values are separate bits and the constructor tests each with a bitwise AND, so they
		/// can be combined.
		/// </summary>
		internal enum ReaderOptions
		{
			None = 0,
			TolerateErrors = 1,
			KeepEmptyFields = 2
		}

		internal sealed class CsvParseException : Exception
		{
			/// <summary>
			/// The message comes from the string table and is formatted with the reader's current
			/// line number as its only argument.
			/// </summary>
			internal CsvParseException(CsvRecordReader reader, string message)
				: base((string)CsvRecordReader.FormatMessage(message, reader.lineNumber))
			{
			}
		}
	}
}
