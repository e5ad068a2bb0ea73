/*
 * Adds and removes slot sockets on control devices. AddDevice creates a socket through the
 * injected or default ISlotSocketCreator, in the device's net and paper, then gives it the first
 * unused number in the localized name format and attaches it. DeleteDevice removes only non-input
 * sockets whose parent is a control device.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Composer;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Composers
{
  [Composer]
  internal sealed class OpsMasterDeviceComposer : OpsComposeBase
  {
    private ISlotSocketCreator ChildCreator { get; }

    public OpsMasterDeviceComposer()
    {
      ChildCreator = new SlotSocketCreator();
    }
    public OpsMasterDeviceComposer(ISlotSocketCreator childCreator)
    {
        ChildCreator = childCreator;
    }

    protected override bool CheckDeleteObj(IAcadObject acadObject)
    {
      return (acadObject is IOpsSlotSocket ss && !ss.IsInput);
    }

    public override void AddDevice(IAcadObject obj)
    {
      if(!(obj is IControlDevice networkDevice)) return;

      var ss = ChildCreator.CreateChild(networkDevice.Net, networkDevice.AcId.paperId);
      // If the creator returns null, the method stops without changing the device.
      if (ss == null) return;

      var slots = obj.GetChildren<IOpsSlotSocket>();
      var _ssNumber = 1;
      // Counts up from 1 until no existing socket name matches, so sockets numbered 1 and 3 give
      // the new one the number 2.
      while (slots.Any(ss => ss.Name == string.Format(OpsCoreLocalizationDictionary.Шлейф_0_.GetLocalizedString(), _ssNumber)))
        _ssNumber++;
      ss.Name = string.Format(OpsCoreLocalizationDictionary.Шлейф_0_.GetLocalizedString (), _ssNumber);      
      obj.AddChild(ss);
    }

    public override bool DeleteDevice(IAcadObject obj)
    {
      return obj.ParentObject is IControlDevice && DeleteObject(obj);
    }



    protected override bool IsSupportingRootObject(IAcadObject obj)
    {
      return obj is IControlDevice;
    }
  }
}
