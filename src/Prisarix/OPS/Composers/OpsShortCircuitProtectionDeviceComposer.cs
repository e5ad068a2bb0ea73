/*
 * Adds and removes slot sockets on short-circuit protection devices. A new socket is numbered by
 * the count of sockets already attached, and the device is renumbered after every removal attempt.
 */
using Prisarix.Acad;
using Prisarix.CAE.Composer;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Composers
{
  [Composer]
  internal sealed class OpsShortCircuitProtectionDeviceComposer : OpsComposeBase
  {
    private ISlotSocketCreator ChildCreator { get; }
    public OpsShortCircuitProtectionDeviceComposer()
    {
      ChildCreator = new SlotSocketCreator();
    }
    public OpsShortCircuitProtectionDeviceComposer(ISlotSocketCreator childCreator)
    {
        ChildCreator = childCreator;
    }

    public override void AddDevice(IAcadObject obj)
    {
      if(!(obj is IOpsShortCircuitProtectionDevice box)) return;

      AddSlotSocket(box);
    }

    private void AddSlotSocket(IOpsShortCircuitProtectionDevice box)
    {
      var ss = ChildCreator.CreateChild(box.Net, box.AcId.paperId);
      if(ss == null) return;

      // The numbering is zero-based: a device that already has two sockets gives the new one index
      // 2, and the first socket ever added gets index 0.
      var i = box.GetChildren<IOpsSlotSocket>().Count;
      ss.Name = string.Format(OpsCoreLocalizationDictionary.Отх_Гр_Контактов_0_.GetLocalizedString(), i);
      ss.ReturnCable = false;
      box.AddChild(ss);      
    }

    public override bool DeleteDevice(IAcadObject obj)
    {
      // Objects whose parent is not a short-circuit protection device are left alone and the
      // method reports false.
      if(!(obj.ParentObject is IOpsShortCircuitProtectionDevice)) return false;

      // The owning device is captured before the delete, while obj is still attached to it.
      var root = GetOperatingObject(obj);
      var result = DeleteObject(obj);

      // Renumbering runs even when CheckDeleteObj refused the delete, for example for an input
      // socket.
      RenumberStructureElements(root);

      return result;
    }

    protected override bool IsSupportingRootObject(IAcadObject obj)
    {
      return obj is IOpsShortCircuitProtectionDevice;
    }

    protected override bool CheckDeleteObj(IAcadObject acadObject)
    {
      return (acadObject is IOpsSlotSocket ss && !ss.IsInput);
    }
  }
}
