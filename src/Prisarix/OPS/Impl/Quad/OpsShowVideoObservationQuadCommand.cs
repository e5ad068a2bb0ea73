/*
 * Offers a quad-menu entry for selections made up of security cameras, and choosing it asks the
 * injected video observation service to show its floating window.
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
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;

namespace Prisarix.OPS.Impl.Quad
{
   [CommonPrisarixCommandsQuadGroup]
   sealed class OpsShowVideoObservationQuadCommand : IQuadMenuCommand, INameable
   {
      private readonly IVideoObservationFloatingWindowService _service;

      public OpsShowVideoObservationQuadCommand(IVideoObservationFloatingWindowService service)
      {
         _service = service;
      }

      /// <summary>
      /// True only when every selected object is a security camera, or when the selection is empty,
      /// since All holds vacuously.
      /// </summary>
      public bool Support(ReadOnlyCollection<IAcadObject> objects)
      {
         return objects.All(o => o is IOpsSecurityCamera);
      }

      /// <summary>
      /// The selection is ignored here because Support has already decided that the entry applies.
      /// </summary>
      public void Invoke(ReadOnlyCollection<IAcadObject> objects)
      {
         _service.ShowVideoObservationFloatingWindow();
      }

      #region INameable Members

      public string Name
      {
         get { return "CW_SHOW_VIDEO_OBSERVATION"; }
      }

      #endregion

      public string Label
      {
         get { return LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.显示视频观察窗口_Quad); }
      }

      /// <summary>
      /// Together with Support, this lets one entry serve a selection of several cameras at once.
      /// </summary>
      public bool SupportMultipleObjects { get { return true; } }
   }
}
