/*
 * Two after-calculation actions push calculated parameters back to their source objects. The
 * variant without open drawings copies each model object's parameters to its owner while a
 * progress form counts them. The full variant runs that first, then passes only the objects
 * flagged as changed to the updater, with true as its last argument.
 */
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Acad;
using Prisarix.Heating.Nets.Calc.CalcHelpers;

namespace Prisarix.Heating.Nets.Calc
{
	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
	internal sealed class CopyCalcDataToOwnersAction : IHeatingNetworkAfterCalcAction
	{
		public void Action(IAcadNet net,
						   IHeatingCalcNetwork network,
						   ICwCadDocService servicesDocuments,
						   IEngProjectService servicesProject,
						   IAcadWoLinker servicesLinkService)
		{
			new CopyCalcDataToOwnersWithoutOpenDwgAction().Action(net, network, servicesDocuments, servicesProject, servicesLinkService);

			// Filtering runs after the copy, so IsChanged is read only once every owner has
			// received its parameters.
			var changedDevices = network.ModelObjects.OfType<IHtNeedUpdateAfterCalcObject>().Where(dev => dev.IsChanged).ToList();
			HtAfterCalcObjectsUpdater.UpdateCalcDevices(changedDevices, servicesDocuments, servicesProject, servicesLinkService, true);
		}
	}
	
	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
	internal sealed class CopyCalcDataToOwnersWithoutOpenDwgAction : IHeatingNetworkAfterCalcAction
	{
		public void Action(IAcadNet net,
			IHeatingCalcNetwork network,
			ICwCadDocService servicesDocuments,
			IEngProjectService servicesProject,
			IAcadWoLinker servicesLinkService)
		{
			using(var form = new Studio.Forms.ProgressForm(network.ModelObjects.Count))
			{
				form.Show();
				form.ProgressHeaderText = Platform.Localization.LocalizationManagerExtension.GetLocalizedString<Localization.HtNetsLocalizationDictionary>(
					Localization.HtNetsLocalizationDictionary.ПереносДанныхНаПланировки);
				form.Update();
				foreach(var model in network.ModelObjects)
				{
					model.CopyParamsToOwner();
					// One step per object, matching the form's maximum of ModelObjects.Count.
					form.ProgressValue++;
				}
			}
		}
	}
}
