/*
 * Turns the current CAD selection, or an interactive pick when nothing is selected, into opened
 * CAD objects. Ids come from the selection service. They are opened either through the object open
 * service or through a net created for each call, and the results are filtered to the requested
 * type.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using CL = Prisarix.Acad.Localization;

namespace Prisarix.Acad.ObjectService
{
	/// <summary>
	/// Отвечает за выбор объектов в CAD.
	/// </summary>
	[Component]
	public sealed class CadOpenService : ICadOpenService
	{
		private readonly IAcadObjectOpenService _openService;
		private readonly ICadSelectionService _selectionService;
		private readonly Net.IAcadNetFactory _netFactory;

		public CadOpenService(ICadSelectionService selectionService, IAcadObjectOpenService openService,
			Net.IAcadNetFactory netFactory)
		{
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
			Guard.ThrowIf.Argument.IsNull(selectionService, nameof(selectionService));
			Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
			_selectionService = selectionService;
			_openService = openService;
			_netFactory = netFactory;
		}


		public IReadOnlyList<IAcadObject> GetSelectedAcadObjects()
		{
			var globalIds = _selectionService.GetSelectedGlobalIds();
			// Ids that fail to open come back as null and are dropped, so the list can be shorter
			// than the selection.
			return globalIds.Select(_openService.OpenObject<IAcadObject>).Where(o => o != null).ToList().AsReadOnly();
		}

		public IReadOnlyList<IAcadObject> GetSelectedOrSelectObjects()
		{
			return GetSelectedOrSelectObjects<IAcadObject>();
		}

		public IReadOnlyList<T> GetSelectedOrSelectObjects<T>() where T : class, IAcadObject
		{
			var globalIds = _selectionService.GetSelectedGlobalIds();
			// Only an empty selection brings up the prompt, so an existing selection is used as
			// is.
			if (globalIds.Count == 0)
			{
				globalIds = _selectionService.SelectObjects();
			}

			// Objects are opened through a net made for this call. OfType drops the nulls that
			// OpenObject returns when no project is open, along with objects not of type T.
			var net = _netFactory.NewNet();
			return globalIds.Select(net.OpenObject).OfType<T>().ToList().AsReadOnly();
		}

		public IReadOnlyList<T> GetSelectedOrSelectObjects<T>(string prompt) where T : class, IAcadObject
		{
			var globalIds = _selectionService.GetSelectedGlobalIds();
			if (globalIds.Count == 0)
			{
				// Same flow as the overload above, but the caller's prompt text is passed to the
				// selection.
				globalIds = _selectionService.SelectObjects(prompt);
			}

			var net = _netFactory.NewNet();
			return globalIds.Select(net.OpenObject).OfType<T>().ToList().AsReadOnly();
		}

		public T GetSelectedOrSelectObject<T>() where T : class, IAcadObject
		{
			// Uses the localized "specify object" text as the default prompt.
			var message = CL.CadToolwareLocalizationDictionary.УкажитеОбъект.GetLocalizedString();

			return GetSelectedOrSelectObject<T>(message);
		}

		public T GetSelectedOrSelectObject<T>(string prompt) where T : class, IAcadObject
		{
			// Only the first selected id is used. If it, or the default value given for an empty
			// selection, reports IsNull, the user is asked to pick one object.
			var globalId = _selectionService.GetSelectedGlobalIds().FirstOrDefault();
			if (globalId.IsNull)
			{
				globalId = _selectionService.SelectObject(prompt);
			}

			return _openService.OpenObject<T>(globalId);
		}
	}
}
