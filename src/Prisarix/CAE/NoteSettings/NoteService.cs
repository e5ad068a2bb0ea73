/*
 * Creates, refreshes, restyles and deletes callout notes attached to drawing objects, using note
 * patterns that the settings manager looks up under a static config path. To create a note,
 * OnSpecNote picks a pattern item, MakeNote runs it against the object (or a matching extender) to
 * get text lines and has the attribute manager add the note, and MakeNotesForNextObjects keeps
 * prompting for more objects. UpdateNotes rebuilds text for notes already attached. It reads the
 * pattern name stored on each note, and when that name is empty it passes the stored numeric type
 * to NoteConverter. Pattern items that are invalid or throw are kept in one shared list, so each
 * is reported once per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Module;
using Prisarix.CAE.NoteSettings.NoteConverter;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Doc_Core.NoreCore;
using static Prisarix.Kit.Reflection.TypeExtensionUtils;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.Project;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.NoteCore;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.NoteSettings
{
	[Component]
	public sealed class NoteService : global::Prisarix.ModuleBase.CwComponent, INoteService, INoteConverterService
	{
		/// <summary>
		/// Limit on attribute notes on the current paper, checked before each note is created
		/// unless ProjectInfoService.IsFv is set.
		/// </summary>
		private const int MaxNodeCountForNotLcm = 50;

		private readonly INoteSettingsManager _noteSettingsManager;

		private readonly IWoBankCollection _bankCollectionService;

		private readonly IScaledSelectionService _scaledSelectionService;

		private readonly IWoAttributeManager _woAttributeManager;

		private readonly IWoHLGraphIterator _woHLGraphIterator;

		private readonly IAcadDBSetter _acadDBSetter;

		private readonly IMessageBox _messageBox;

		private readonly IAcadNetFactory _netFactory;

		private readonly ICwCadDocService _docService;

		private readonly ICadDocumentScale _documentScale;

		/// <summary>
		/// Shared by ProcessExceptionForPatternItem and ProcessInvalidPatternItem. Items are only
		/// ever added and never removed, so each item is logged or shown at most once for the
		/// lifetime of this instance.
		/// </summary>
		private readonly List<ICaeNotePatternItem> _invalidPatterns = new List<ICaeNotePatternItem>();

		private readonly NoteConverter.NoteConverter _noteConverter;

		private readonly INoteLayerService _noteLayerService;

		/// <summary>
		/// Static, so every instance shares it, and each construction resets it. It is passed to
		/// every settings-manager lookup below.
		/// </summary>
		private static string _configPath;

		/// <summary>
		/// Offset passed to AddNoteToObject. The setter ignores negative values, so the default of
		/// 0.5 holds until a value of zero or more is set.
		/// </summary>
		private double _noteShift = 0.5;

		public NoteService(ICadDocumentScale cadDocumentScale, INoteSettingsManager noteSettingsManager, IWoBankCollection bankCollectionService, IScaledSelectionService scaledSelectionService, IWoHLGraphIterator woHLGraphIterator, IAcadDBSetter acadDBSetter, IWoAttributeManager woAttributeManager, IMessageBox messageBox, IAcadNetFactory netFactory, ICwCadDocService docService, INoteLayerService noteLayerService)
		{
			Guard.ThrowIf.Argument.IsNull(docService, "docService");
			Guard.ThrowIf.Argument.IsNull(netFactory, "netFactory");
			Guard.ThrowIf.Argument.IsNull(acadDBSetter, "acadDBSetter");
			Guard.ThrowIf.Argument.IsNull(woHLGraphIterator, "woHLGraphIterator");
			Guard.ThrowIf.Argument.IsNull(bankCollectionService, "bankCollectionService");
			Guard.ThrowIf.Argument.IsNull(scaledSelectionService, "scaledSelectionService");
			Guard.ThrowIf.Argument.IsNull(cadDocumentScale, "cadDocumentScale");
			Guard.ThrowIf.Argument.IsNull(noteSettingsManager, "noteSettingsManager");
			Guard.ThrowIf.Argument.IsNull(noteLayerService, "noteLayerService");
			_documentScale = cadDocumentScale;
			_noteSettingsManager = noteSettingsManager;
			_bankCollectionService = bankCollectionService;
			_scaledSelectionService = scaledSelectionService;
			_woHLGraphIterator = woHLGraphIterator;
			_acadDBSetter = acadDBSetter;
			_woAttributeManager = woAttributeManager;
			_messageBox = messageBox;
			_netFactory = netFactory;
			_docService = docService;
			_noteLayerService = noteLayerService;
			// The converter gets this instance as its INoteConverterService; AddNoteConvertItem
			// feeds its table of legacy mappings.
			_noteConverter = new NoteConverter.NoteConverter(this);
			// Resets the shared static path, so constructing a second service clears the path set
			// through the first one.
			ConfigPath = string.Empty;
		}
		public string ConfigPath
		{
			get
			{
				return _configPath;
			}
			set
			{
				_configPath = value;
			}
		}

		public void ShowConfig()
		{
			_noteSettingsManager.ShowSettings(Notes, ConfigPath);
		}

		public NotePatternsSettingsItem GetNotePatternSettingsItem()
		{
			return _noteSettingsManager.GetSettingsItemSettingsItem(Notes, ConfigPath);
		}

		public void InstallNotes(IEnumerable<Assembly> assemblies, IEnumerable<Type> attrList)
		{
			// Configures the schema named by Notes: it adds the given assemblies, one table
			// attribute and the field attributes, plus attrList when it is not null. It then
			// builds the schema and makes CaeNotePatternItem its document item type.
			var notes = DocSchema.Create(Notes);
			notes.ChildProvider = null;
			notes.Assemblies.AddRange(assemblies);
			notes.TableAttributes.Add(typeof(NoteTableAttribute));
			notes.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
			notes.FieldAttributes.Add(typeof(DataFieldParentAttribute));
			notes.FieldAttributes.Add(typeof(SpecFieldAttribute));
			notes.FieldAttributes.Add(typeof(NoteFieldAttribute));
			if (attrList != null) notes.FieldAttributes.AddRange(attrList);
			notes.BuildSchema();
			notes.DocumentItemType = typeof(CaeNotePatternItem);
		}

		/// <summary>
		/// Schema name, also used as the settings key by ShowConfig and GetNotePatternSettingsItem.
		/// </summary>
		private static string Notes
		{
			get { return "Notes"; }
		}

		public double NoteShift
		{
			set
			{
				if (value >= 0)
				{
					_noteShift = value;
				}
			}
			get { return _noteShift; }
		}

		public string GetActivePatternPath()
		{
			return _noteSettingsManager.GetActivePatternPath(ConfigPath);
		}

		public NotePattern GetPattern()
		{
			return _noteSettingsManager.GetActivePattern(ConfigPath);
		}

		public INotePatternItem UserSelect()
		{
			return _noteSettingsManager.UserSelectNotePattern(null, ConfigPath);
		}

		public INotePatternItem UserSelect(Type type)
		{
			return _noteSettingsManager.UserSelectNotePattern(type, ConfigPath);
		}

		/// <summary>
		/// Counts the current paper's objects that open as AcadAttributeNote. It counts notes that
		/// already exist, so with 50 notes it returns true and a 51st note can be made; the next
		/// call sees 51, shows the registration message and returns false.
		/// </summary>
		public bool CheckNoteCountIfNotLcm()
		{
			if (ProjectInfoService.IsFv) return true;
			GlobalId[] curIds;
			_bankCollectionService.GetCurrentPaperObjects(out curIds, -1);
			var net = _netFactory.NewNet();
			var cnt = curIds.Select(net.OpenObject).OfType<AcadAttributeNote>().Count();

			if (cnt > MaxNodeCountForNotLcm)
			{
				_messageBox.Show(CaeProjectLocalizationDictionary.ПревышеноОграничениеНаКоличествоВыносокНаПланеВНезарегистрированнойВерсии_ЗарегистрируйтеПродукт_.GetLocalizedString(), LicenseMessageStrs.NeedRegistrationTitle);
			}

			return (cnt <= MaxNodeCountForNotLcm);
		}

		public INotePatternItem GetPattern(Type objType, object mode)
		{
			Guard.ThrowIf.Argument.IsNull(objType, "objType");
			// A mode is localized and matched by substring: the first pattern item whose Name
			// contains it wins, or null if none does. With no mode, or a mode that localizes to
			// empty, the user picks a pattern for objType.
			string modeStr = mode == null ? string.Empty : LocalizationManager.Localize(mode);

			if (!string.IsNullOrEmpty(modeStr))
			{
				return _noteSettingsManager.GetAllPatternItems(objType, ConfigPath).Find(item => item.Name.Contains(modeStr));
			}

			return UserSelect(objType);
		}

		public void OnSpecNote(IAcadObject obj, object mode = null, Point3d? position = null)
		{
			// The note-count check runs before the null check, so a rejected count shows its
			// message even when obj is null.
			if (!CheckNoteCountIfNotLcm()) return;
			if (obj == null) return;

			var patternItem = GetPattern(obj.GetType(), mode);
			if (patternItem == null) return;
			MakeNote(obj, patternItem, position);
			// If the active document changed while the first note was placed, the interactive loop
			// for further objects is skipped.
			if (_docService.IsDocumentSwitched()) return;

			MakeNotesForNextObjects(obj, patternItem);
		}

		public void OnSpecNote(GlobalId[] objIds, object mode = null)
		{
			// Only a selection of exactly one id is handled; any other count does nothing.
			if (objIds.Length != 1) return;

			var obj = _netFactory.NewNet().OpenObject(objIds[0]);
			OnSpecNote(obj, mode);
		}

		/// <summary>
		/// Prompts repeatedly for further objects and notes each one. A same-type object reuses the
		/// last pattern item, and a different type gets the item with the same name for that type.
		/// </summary>
		public void MakeNotesForNextObjects(IAcadObject obj, INotePatternItem patternItem)
		{
			var type = obj.GetType();
			var curPatternItem = patternItem;
			GlobalId nextId;

			do
			{
				nextId = _scaledSelectionService.SelectWo("\n" + CaeProjectLocalizationDictionary.УкажитеСледующийОбъектДляУстановкиВыноски_Отмена_ESC_.GetLocalizedString());
				// Inside a do-while, continue jumps to the condition; the id is null here, so an
				// empty pick (such as ESC) ends the loop.
				if (nextId.IsNull) continue;

				if (!CheckNoteCountIfNotLcm()) return;

				var nextObj = obj.Net.OpenObject(nextId) as AcadNode;
				// Picking something that is not an AcadNode ends the whole loop rather than
				// re-prompting.
				if (nextObj == null) return;

				var nextPatternItem = nextObj.GetType() != type ? GetNextObjectPatternItem(nextObj, curPatternItem.Name) : curPatternItem;
				// No item with that name exists for the new type; the id is not null, so the loop
				// prompts again and keeps the previous pattern and type.
				if (nextPatternItem == null) continue;

				curPatternItem = nextPatternItem;
				type = nextObj.GetType();
				if (MakeNote(nextObj, nextPatternItem) == null) return;
			} while (!nextId.IsNull);
		}

		private INotePatternItem GetNextObjectPatternItem(IAcadObject nextObj, string patternItemName)
		{
			// Exact name match, unlike the substring match in GetPattern(Type, object).
			return _noteSettingsManager.GetAllPatternItems(nextObj.GetType(), ConfigPath).FirstOrDefault(p => p.Name == patternItemName);
		}

		/// <summary>
		/// Returns the created note object, or null when the pattern is not a CaeNotePatternItem,
		/// is invalid, throws while building text, or the note is not added. Invalid and throwing
		/// patterns are recorded so each is reported only once.
		/// </summary>
		public IAcadObject MakeNote(IAcadObject obj, INotePatternItem notePattern, Point3d? position = null)
		{
			Guard.ThrowIf.Argument.IsNull(obj, "obj");
			CaeNotePatternItem cnpItem = notePattern as CaeNotePatternItem;
			if (cnpItem == null) return null;

			if (!cnpItem.IsPatternValid)
			{
				ProcessInvalidPatternItem(cnpItem);
				return null;
			}

			string[] noteStrings;
			// The pattern's table type may belong to an extender rather than to obj itself; nObj
			// is null when neither matches.
			var nObj = GetRealNoteObject(obj, cnpItem.SchemaTable.TableType);
			CadNoteTypeList noteViewType;
			AcadNoteLineArrow arrowType;

			try
			{
				if (nObj == null)
				{
					// With no matching object, the pattern item is swapped for the item of the
					// same Category defined for obj's own type in the parent pattern.
					cnpItem =
						(cnpItem.Parent as NotePattern).GetPatternItemByCategory(obj.GetType(), cnpItem.Category) as CaeNotePatternItem;

					if (cnpItem == null) return null;
				}

				// Text is produced from the extender when one matched, otherwise from obj.
				var dObj = nObj ?? obj;
				var dependentItem = nObj as INotePatternDependentItem;
				if (dependentItem != null)
				{
					dependentItem.NotePatternItem = cnpItem;
				}

				noteViewType = cnpItem.NoteViewType;
				arrowType = cnpItem.ArrowType;
				// A note with no outline gets no arrow, whatever the pattern says.
				if (!cnpItem.HasOutLine) arrowType = AcadNoteLineArrow.NONE;

				var strings = new List<string>();
				strings.AddRange(cnpItem.Process(dObj));

				// A hangers view with a rectangular border and no split line is drawn as a single
				// line with two empty lines appended. UpdateAttachedNote applies the same rule, so
				// the two must stay in step.
				if (noteViewType == CadNoteTypeList.HKW_NOTE_VIEW_HANGERS && cnpItem.HasRectBorder && !cnpItem.HasSplitLine)
				{
					noteViewType = CadNoteTypeList.HKW_NOTE_VIEW_SINGLE_LINE;
					strings.Add(string.Empty);
					strings.Add(string.Empty);
				}

				noteStrings = strings.ToArray();
			}
			catch (Exception e)
			{
				ProcessExceptionForPatternItem(cnpItem, e);
				return null;
			}

			// Text style and height are set as current before AddNoteToObject is called.
			_woAttributeManager.SetCurrentTextStyle(cnpItem.TextStyle, cnpItem.TextHeight);

			// With an explicit position the note goes there; otherwise only NoteShift is passed.
			GlobalId noteId = position.HasValue
				? _woAttributeManager.AddNoteToObject(obj.AcId, (int)noteViewType, cnpItem.Name, (int)arrowType, noteStrings, position.Value, NoteShift)
				: _woAttributeManager.AddNoteToObject(obj.AcId, (int)noteViewType, cnpItem.Name, (int)arrowType, noteStrings, NoteShift);

			if (noteId.IsNull) return null;

			var net = _netFactory.NewNet();
			IAcadObject note = net.OpenObject(noteId);
			var noteAttr = note as AcadAttributeNote;
			// Orientation is computed from the extender when one matched, the same object the text
			// came from.
			if (noteAttr != null) SetNoteParameters(noteAttr, cnpItem, nObj ?? obj);

			// The default layer rule is set before the note layer is assigned.
			_noteLayerService.SetDefaultLayerRule(net, noteId);
			_noteLayerService.SetNoteLayer(net, noteId);
			return note;
		}

		private void SetNoteParameters(AcadAttributeNote noteAttr, CaeNotePatternItem patternItem, object noteObject)
		{
			noteAttr.IsLine = patternItem.HasSplitLine;
			noteAttr.IsBorder = patternItem.HasRectBorder;
			noteAttr.IsUnderlineML = patternItem.HasShelfLines;
			SetConvertableNoteParameters(noteAttr, patternItem);
			// LeftMode comes from the pattern's orientation; for a slope note it may then be
			// flipped by the trace check below.
			noteAttr.LeftMode = patternItem.GetOrientation(noteObject) == LeftModeType.Left;

			//выноска наклона
			if (patternItem.NoteViewType == CadNoteTypeList.HKW_NOTA_VIEW_DVL_HORIZ_TAG)
			{
				SetSlopeDirectionIfConnectedToTrace(noteAttr);
			}
		}

		private static void SetConvertableNoteParameters(AcadAttributeNote noteAttr, ICaeNotePatternItem patternItem)
		{
			noteAttr.IsOutLine = patternItem.HasOutLine;
			noteAttr.IsWipeout = patternItem.HideBackground;
		}

		private void SetSlopeDirectionIfConnectedToTrace(AcadAttributeNote noteAttr)
		{
			// For each extension connection point that resolves to a node, only the first
			// left-hand object is checked. If it is a trace needing reversal at that node,
			// LeftMode toggles. Two such nodes toggle it twice and restore it.
			foreach (var node in noteAttr.GetConnPointList(ConnectionType.Extension).Select(i => GetNode(noteAttr, i)).Where(node => !node.IsNull))
			{
				GlobalId[] leftObjs, rightObjs;
				_woHLGraphIterator.GetNodeObjects(out leftObjs, out rightObjs, node);

				if (leftObjs.Length == 0) continue;
				
				var trace = noteAttr.Net.OpenObject(leftObjs[0]) as AcadTrace;
				if (trace != null && trace.IsNeedRevertSlopeNoteAtNode(node))
				{
					noteAttr.LeftMode = !noteAttr.LeftMode;
				}
			}
		}

		/// <summary>
		/// Returns whatever id the iterator writes for connection point i; the caller drops null
		/// ids.
		/// </summary>
		private GlobalId GetNode(IAcadObject noteAttr, int i)
		{
			GlobalId curDev = new GlobalId();
			_woHLGraphIterator.GetNode(out curDev, noteAttr.AcId, i);
			return curDev;
		}

		/// <summary>
		/// The object itself wins if it is of the table type; otherwise the first extension value
		/// of that type is used, or null when none is.
		/// </summary>
		private static object GetRealNoteObject(object noteObj, Type tableType)
		{
			return tableType.IsInstanceOfType(noteObj)
					   ? noteObj
					   : noteObj
						 .GetExtensionValues()
						 .FirstOrDefault(tableType.IsInstanceOfType);	//ищем ТОЛЬКО среди эксетндеров
		}

		/// <summary>
		/// Joint objects are skipped. A note or text element passed in only has its layer
		/// rechecked. Any other object needs a pattern; every note attached to it is then
		/// refreshed.
		/// </summary>
		public void UpdateNotes(IAcadNode obj, NotePattern pattern)
		{
			if (obj == null) return;

			var objId = obj.AcId;
			if (objId.IsNull) return;
			if (obj is IJointObject) return;

			if (obj is AcadAttributeNote || obj is AcadTextElement)
			{
				//перепроверим слой выноски и/или попаданий
				_noteLayerService.SetNoteLayer(obj.Net, obj.AcId);
				return;
			}

			if (pattern == null) return;

			GlobalId[] noteIds;
			_woAttributeManager.GetObjectNotes(obj.AcId, out noteIds);
			// Guard throws here if the attribute manager returns a null list of note ids.
			Guard.ThrowIf.Argument.IsNull(noteIds, "noteIds");

			foreach (var id in noteIds)
			{
				UpdateAttachedNote(obj, pattern, id);
			}
		}

		/// <summary>
		/// Rebuilds and refreshes the text of one attached note. Notes with IsAutoUpdate off are
		/// left alone, but an id that does not open as IAcadAttributeNote is still processed.
		/// Unlike MakeNote, a missing extender falls back to obj instead of switching pattern
		/// items.
		/// </summary>
		internal void UpdateAttachedNote(IAcadNode obj, INotePattern pattern, GlobalId noteId)
		{
			CadNoteTypeList noteViewType;
			string[] strings;

			ICaeNotePatternItem patternItem = null;
			try
			{
				var attachedNote = obj.Net.OpenObject(noteId) as IAcadAttributeNote;
				if (attachedNote != null && !attachedNote.IsAutoUpdate) return;
				patternItem = GetPatternItem(obj, pattern, noteId, ConfigPath);

				if (patternItem == null) return;
				if (!patternItem.IsPatternValid)
				{
					ProcessInvalidPatternItem(patternItem);
					return;
				}
	
				var notePatternItem = patternItem as NotePatternItem;
				var nObj = notePatternItem?.SchemaTable != null ? GetRealNoteObject(obj, notePatternItem.SchemaTable.TableType) : obj;
				if (nObj == null) nObj = obj;
				var dObj = nObj;
				var dependentItem = nObj as INotePatternDependentItem;
				if (dependentItem != null)
				{
					dependentItem.NotePatternItem = patternItem;
				}

				noteViewType = patternItem.NoteViewType;
				var strings1 = new List<string>();
				strings1.AddRange(patternItem.Process(dObj));
				
				if (noteViewType == CadNoteTypeList.HKW_NOTE_VIEW_HANGERS && patternItem.HasRectBorder && !patternItem.HasSplitLine)
				{
					noteViewType = CadNoteTypeList.HKW_NOTE_VIEW_SINGLE_LINE;
					strings1.Add(string.Empty);
					strings1.Add(string.Empty);
				}

				strings = strings1.ToArray();
			}
			catch (Exception e)
			{
				ProcessExceptionForPatternItem(patternItem, e);
				return;
			}

			// RefreshText is outside the try, so its exceptions reach the caller and are not
			// recorded as pattern failures.
			_woAttributeManager.RefreshText(noteId, (int) noteViewType, strings);
		}

		/// <summary>
		/// Copies only the outline and background-hiding flags from each note's pattern item; the
		/// text is not rebuilt. An id that does not open as AcadAttributeNote stops work on the
		/// object's remaining notes.
		/// </summary>
		private void ConvertNotes(IAcadObject obj, INotePattern pattern)
		{
			if (obj == null) return;

			var objId = obj.AcId;
			if (objId.IsNull) return;
			if (obj is IJointObject) return;

			GlobalId[] noteIds;
			_woAttributeManager.GetObjectNotes(obj.AcId, out noteIds);

			foreach (var id in noteIds)
			{
				var pi = GetPatternItem(obj, pattern, id);
				if (pi == null) continue;

				if (!pi.IsPatternValid)
				{
					ProcessInvalidPatternItem(pi);
					continue;
				}

				var attachedNote = obj.Net.OpenObject(id) as AcadAttributeNote;
				if (attachedNote == null) return;

				SetConvertableNoteParameters(attachedNote, pi);
			}

		}

		/// <summary>
		/// Each note stores a pattern name and a numeric type. An empty name means a legacy note,
		/// whose item comes from the converter; otherwise the item is looked up by object type and
		/// name, or null when pattern is null.
		/// </summary>
		private ICaeNotePatternItem GetPatternItem(IAcadObject obj, INotePattern pattern, GlobalId id)
		{
			string patternName;
			int typeToName;
			_woAttributeManager.GetNoteDataType(id, out patternName, out typeToName);

			if (string.IsNullOrEmpty(patternName))
			{
				return ConvertFromOldValue(obj, typeToName) as ICaeNotePatternItem;
			}

			return (pattern?.GetPatternItem(obj.GetType(), patternName) as ICaeNotePatternItem);
		}

		public ICaeNotePatternItem GetPatternItem(IAcadObject obj, INotePattern pattern, GlobalId id, string fileName)
		{
			string patternName;
			int typeToName;
			_woAttributeManager.GetNoteDataType(id, out patternName, out typeToName);

			if (string.IsNullOrEmpty(patternName))
			{
				return ConvertFromOldValue(obj, typeToName) as ICaeNotePatternItem;
			}

			return pattern.GetPatternItem(obj.GetType(), patternName, fileName) as ICaeNotePatternItem;
		}

		/// <summary>
		/// Only the first failure of a given item is logged. A null item is recorded like any
		/// other, so after that, failures that happen before an item is resolved are no longer
		/// logged.
		/// </summary>
		private void ProcessExceptionForPatternItem(ICaeNotePatternItem patternItem, Exception e)
		{
			if (_invalidPatterns.Contains(patternItem))
			{
				return;
			}
			ExceptionLogger.Log(e);
			_invalidPatterns.Add(patternItem);
		}

		/// <summary>
		/// Shows the error dialog once per item. An item already recorded through the exception
		/// path gets no dialog.
		/// </summary>
		private void ProcessInvalidPatternItem(ICaeNotePatternItem patternItem)
		{
			if (_invalidPatterns.Contains(patternItem))
			{
				return;
			}
			_invalidPatterns.Add(patternItem);
			_messageBox.Show(String.Format
				(CaeProjectLocalizationDictionary.ШаблонДляВыносок__0__ОпределенНекорректно.GetLocalizedString(),
				 patternItem.Text),
				CaeProjectLocalizationDictionary.ОшибкаШаблона.GetLocalizedString(), MessageBoxButton.OK,
				MessageBoxImage.Error);
		}

		private INotePatternItem ConvertFromOldValue(object obj, int dataType)
		{
			return _noteConverter.Convert(obj, dataType);
		}

		/// <summary>
		/// Adds a pattern note to a device unless the device already carries a note with that
		/// pattern's name. The note is placed at the device's area position plus a scaled shift,
		/// rotated to match the device orientation.
		/// </summary>
		public void CreateNote(IAcadNode obj, ICaeNotePatternItem patternItem, bool doRotation, Point3d shiftVec)
		{
			GlobalId[] noteIds;
			_woAttributeManager.GetObjectNotes(obj.AcId, out noteIds);

			if (!patternItem.IsPatternValid)
			{
				ProcessInvalidPatternItem(patternItem);
				return;
			}

			foreach (var id in noteIds)
			{
				string patternName;
				int typeToName;
				_woAttributeManager.GetNoteDataType(id, out patternName, out typeToName);

				if (string.IsNullOrEmpty(patternName))
				{
					var cnpItem = ConvertFromOldValue(obj, typeToName) as CaeNotePatternItem;
					// If a legacy note cannot be converted, creation is abandoned entirely.
					if (cnpItem == null) return;
					if (cnpItem.Name == patternItem.Name) return;
				}

				// For legacy notes patternName is empty, so this compares an empty name with the
				// pattern's name.
				if (patternName == patternItem.Name) return;
			}

			var device = obj as ICaeDevice;
			if (device == null) return;
			var areaPosition = device.AreaPosition;

			var orientationVector = new Point3d(-1, 0, 0);
			if (doRotation) orientationVector = device.Rotation;
			// Without doRotation the orientation is (-1,0,0), which is pi away from +X, so the
			// third range applies and the shift is used unrotated.
			var rotAngle = MathUtils.AngleBetweenVectors(orientationVector, new Point3d(1, 0, 0), new Point3d(0, 0, 1));

			shiftVec = _documentScale.GetPaperScale(device.AcId.paperId)*shiftVec;
			var shiftVector = new Point3d();
			// The ranges overlap at their edges and later assignments win: at exactly 5π/4 or 7π/4
			// the last branch applies. ChangePosition uses the same ranges.
			if (rotAngle <= Math.PI/4 || rotAngle >= 7*Math.PI/4)
				shiftVector = shiftVec.GetRotated(new Point3d(0, 0, 1), Math.PI);
			if (rotAngle > Math.PI/4 && rotAngle < 3*Math.PI/4)
				shiftVector = shiftVec.GetRotated(new Point3d(0, 0, 1), Math.PI/2);
			if (rotAngle >= (3*Math.PI/4) && rotAngle <= (5*Math.PI/4))
				shiftVector = shiftVec;
			if (rotAngle >= (5*Math.PI/4) && rotAngle <= (7*Math.PI/4))
				shiftVector = shiftVec.GetRotated(new Point3d(0, 0, 1), 3*Math.PI/2);

			var whereToPlaceNote = areaPosition + shiftVector;

			var noteViewType = patternItem.NoteViewType;
			var arrowType = patternItem.ArrowType;
			if (!patternItem.HasOutLine) arrowType = AcadNoteLineArrow.NONE;

			string[] strings;
			try
			{
				var list = new List<string>();
				list.AddRange(patternItem.Process(device));
				strings = list.ToArray();
			}
			catch (Exception e)
			{
				ProcessExceptionForPatternItem(patternItem, e);
				return;
			}

			var noteObjectId = _woAttributeManager.AddNoteToObject(obj.AcId,
			                                                       (int)noteViewType,
			                                                       patternItem.Name,
			                                                       (int)arrowType,
			                                                       strings,
			                                                       whereToPlaceNote,
			                                                       NoteShift);

			if (noteObjectId.IsNull) return;

			var noteAttr = obj.Net.OpenObject(noteObjectId) as AcadAttributeNote;
			if (noteAttr != null)
			{
				// Text height and style are set on the note directly here, rather than made
				// current first as MakeNote does.
				noteAttr.IsLine = patternItem.HasSplitLine;
				noteAttr.IsBorder = patternItem.HasRectBorder;
				noteAttr.IsWipeout = patternItem.HideBackground;

				noteAttr.TextSize = patternItem.TextHeight;
				if (!string.IsNullOrEmpty(patternItem.TextStyle))
					noteAttr.TextsStyle = patternItem.TextStyle;
			}

			_noteLayerService.SetDefaultLayerRule(obj.Net, noteObjectId);
			_noteLayerService.SetNoteLayer(obj.Net, noteObjectId);
			// Called even when noteAttr is null; the offset is then computed but nothing is moved.
			ChangePosition(noteAttr, rotAngle, whereToPlaceNote, noteObjectId);
		}

		/// <summary>
		/// Offsets the note from the anchor by half or full sizes of its text rectangle, depending
		/// on the quadrant. For a box 10 wide and 4 high at an angle of π, width=5 and height=2,
		/// giving an offset of (-5,-4).
		/// </summary>
		private void ChangePosition(AcadAttributeNote noteAttr, double rotAngle, Point3d resultPosition, GlobalId noteId)
		{
			Point3d boundsMin;
			Point3d boundsMax;
			_woAttributeManager.GetNoteDataRect(noteId, out boundsMin, out boundsMax);
			double height = (boundsMax.Y - boundsMin.Y)/2;
			double width = (boundsMax.X - boundsMin.X)/2;

			var position = new Point3d();

			if (rotAngle <= Math.PI/4 || rotAngle >= 7*Math.PI/4)
				position = new Point3d(position.X - width, position.Y, position.Z);
			if (rotAngle > Math.PI/4 && rotAngle < 3*Math.PI/4)
				position = new Point3d(position.X, position.Y - height, position.Z);
			if (rotAngle >= (3*Math.PI/4) && rotAngle <= (5*Math.PI/4))
				position = new Point3d(-width, -2*height, position.Z);
			if (rotAngle >= (5*Math.PI/4) && rotAngle <= (7*Math.PI/4))
				position = new Point3d(-2*width, -height, position.Z);

			resultPosition += position;
			if (noteAttr == null) return;

			noteAttr.Position = resultPosition;
		}

		/// <summary>
		/// Loads the whole net and collects the notes of every non-joint node on the current paper.
		/// It deletes them only after iterating net.Nodes, then saves the modified objects.
		/// </summary>
		public void RemoveNotes()
		{
			var net = _netFactory.NewNet();
			net.Load(false);

			var curPaper = _acadDBSetter.GetCurrentPaperId();
			var notes = new List<GlobalId>();

			foreach (var obj in net.Nodes)
			{
				var acadNode = obj as AcadNode;
				if (acadNode == null || acadNode.AcId.paperId != curPaper || acadNode is IJointObject) continue;

				GlobalId[] objNotes;
				_woAttributeManager.GetObjectNotes(acadNode.AcId, out objNotes);
				notes.AddRange(objNotes);
			}

			foreach (var node in notes.Select(net.OpenObject).OfType<AcadAttributeNote>())
			{
				node.Delete();
			}

			net.ModelObjects.SaveMeModifiedObjects();
		}

		/// <summary>
		/// Each value of the enum T is treated as a bank collection type id, so T must be an enum
		/// with an int underlying type or the cast fails. Notes on all matching nodes are restyled
		/// with the active pattern.
		/// </summary>
		public void ConvertObjects<T>()
		{
			_bankCollectionService.LoadBank();
			var devMinus = typeof(T);
			var listDev = Enum.GetValues(devMinus).Cast<int>().ToList();
			var ids = GetObjectsForMarking(listDev);
			var net = _netFactory.NewNet();
			var currentPattern = GetPattern();
			foreach (var node in ids.Select(id => net.OpenObject(id)).OfType<AcadNode>())
			{
				ConvertNotes(node, currentPattern);
			}
		}

		/// <summary>
		/// Concatenates the ids from each collection as returned; an id found under two type values
		/// appears twice.
		/// </summary>
		private IEnumerable<GlobalId> GetObjectsForMarking(IEnumerable<int> typeIdList)
		{
			var ids = new List<GlobalId>();
			foreach (var typeId in typeIdList)
			{
				GlobalId[] bankCollId;
				_bankCollectionService.GetBankColl(out bankCollId, typeId);
				ids.AddRange(bankCollId);
			}

			return ids;
		}

		/// <summary>
		/// Registers a legacy mapping with the converter that GetPatternItem uses for notes stored
		/// without a pattern name.
		/// </summary>
		public void AddNoteConvertItem(string text, NoteTypeEnum noteType)
		{
			_noteConverter.AddNoteConvertItem(text, noteType);
		}
	}
}
