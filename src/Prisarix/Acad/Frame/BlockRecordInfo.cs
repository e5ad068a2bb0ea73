/*
 * Serializable display metadata for one record: name, shown text, category, description and sort
 * order. The five-argument constructor fills every property; the parameterless one leaves them at
 * their defaults.
 */
using Prisarix.Studio.Attributes;
using System;

namespace Prisarix.Acad.Frame;

[Serializable]
public sealed class BlockRecordInfo()
{
	public BlockRecordInfo(string name, string text, string category, string description, int order)
		: this()
	{
		RecordName = name;
		Text = text;
		Category = category;
		Description = description;
		Order = order;
	}

	[Serialize]
	public string RecordName { get; set; }

	[Serialize]
	public string Text { get; set; }

	[Serialize]
	public string Category { get; set; }

	[Serialize]
	public string Description { get; set; }

	[Serialize]
	public int Order { get; set; }
}
