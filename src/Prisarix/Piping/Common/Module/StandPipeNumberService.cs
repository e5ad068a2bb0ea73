/*
 * Asks the user to pick stand pipes in sequence and renames them with a localized numbered label,
 * counting from 1 in selection order. Single stand pipes get the number in TrunkName and twin
 * stand pipes get it in Label. Null ids, unopenable ids and other object kinds are skipped without
 * using up a number.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Module
{
	[Component]
	public sealed class StandPipeNumberService : IStandPipeNumberService
	{
		private readonly IScaledSelectionService _acadServicesScaledSelection;
		private readonly IAcadNetFactory _netFactory;

		public StandPipeNumberService(IScaledSelectionService acadServicesScaledSelection, IAcadNetFactory netFactory)
		{
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
			Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));

			this._acadServicesScaledSelection = acadServicesScaledSelection;
			this._netFactory = netFactory;
		}

		public void NumberStandPipes()
		{
			// The prompt asks for a sequence, so the order of the returned ids sets the numbering.
			GlobalId[] guids =
				this._acadServicesScaledSelection.SelectWoSet(
					"\n" + PipingCommonLocalizationDictionary.УкажитеПоследовательностьСтояковДляИхАвтоматическогоИменования.GetLocalizedString());

			IAcadNet net = this._netFactory.NewNet();

			// Advances only after a rename, so skipped ids leave no gaps. Picking a stand pipe,
			// then some other object, then a twin stand pipe gives numbers 1 and 2.
			int i = 1;

			// A null selection ends the command without renaming anything.
			if(guids == null)
			{
				return;
			}

			foreach(GlobalId id in guids)
			{
				if(id.IsNull)
				{
					continue;
				}

				IAcadObject res = net.OpenObject(id);

				if(res == null)
				{
					continue;
				}

				TbStandPipe sp = res as TbStandPipe;

				if(sp != null)
				{
					sp.TrunkName = string.Format(PipingCommonLocalizationDictionary.Ст__0_.GetLocalizedString(), i);
					sp.Save();
					i++;
				}

				TbTwinStandPipe tsp = res as TbTwinStandPipe;

				if(tsp != null)
				{
					tsp.Label = string.Format(PipingCommonLocalizationDictionary.Ст__0_.GetLocalizedString(), i);
					tsp.Save();
					i++;
				}
			}
		}
	}
}
