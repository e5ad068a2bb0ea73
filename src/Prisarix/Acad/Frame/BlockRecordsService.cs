/*
 * Keeps record display metadata and category order numbers, read from Frames/BlockRecordsInfo.xml
 * under the program installation folder. Initialize loads the file. GetRecordInfo and Compare then
 * answer from the two in-memory dictionaries. Save writes both dictionaries back to the same path
 * as one BlockRecords object.
 */
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace Prisarix.Acad.Frame;

[Component]
public sealed class BlockRecordsService : CwComponent, IBlockRecordsService
{
	private readonly IDirectories _directories;
	private const string FolderName = "Frames";
	private const string BlockrecordsInfoXml = "BlockRecordsInfo.xml";
	public Dictionary<string, BlockRecordInfo> BlockRecordInfos { get; set; } = new Dictionary<string, BlockRecordInfo>();

	public Dictionary<string, int> CategoriesOrderInfo { get; set; } = new Dictionary<string, int>();

	public BlockRecordsService(IApplicationInformation applicationInformation, IDirectories directories)
	{
		_directories = directories;
		Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
	}

	public override void Initialize()
	{
		Load();
	}

	public BlockRecordInfo GetRecordInfo(string name)
	{
		// Unknown names get a fallback that uses the name as text, category and description, with
		// order 1000. For example, "Title" yields Text, Category and Description "Title" and Order
		// 1000.
		return !BlockRecordInfos.TryGetValue(name, out BlockRecordInfo ri) ? new BlockRecordInfo(name, name, name, name, 1000) : ri;
	}

	public int Compare(string cat1, string cat2)
	{
		// A null or empty side counts as equal. When both categories have order numbers, those
		// decide: with A=2 and B=1, Compare(A, B) is positive. Otherwise the names compare
		// ordinally.
		if (string.IsNullOrEmpty(cat1) || string.IsNullOrEmpty(cat2)) return 0;
		if (!(CategoriesOrderInfo.TryGetValue(cat1, out var number1) && CategoriesOrderInfo.TryGetValue(cat2, out var number2))) return string.Compare(cat1, cat2, StringComparison.Ordinal);
		return number1.CompareTo(number2);
	}

	public void Save()
	{
		var s = new Serializer<BlockRecords>();
		s.Serialize(RecordsInfoPath, new BlockRecords { BlockRecordInfos = BlockRecordInfos, CategoriesOrderInfo = CategoriesOrderInfo });
	}

	private void Load()
	{
		// A missing file leaves both dictionaries empty. A section absent from the file keeps its
		// empty dictionary instead of becoming null.
		if (!File.Exists(RecordsInfoPath)) return;
		var s = new Serializer<BlockRecords>();
		var recordInfo = s.Deserialize(RecordsInfoPath);

		if (recordInfo.BlockRecordInfos != null)
			BlockRecordInfos = recordInfo.BlockRecordInfos;

		if (recordInfo.CategoriesOrderInfo != null)
			CategoriesOrderInfo = recordInfo.CategoriesOrderInfo;
	}

	private string RecordsInfoPath => PathCombiner.Combine(_directories.ProgramInstallation, FolderName, BlockrecordsInfoXml);
}
