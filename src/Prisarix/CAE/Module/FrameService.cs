/*
 * Builds drawing frames as composite block objects. A frame is a sheet border plus up to four
 * optional stamps, taken from two DWG schema files in the installation folder. Each public path
 * locates both files, lists the frame block names and obtains settings from the saved XML file,
 * the frame itself or the caller. It then assembles a FrameStructureInfo of four parallel lists
 * holding each sub-block's name, block id, data block id and position. That structure either
 * creates or places a new StampFrame, or replaces the sub-blocks of an existing one. Complete then
 * fills empty main-stamp fields and stores the settings on the frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Frame;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Frame;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.Extensions;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Module;

[Prisarix.Utils.Component]
public sealed partial class FrameService : IFrameService
{
	private readonly IWoObjectFactory _woObjectFactory;
	private readonly ICaeApplication _caeApplication;
	private readonly IMessageBox      _messageBox;
	private readonly IDirectories     _directories;
	private readonly IDialogStack _dialogStack;
	private readonly IWoUgoManager _woUgoManager;
	private readonly ICwCadDrawManager _cwCadDrawManager;
	private readonly IWoFactory _acadServicesWoFactory;
	private readonly Prisarix.Acad.Net.IAcadNetFactory _netFactory;

	public FrameService(IWoObjectFactory woObjectFactory, ICaeApplication caeApplication, IMessageBox messageBox,
		IDirectories directories, IDialogStack dialogStack, IWoUgoManager woUgoManager,
		ICwCadDrawManager cwCadDrawManager, IWoFactory acadServicesWoFactory,
		Prisarix.Acad.Net.IAcadNetFactory netFactory)
	{
		Guard.ThrowIf.Argument.IsNull(netFactory);
		Guard.ThrowIf.Argument.IsNull(woUgoManager);
		Guard.ThrowIf.Argument.IsNull(cwCadDrawManager);
		Guard.ThrowIf.Argument.IsNull(acadServicesWoFactory);
		Guard.ThrowIf.Argument.IsNull(dialogStack);
		Guard.ThrowIf.Argument.IsNull(woObjectFactory);
		Guard.ThrowIf.Argument.IsNull(caeApplication);
		Guard.ThrowIf.Argument.IsNull(messageBox);
		_woObjectFactory = woObjectFactory;
		_caeApplication  = caeApplication;
		_messageBox      = messageBox;
		_directories     = directories;
		_dialogStack = dialogStack;
		_woUgoManager = woUgoManager;
		_cwCadDrawManager = cwCadDrawManager;
		_acadServicesWoFactory = acadServicesWoFactory;
		_netFactory                  = netFactory;
		// The default settings prompt shows the settings window with a localized title. A window
		// closed without a result counts as declined.
		AskSettings = (frames, settings) => new FrameSettingWindow(frames, settings)
		{
			Title = CadToolwareLocalizationDictionary.element_fields.GetLocalizedString(),
		}.ShowDialogOnOwner(_dialogStack) ?? false;
	}

	/// <summary>
	/// Replaceable through an object initializer. Of the methods here, only ChooseSettings calls
	/// it.
	/// </summary>
	internal Func<List<string>, FrameSettings, bool> AskSettings { private get; init; }

	public void CreateFrame()
	{
		// When either schema file is missing, the user gets a warning and nothing is created.
		var schemaFiles = CheckSchemaFiles();
		if (schemaFiles == null)
		{
			return;
		}
		string pathFrame = schemaFiles.Item1, pathStamp = schemaFiles.Item2;
		var frames = FramesOf(pathFrame);

		FrameSettings settings = LoadSettings();
		// Settings are checked against the frame names in the file before the dialog opens.
		settings.ValidateAndFix(frames);

		if (new FrameSettingWindow(frames, settings).ShowDialogOnOwner(_dialogStack) == true)
		{
			FrameStructureInfo structure = CreateFrameStructureInfo(settings, pathFrame, pathStamp);

			// The frame goes into a new net. The completion steps, the settings save and the
			// property grid follow only if the factory returns a StampFrame.
			if (_woObjectFactory.CreateBlockObject(_netFactory.NewNet(), typeof(StampFrame), structure.BlockNames, structure.BlockIds, structure.BlockDatas,
					structure.BlockPositions) is StampFrame frame)
			{
				Complete(frame, settings);
				Save(settings);
				new AcadBlockObjectPropertyGrid().Show(frame);
			}
		}
	}

	public void ChangeFrame(AcadBlockObject blockObj)
	{
		// Schema files are checked before the block type, so the missing-file warning can appear
		// even for a block that is not a StampFrame.
		var schemaFiles = CheckSchemaFiles();
		if (schemaFiles == null)
		{
			return;
		}
		string pathFrame = schemaFiles.Item1, pathStamp = schemaFiles.Item2;
		var frames = FramesOf(pathFrame);
		
		if (blockObj is not StampFrame frame)
		{
			return;
		}
		// The frame's own settings are cloned, so cancelling the dialog leaves them untouched.
		// Without stored settings, the saved or default settings are used.
		var settings = frame.Settings != null? frame.Settings.Clone(): LoadSettings();
		settings?.ValidateAndFix(frames);

		// A dialog that returns no result is treated as an error, not as a cancel; only an
		// explicit false returns quietly.
		bool? isFormChangingCancelled = new FrameSettingWindow(frames, settings).ShowDialogOnOwner(_dialogStack);
		if (isFormChangingCancelled is null)
		{
			throw new NullReferenceException(nameof(isFormChangingCancelled));
		}

		if (isFormChangingCancelled == false)
        {
	        return;
        }

        // The old texts are taken before the sub-blocks are replaced. They are then written back
        // into every field whose block and field name still exist.
        var oldRecordsDict = frame.Data;
        var structure = CreateFrameStructureInfo(settings, pathFrame, pathStamp);
        UpdateFrameStructure(frame, structure);
        RefillFrameData(frame, oldRecordsDict);
        Complete(frame, settings);
        Save(settings);
	}

	/// <summary>
	/// Offers only the frame names accepted by the filter. Returns the edited clone, or null when
	/// the schema files are missing or the prompt is declined. The caller's settings are never
	/// modified.
	/// </summary>
	public FrameSettings? ChooseSettings(FrameSettings settings, Func<string, bool> offered)
	{
		Guard.ThrowIf.Argument.IsNull(settings);
		Guard.ThrowIf.Argument.IsNull(offered);
		var schemaFiles = CheckSchemaFiles();
		if (schemaFiles == null)
		{
			return null;
		}
		var frames = FramesOf(schemaFiles.Item1).Where(offered).ToList();
		var result = settings.Clone();
		result.ValidateAndFix(frames);
		return AskSettings(frames, result)
			? result
			: default;
	}

	/// <summary>
	/// Places a frame at a corner without any message box. Returns null if the schema files are
	/// missing, the selected frame is not in the frame file, the factory does not return a
	/// StampFrame, or the texts cannot be copied. In the last case the placed frame is deleted
	/// first.
	/// </summary>
	public AcadBlockObject? PutFrame(IAcadNet net, FrameSettings settings, Point3d corner, AcadBlockObject? textsFrom)
	{
		Guard.ThrowIf.Argument.IsNull(net);
		Guard.ThrowIf.Argument.IsNull(settings);
		var schemaFiles = SchemaFiles();
		if (schemaFiles is null)
		{
			return null;
		}
		var frames = FramesIn(schemaFiles.Item1);
		if (frames is null || !frames.Contains(settings.SelectedFrame))
		{
			return null;
		}
		var structure = CreateFrameStructureInfo(settings, schemaFiles.Item1, schemaFiles.Item2);
		var result = _woObjectFactory.PlaceBlockObject(net, typeof(StampFrame), structure.BlockNames, structure.BlockIds, structure.BlockDatas, structure.BlockPositions, corner) as StampFrame;
		if (result is null)
		{
			return null;
		}
		try
		{
			// With no source frame, the new frame is completed as it is. Otherwise it is completed
			// only after every text copies successfully.
			if (textsFrom is null || CopyTexts(textsFrom, result))
			{
				Complete(result, settings);
				return result;
			}
		}
		catch
		{
			// Any exception while copying or completing removes the half-built frame before it
			// propagates.
			result.Delete();
			throw;
		}
		result.Delete();
		return null;
	}

	private Tuple<string, string>? CheckSchemaFiles()
	{
		var schemaFiles = SchemaFiles();
		if (schemaFiles == null)
		{
			_messageBox.Show(
				LocalizationManager.Localize(PlatformLocalizationDictionary.frames_drawing_schemas_are_missing),
				LocalizationManager.Localize(PlatformLocalizationDictionary.text_warning), MessageBoxButton.OK, MessageBoxImage.Warning);
		}

		return schemaFiles;
	}

	[CanBeNull]
	private Tuple<string, string>? SchemaFiles()
	{
		// The schema file names are localized strings combined with the installation directory.
		string pathFrame = PathCombiner.Combine(_directories.ProgramInstallation, CaeProjectLocalizationDictionary.Frames_Рамки_dwg.GetLocalizedString());
		string pathStamp = PathCombiner.Combine(_directories.ProgramInstallation, CaeProjectLocalizationDictionary.Frames_Штампы_dwg.GetLocalizedString());
		return File.Exists(pathFrame) && File.Exists(pathStamp) ? new Tuple<string, string>(pathFrame, pathStamp) : null;
	}

	private List<string> FramesOf(string pathFrame)
	{
		// Unlike FramesIn, this throws when the frame file's blocks cannot be read.
		return FramesIn(pathFrame) ?? throw new InvalidOperationException("evviVel cannot read the frames of " + pathFrame);
	}

	private List<string>? FramesIn(string pathFrame)
	{
		if (_woUgoManager.GetFileBlocks(pathFrame, out string[] names, out ObjectId[] _) != ErrCode.Ok)
		{
			return null;
		}
		// Layout blocks such as model space and paper space are dropped, so only real frame blocks
		// are offered.
		return names.Where(block => !block.Contains("*Model_Space") && !block.Contains("*Paper_Space")).ToList();
	}

	private FrameStructureInfo CreateFrameStructureInfo(FrameSettings settings, string pathFrame,
		string pathStamp)
	{
		var blockNames = new List<string>();
		var blockIds = new List<ObjectId>();
		var blockDatas = new List<ObjectId>();
		var blockPositions = new List<Point3d>();
		

		ObjectId frameBlock = default;
		// The attribute positions inside the chosen frame block serve as anchor points. An
		// attribute named after a stamp slot, such as MAIN_STAMP, marks where that stamp goes.
		_woUgoManager.GetBlock(out frameBlock, pathFrame,
			settings.SelectedFrame);
		_cwCadDrawManager.GetAttributePositionsFromBlock(out string[] names, out Point3d[] positions, frameBlock);
		if (names.Length!= positions.Length)
		{
			throw new ArgumentOutOfRangeException(nameof(positions), nameof(names));
		}

		Dictionary<string, Point3d> dic = new();
		for (var i = 0; i < names.Length; i++)
		{
			// Dictionary.Add throws if the frame block has two attributes with the same name.
			dic.Add(names[i], positions[i]);
		}

		
		// The border itself is always entry 0. Each stamp follows only when its setting is on and
		// the frame has an attribute for it. For example, a frame with MAIN_STAMP and PAGE
		// attributes and all four stamps enabled yields three entries: FRAME, MAIN_STAMP and PAGE.
		InsertFrame(blockNames, blockIds, blockDatas, blockPositions, frameBlock);
		if (settings.IsHaveMainStamp)
			InsertBlock(dic, blockNames, blockIds, blockDatas, blockPositions, pathStamp, "MAIN_STAMP", settings.SelectedMainStamp);
		if (settings.IsHaveInventoryStamp)
			InsertBlock(dic, blockNames, blockIds, blockDatas, blockPositions, pathStamp, "INVENTORY_STAMP", settings.SelectedInventoryStamp);
		if (settings.IsHaveApprovalStamp)	
			InsertBlock(dic, blockNames, blockIds, blockDatas, blockPositions, pathStamp, "APPROVAL_STAMP", settings.SelectedApprovalStamp);
		if (settings.IsHavePageStamp)
			InsertBlock(dic, blockNames, blockIds, blockDatas, blockPositions, pathStamp, "PAGE", settings.SelectedPageStamp);
		
		

		return new FrameStructureInfo(blockNames, blockIds, blockDatas, blockPositions);
	}

	private void UpdateFrameStructure(IAcadObject frame, FrameStructureInfo structure)
	{
		using IWsWoWrapper wrapper = _acadServicesWoFactory.NewWsWoWrapper();
		wrapper.WorkWith(frame.AcId);
		wrapper.Open();
		// Sub-blocks are re-added only when clearing succeeded; otherwise the frame keeps its old
		// blocks. The four lists are read by a shared index, so they must have equal lengths,
		// which InsertFrame and InsertBlock keep by adding to all four together.
		if (wrapper.WoBlockElement.RemoveAllBlocks() == ErrCode.Ok)
		{
			for (var i = 0; i < structure.BlockNames.Count; i++)
			{
				wrapper.WoBlockElement.AddBlock(structure.BlockNames[i], structure.BlockIds[i], structure.BlockDatas[i],
					structure.BlockPositions[i]);
			}
		}
		wrapper.Close();
	}

	private void SetDefaultBlockData([NotNull]AcadBlockObject frame, string? mainStampName)
	{
		// Without a current CAE project, no defaults are written.
		if (_caeApplication.CurProject?.Object is not CaeProject curProject)
		{
			return;
		}

		// Only empty or whitespace fields are filled, so texts the user entered survive a frame
		// change.
		SetDataToMainStampIfEmpty(frame, "<Company>", curProject.StampCustomerName);
		SetDataToMainStampIfEmpty(frame, "<Building>", curProject.StampProjectName);
		SetDataToMainStampIfEmpty(frame, "<Stage>", curProject.StampProjectStage);
		SetDataToMainStampIfEmpty(frame, "<Designer>", curProject.StampOrganizationName);

		

		// Extra default values are keyed by the selected main stamp name.
		if (StampAttributesDefaultValues.ByMainStamp.TryGetValue(mainStampName, out var res))
		{
			foreach (StampAttributeDefaultValue value in res)
			{
				SetDataToMainStampIfEmpty(frame, value.TagName, value.Value);
			}
		}
	}

	private static void SetDataToMainStampIfEmpty(AcadBlockObject frame, string dataName, string value)
	{
		if (string.IsNullOrWhiteSpace(frame.GetBlockDataText("MAIN_STAMP", dataName)))
		{
			frame.SetBlockDataText("MAIN_STAMP", dataName, value);
		}
	}

	/// <summary>
	/// Writes the texts of the old frame into the fields of the new one that have the same block
	/// and field name; the other fields keep the new block's text. False when a field could not be
	/// written.
	/// </summary>
	private static bool CopyTexts(AcadBlockObject from, AcadBlockObject to)
	{
		var records = from.Data;
		foreach (string blockName in to.GetBlocksNames())
		{
			foreach (string dataName in to.GetBlockDataTexts(blockName))
			{
				// Stops at the first field that fails to write. Fields written before it keep
				// their new text.
				if (records.TryGetValue(new BlockObjectRecordKey(blockName, dataName), out var record)
					&& record != null
					&& !to.SetBlockDataText(blockName, dataName, record.Text))
				{
					return false;
				}
			}
		}

		return true;
	}

	private void RefillFrameData(AcadBlockObject frame, IReadOnlyDictionary<BlockObjectRecordKey, BlockObjectRecord> recordsDict)
	{
		foreach (string blockName in frame.GetBlocksNames())
		{
			foreach (string dataName in frame.GetBlockDataTexts(blockName))
			{
				// Unlike CopyTexts, a failed write here is ignored and the loop goes on.
				recordsDict.TryGetValue(new BlockObjectRecordKey(blockName, dataName), out var record);
				if (record != null)
				{
					frame.SetBlockDataText(blockName, dataName, record.Text);
				}
			}
		}
	}

	private void Complete(StampFrame frame, FrameSettings settings)
	{
		// Defaults are filled before the settings are attached and the frame is saved, so one save
		// stores both.
		SetDefaultBlockData(frame, settings.SelectedMainStamp);
		frame.Settings = settings;
		frame.SaveMe();
	}

	private void Save(FrameSettings settings)

	{
		var serializer = new XmlSerializer(typeof(FrameSettings));
		// Overwrites the settings file. Write errors propagate to the caller.
		using (var writer = new StreamWriter(FrameSettings.Path))
		{
			serializer.Serialize(writer, settings);
		}
	}

	[NotNull]
	private FrameSettings LoadSettings()
	{
		// A missing, unreadable or non-settings file falls back to defaults, so this never returns
		// null.
		if (!File.Exists(FrameSettings.Path))
		{
			return GetDefaultMainSettings();
		}

		var serializer = new XmlSerializer(typeof(FrameSettings));
		FrameSettings? result = null;
		try
		{
			using var reader = new StreamReader(FrameSettings.Path);
			result = serializer.Deserialize(reader) as FrameSettings;
		}
		catch (Exception)
		{
			result = null;
		}
		return result ?? GetDefaultMainSettings();
	}

	[NotNull]
	private FrameSettings GetDefaultMainSettings()
	{
		var result = new FrameSettings();
		result.LoadDefault();
		return result;
	}


	private void InsertBlock(IReadOnlyDictionary<string, Point3d> dic, ICollection<string> blockNames, ICollection<ObjectId> blockIds, ICollection<ObjectId> blockDatas,
	   ICollection<Point3d> blockPositions, 
		string pathStamp,
		string blockName, string? selectBlock)
	{
		ObjectId blockId = default, blockDataId = default;
		// A stamp is skipped when the frame has no attribute named after its slot. Its data block
		// is the selected block's name followed by "_Data". The stamp's position is the
		// attribute's position in the frame block.
		if (dic.TryGetValue(blockName, out Point3d shift))
		{
			blockNames.Add(blockName);
			_woUgoManager.GetBlock(out blockId, pathStamp,
				selectBlock);
			blockIds.Add(blockId);
			_woUgoManager.GetBlock(out blockDataId, pathStamp,
				selectBlock + "_Data");
			blockDatas.Add(blockDataId);
			blockPositions.Add(shift);
		}
	}

	private void InsertFrame(ICollection<string> blockNames, ICollection<ObjectId> blockIds, ICollection<ObjectId> blockDatas,
		ICollection<Point3d> blockPositions, ObjectId frameBlock)
	{
		blockNames.Add("FRAME");
		blockIds.Add(frameBlock);
		// The border has no data block, so its data id is null, and it sits at the origin of the
		// composite block.
		blockDatas.Add(ObjectId.Null);
		blockPositions.Add(new Point3d(0, 0, 0));
	}

	/// <summary>
	/// Necessary block names, block ids, block datas and block positions for drawing a frame.
	/// </summary>
	private sealed class FrameStructureInfo : Tuple<List<string>, List<ObjectId>, List<ObjectId>, List<Point3d>>
	{
		public FrameStructureInfo(List<string> blockNames, List<ObjectId> blockIds, List<ObjectId> blockDatas,
			List<Point3d> blockPositions) : base(blockNames, blockIds, blockDatas, blockPositions)
		{
		}

		public List<string> BlockNames => Item1;

		public List<ObjectId> BlockIds => Item2;

		public List<ObjectId> BlockDatas => Item3;

		public List<Point3d> BlockPositions => Item4;
	}
}
