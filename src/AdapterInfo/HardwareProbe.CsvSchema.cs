using System.Collections;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;

namespace AdapterInfo
{
	internal sealed partial class HardwareProbe
	{
		internal sealed partial class CsvSchema
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public CsvSchema(string name, string comment)
			{
				this.schemaName = name;
				this.sectionComment = comment;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public CsvSchema(string name) : this(name, null)
			{
			}

			public string Name
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return (string)this.schemaName;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string GetComment()
			{
				return (string)this.sectionComment;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public int ColumnCount()
			{
				return this.columns.Count;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string GetValue(string name)
			{
				// Returns null when no column has this name.
				if (!this.HasColumn(name))
				{
					return null;
				}
				HardwareProbe.ColumnEntry entry = (HardwareProbe.ColumnEntry)this.columns[name];
				return entry.Value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public HardwareProbe.ColumnEntry GetColumnAt(int index)
			{
				return (HardwareProbe.ColumnEntry)this.columns[index];
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string[] GetColumnNames()
			{
				ArrayList arrayList = new ArrayList();
				for (int index = 0; index < this.columns.Count; index++)
				{
					HardwareProbe.ColumnEntry entry = (HardwareProbe.ColumnEntry)this.columns[index];
					// Only entries in the Value state are listed. Others stay in the collection
					// but are left out of the result, in stored order.
					if (entry.State == HardwareProbe.FieldState.Value)
					{
						arrayList.Add(entry.Name);
					}
				}
				string[] array = new string[arrayList.Count];
				arrayList.CopyTo(array, 0);
				return array;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool HasColumn(string name)
			{
				return this.columns[name] != null;
			}

			/// <summary>
			/// Adds a new entry in the Value state, or updates the value and comment of an existing
			/// one in place. The name is the key, so a duplicate name never creates a second entry.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetColumn(string name, string value, string comment)
			{
				HardwareProbe.ColumnEntry entry;
				if (!this.HasColumn(name))
				{
					entry = new HardwareProbe.ColumnEntry(name, value, HardwareProbe.FieldState.Value, comment);
					this.columns.Add(name, entry);
				}
				else
				{
					entry = (HardwareProbe.ColumnEntry)this.columns[name];
					entry.Value = value;
					entry.Comment = comment;
				}
			}

			/// <summary>
			/// A new entry gets a null comment. An existing entry instead has its comment replaced with the
			/// section's own comment.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetColumn(string name, string value)
			{
				HardwareProbe.ColumnEntry entry;
				if (!this.HasColumn(name))
				{
					entry = new HardwareProbe.ColumnEntry(name, value, HardwareProbe.FieldState.Value, null);
					this.columns.Add(name, entry);
				}
				else
				{
					entry = (HardwareProbe.ColumnEntry)this.columns[name];
					entry.Value = value;
					entry.Comment = (string)this.sectionComment;
				}
			}

			public void AddComment(string comment) => this.columns.Add(new object(), new HardwareProbe.ColumnEntry(null, null, HardwareProbe.FieldState.Empty, comment));

			private HardwareProbe.CollectionOperations columns = new HardwareProbe.CollectionOperations();

			private object schemaName = "";

			private object sectionComment;

			private int cachedCount;
		}

		internal sealed class ColumnEntry
		{
			internal string Name;
			internal string Value;
			internal FieldState State;
			internal string Comment;

			internal ColumnEntry(string name, string value, FieldState state, string comment)
			{
				Name = name;
				Value = value;
				State = state;
				Comment = comment;
			}
		}

		// Ordered entries, found by name or by index.
		internal class CollectionOperations : OrderedDictionary
		{
		}

		// The sections of a document, in file order.
		internal sealed class EntryVisitor : CollectionOperations
		{
		}
	}
}
