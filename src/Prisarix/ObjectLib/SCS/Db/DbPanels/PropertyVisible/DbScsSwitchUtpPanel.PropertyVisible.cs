using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.ObjectLib.SCS.Db.Enums;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.PropertyVisible;

/// <summary>
/// Visibility filters that show or hide property-grid fields from the current state of the object.
/// </summary>
public class PropertyVisible
{
   public sealed class IsCommutatorVisible : IFilterPropertyProvider
   {
      private readonly DbScsCommutatorPanel _device;

      public IsCommutatorVisible(DbScsCommutatorPanel device)
      {
         Guard.ThrowIf.Argument.IsNull(device);
         _device = device;
      }

      /// <summary>
      /// Visible only for Commutator; Server and Other hide it.
      /// </summary>
      public bool Visible => _device.DeviceType == ActiveDeviceType.Commutator;
   }

   public sealed class IsShowPortOwnerPrps : IFilterPropertyProvider
   {
      private readonly IShowPortOwnerPrpsProvider _panel;

      public IsShowPortOwnerPrps(IShowPortOwnerPrpsProvider panel)
      {
         Guard.ThrowIf.Argument.IsNull(panel);
         _panel = panel;
      }

      /// <summary>
      /// Follows the panel's IsShowPortOwnerPrps flag on every read.
      /// </summary>
      public bool Visible => _panel.IsShowPortOwnerPrps;
   }

   public sealed class IsShowUserActiveTypeDevice : IFilterPropertyProvider
   {
      private readonly DbScsCommutatorPanel _device;

      public IsShowUserActiveTypeDevice(DbScsCommutatorPanel device)
      {
         Guard.ThrowIf.Argument.IsNull(device);
         _device = device;
      }

      /// <summary>
      /// Visible only when the device type is Other.
      /// </summary>
      public bool Visible => _device.DeviceType == ActiveDeviceType.Other;
   }

   public sealed class IsPreAssembledPanelType : IFilterPropertyProvider
   {
      private readonly DbScsSwitchUtpPanel _panel;

      public IsPreAssembledPanelType(DbScsSwitchUtpPanel panel)
      {
         Guard.ThrowIf.Argument.IsNull(panel);
         _panel = panel;
      }

      /// <summary>
      /// Visible only for PreAssembled panels; the Assembled panels used by the kit hide it.
      /// </summary>
      public bool Visible => _panel.PanelType == PatchPanelType.PreAssembled;
   }
}
