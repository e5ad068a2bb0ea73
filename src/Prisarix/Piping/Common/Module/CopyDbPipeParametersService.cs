/*
 * Copies pipe parameters from one object to any number of others chosen by the user. CopyFrom
 * reads the source's trace threads once, then prompts repeatedly. For every nested trace thread of
 * each picked object that opens, it copies the catalogue id and insulation from the source thread
 * with the same system.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Piping.Common.Module
{
	[Component]
	internal class CopyDbPipeParametersService : ICopyDbPipeParametersService
	{
		private readonly ITubeThreadsProvider _tubeThreadsProvider;
		private readonly IScaledSelectionService _selectionService;
		private readonly IAcadNetFactory _netFactory;

		public CopyDbPipeParametersService(
			ITubeThreadsProvider tubeThreadsProvider,
			IScaledSelectionService selectionService,
			IAcadNetFactory netFactory)
		{
			Guard.ThrowIf.Argument.IsNull(tubeThreadsProvider, nameof(tubeThreadsProvider));
			Guard.ThrowIf.Argument.IsNull(selectionService, nameof(selectionService));
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
			
			_tubeThreadsProvider = tubeThreadsProvider;
			_selectionService = selectionService;
			_netFactory = netFactory;
		}

		public void CopyFrom(IAcadObject sourceObject)
		{
			Guard.ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));

			var sourceThreads = _tubeThreadsProvider.GetTraceThreads(sourceObject);
			var net = _netFactory.NewNet();

			var selectionMessage = LocalizationManagerExtension.GetLocalizedString<PipingCommonLocalizationDictionary>(PipingCommonLocalizationDictionary.УкажитеОбъектДляВставкиПараметровТрубы);

			// The loop ends when the selection returns GlobalId.Null. Continue jumps to that
			// check, so a pick that fails to open just prompts again.
			GlobalId result;
			do
			{
				result = _selectionService.SelectWo(selectionMessage);

				if (!net.TryOpenObjectAs(result, out IAcadObject destination))
					continue;

				CopyPipeParameters(destination, sourceThreads);

			} while (result != GlobalId.Null);
		}

		private static void CopyPipeParameters(IAcadObject destination, IReadOnlyList<ITbTraceThread> sourceThreads)
		{
			foreach (ITbTraceThread tubePart in destination.GetChildrenRecursively<ITbTraceThread>())
			{
				// Threads are matched by system only. When the source has several threads of one
				// system the first wins, and threads of systems the source lacks are left
				// unchanged.
				var sameSystem = sourceThreads.FirstOrDefault(t => t.SystemId == tubePart.SystemId);

				if (sameSystem == null)
					continue;

				tubePart.DbId = sameSystem.DbId;
				tubePart.InsulationThickness = sameSystem.InsulationThickness;
				tubePart.InsulationId = sameSystem.InsulationId;

				// Each changed thread is saved on its own, and the view is redrawn once after all
				// of them.
				tubePart.SaveMe();
			}

			if (destination is IObjectView view)
			{
				view.UpdateView();
			}
		}
	}
}
