/*
 * Turns CAD selections into global ids for the objects the object factory recognises. Interactive
 * picks go through the scaled selection service. The current selection is read from the selection
 * manager and tagged with the current paper id. The combined methods use the existing selection
 * first and prompt only when it is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Extensions;
using CL = Prisarix.Acad.Localization;

namespace Prisarix.Acad.ObjectService
{
	/// <summary>
	/// Отвечает за выбор объектов в CAD.
	/// </summary>
	[Component]
	public sealed class CadSelectionService : ICadSelectionService
	{
		private readonly IAcadArxService _acadArxService;
		private readonly ICwCadSelectionManager _cwCadSelectionManager;
		private readonly IAcadDBSetter _acadDBSetter;
		private readonly IScaledSelectionService _scaledSelectionService;
		private readonly IWoFactory _woFactory;

		public CadSelectionService(ICwCadSelectionManager cwCadSelectionManager, IAcadArxService acadArxService,
			IAcadDBSetter acadDBSetter, IWoFactory woFactory, IScaledSelectionService scaledSelectionService)
		{
			Guard.ThrowIf.Argument.IsNull(scaledSelectionService, nameof(scaledSelectionService));
			Guard.ThrowIf.Argument.IsNull(woFactory, nameof(woFactory));
			Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
			Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
			Guard.ThrowIf.Argument.IsNull(cwCadSelectionManager, nameof(cwCadSelectionManager));
			_cwCadSelectionManager = cwCadSelectionManager;
			_acadArxService = acadArxService;
			_acadDBSetter = acadDBSetter;
			_woFactory = woFactory;
			_scaledSelectionService = scaledSelectionService;
		}

		public IReadOnlyList<GlobalId> SelectObjects()
		{
			var message = CL.CadToolwareLocalizationDictionary.УкажитеНаборОбъектов.GetLocalizedString();

			return SelectObjects(message);
		}

		public IReadOnlyList<GlobalId> SelectObjects(string prompt)
		{
			var resultGlobalIds = new List<GlobalId>();
			// The prompt is started on a new line of the command prompt.
			var globalIds = _scaledSelectionService.SelectWoSet("\n" + prompt);
			// A null result from the picker becomes an empty list, so callers can test Count
			// without a null check.
			if (globalIds != null)
			{
				resultGlobalIds.AddRange(globalIds);
			}
			return resultGlobalIds;
		}

		public GlobalId SelectObject()
		{
			var message = CL.CadToolwareLocalizationDictionary.УкажитеОбъект.GetLocalizedString();
			return _scaledSelectionService.SelectWo(message);
		}

		public GlobalId SelectObject(string prompt)
		{
			return _scaledSelectionService.SelectWo("\n" + prompt);
		}

		public IReadOnlyList<GlobalId> GetSelectedOrSelectObjects()
		{
			var globalIds = GetSelectedGlobalIds();
			if (globalIds.Count == 0)
			{
				globalIds = SelectObjects();
			}
			return globalIds;
		}

		public IReadOnlyList<GlobalId> GetSelectedGlobalIds()
		{
			ObjectId[] selectedObjects;
			_cwCadSelectionManager.GetObjectsSs(out selectedObjects);
			
			// An empty selection returns at once, before the paper id is read.
			if (selectedObjects.IsEmpty())
			{
				return Enumerable.Empty<GlobalId>().ToList();
			}

			// The paper id is read once, and every id from this selection gets the same one.
			var currentPaperId = _acadDBSetter.GetCurrentPaperId();

			var globalIds = new List<GlobalId>();
			// Null object ids are skipped before they are turned into handles.
			foreach (var objectId in selectedObjects.Where(objectId => !objectId.IsNull))
			{
				// A global id joins the handle from the native service with the current paper.
				var globalId = new GlobalId
				{
					handle = _acadArxService.getGlobalIdByObjectId(objectId),
					paperId = currentPaperId
				};
				// Entities the factory does not recognise as its objects are dropped without
				// notice, so the result can be empty even when something is selected.
				if (_woFactory.IsWiseObject(globalId))
				{
					globalIds.Add(globalId);
				}
			}
			return globalIds;
		}

		public GlobalId GetSelectedOrSelectObject()
		{
			// Only the first recognised object counts. If it, or the default value given for an
			// empty result, reports IsNull, the user is prompted.
			var globalId = GetSelectedGlobalIds().FirstOrDefault();
			if (globalId.IsNull)
			{
				globalId = SelectObject();
			}
			return globalId;
		}
	}
}
