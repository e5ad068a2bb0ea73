/*
 * Checks that each boiler's output is connected to a supply system. For each HeatingBoiler node,
 * the check takes the first TbBoilerOutput among its descendants and the TbVerticalPipeJoint that
 * is its parent. It then asks the water system service for the system with that joint's id. A
 * system flagged FeadSystem counts as a success. Any other system produces an error entry naming
 * the boiler.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.HeatingInput;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.WS;

namespace Prisarix.Heating.AddIn.Checks;

public sealed class HtBoilerConnectionCheck : CaeBaseCheck
{
	private readonly IWaterSystemService _systemService;

	public HtBoilerConnectionCheck(IAcadNet net) : base(net)
	{
		Text = HtAddinLocalizationDictionary.ПодключениеКотлаКПодающейМагистрали.GetLocalizedString();
		NameOfCheck = HtAddinLocalizationDictionary.ПроверкаПодключенияКПодающемуВыходуКотлаПодающейМагистрали.GetLocalizedString();
		// The service is resolved from the platform once, at construction, and is reused for every
		// boiler.
		_systemService = CwPlatform.ResolveNotNull<IWaterSystemService>();
	}

	protected override void Check()
	{
		foreach (var boiler in AcadNet.Nodes.OfType<HeatingBoiler>())
		{
			// Only the first output found is checked. Any further outputs of the same boiler are
			// ignored.
			var firstBinding = boiler.GetChildrenRecursively<TbBoilerOutput>().FirstOrDefault();
			if (firstBinding == null)
			{
				// Each of the three skips in this loop leaves the boiler uncounted. A boiler with
				// no output, no vertical joint or no matching system adds to neither count.
				continue;
			}

			var vJoint = firstBinding.GetParent<TbVerticalPipeJoint>() as TbVerticalPipeJoint;
			if (vJoint == null)
			{
				continue;
			}

			var system = _systemService.GetSystem(vJoint.SystemId);
			if (system == null)
			{
				continue;
			}

			if (system.FeadSystem)
			{
				CountSuccObject++;
			}
			else
			{
				var checkError = new CaeCheckErrorObj(string.Format(HtAddinLocalizationDictionary.КотелСистемы_1_КПодающемуВыходуПодключенаОбратнаяМагистраль.GetLocalizedString(), boiler.Name));
				checkError.AddErrorObj(boiler);
				ErrorList.Add(checkError);
				CountErrorObject++;
			}
		}
	}
}
