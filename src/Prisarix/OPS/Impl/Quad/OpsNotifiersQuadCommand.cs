/*
 * Puts a quad-menu entry on selections of notifier objects, and choosing it opens the notifiers
 * floating window through the injected window service. The selection only decides whether the
 * entry applies.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Impl.TreeFloatingPpServices;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Impl.Quad
{
   [CommonPrisarixCommandsQuadGroup]
   sealed class OpsNotifiersQuadCommand : IQuadMenuCommand, INameable
   {
      private readonly INotifiersFloatingWindowService _notifiersFloatingWindowService;

      public OpsNotifiersQuadCommand(INotifiersFloatingWindowService notifiersFloatingWindowService)
      {
         _notifiersFloatingWindowService = notifiersFloatingWindowService;
      }

      #region IQuadMenuCommand Members

      /// <summary>
      /// Enumerable.All is true for an empty collection, so an empty selection is also accepted. A
      /// single non-notifier in the selection hides the entry.
      /// </summary>
      public bool Support(ReadOnlyCollection<IAcadObject> objects)
      {
         return objects.All(o => o is IOpsNotifier);
      }

      /// <summary>
      /// The selected objects are not passed on, so the window opens the same way for any accepted
      /// selection.
      /// </summary>
      public void Invoke(ReadOnlyCollection<IAcadObject> objects)
      {
         _notifiersFloatingWindowService.ShowNotifiersFloatingWindow();
      }

      #endregion

      #region INameable Members

      public string Name
      {
         get { return "CW_SHOW_OPS_NOTIFIERS"; }
      }

      #endregion

      public string Label
      {
         get { return LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.显示通报器列表_Quad); }
      }

      public bool SupportMultipleObjects { get { return true; } }
   }
}
