/*
 * Performs a one-time renumbering of water system ids on piping objects. It is triggered only when
 * systemSettings.xml exists next to the current project file. Every tube-system node in the loaded
 * net with a system id above 2 is shifted down by 2, moved to its new layer and saved, and the
 * layer of its resulting system is created on its paper. Traces get the same shift on their second
 * system id. The settings file is deleted at the end, and that deletion is what stops later calls
 * from converting again.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Common.Nets;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils;
using System.IO;

namespace Prisarix.Heating.Nets.Module
{
    [Component]
    public sealed class HtTubeSystemsConverter : IHtTubeSystemsConverter, Prisarix.CAE.IFaces.ISimpleConverter
    {
        private readonly IAcadLayerService _acadLayerService;
        private readonly IWaterSystemService _waterSystemService;
        private readonly IWoBankCollection _bankCollectionService;
        private readonly ICaeApplication _caeApplication;
        private readonly IAcadNetFactory _netFactory;

        public HtTubeSystemsConverter(IAcadLayerService acadLayerService, IWaterSystemService waterSystemService, IWoBankCollection bankCollectionService, ICaeApplication caeApplication, IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
            Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
            Guard.ThrowIf.Argument.IsNull(acadLayerService, nameof(acadLayerService));
            Guard.ThrowIf.Argument.IsNull(waterSystemService, nameof(waterSystemService));
            _acadLayerService = acadLayerService;
            _waterSystemService = waterSystemService;
            _bankCollectionService = bankCollectionService;
            _caeApplication = caeApplication;
            _netFactory = netFactory;
        }

        /// <summary>
        /// Конвертация настроек систем на трубопроводе систем после удаления системы бойлерной с id = 2
        /// </summary>
        [System.Obsolete]
        public void Convert()
        {
            // The existence of the settings file is the only condition checked.
            if (!IsNeedConvert())
            {
                return;
            }

            _bankCollectionService.LoadBank();
            var net = _netFactory.NewNet();
            net.Load(false, null);
            foreach (INode node in net.Nodes)
            {
                if (node is ITubeSystem tubeSystem)
                {
                    // A direct cast: an ITubeSystem node that is not also an IAcadObject throws
                    // InvalidCastException.
                    var aco = (IAcadObject)node;
                    // Example: SystemId 5 becomes 3. SystemId 2 or 1 is left as it is and its
                    // object is not saved.
                    if (tubeSystem.SystemId > 2)
                    {
                        tubeSystem.SystemId -= 2;
                        _waterSystemService.SetLayerForObject((IAcadNode)node, tubeSystem.SystemId);
                        aco.Save();
                    }
                    // Runs for every tube-system node, converted or not, using the id the node
                    // holds after any shift.
                    CreateLayerForSystem(tubeSystem.SystemId, aco.AcId.paperId);
                    if (node is TbTrace trace)
                    {
                        // The second id is shifted on its own. For example, SystemId 4 with
                        // SecondTubeSystemId 2 ends up as 2 and 2. The layer for the second system
                        // is created only when it was shifted.
                        if (trace.SecondTubeSystemId > 2)
                        {
                            trace.SecondTubeSystemId -= 2;
                            trace.Save();
                            CreateLayerForSystem(trace.SecondTubeSystemId, aco.AcId.paperId);
                        }
                    }
                }
            }

            var settingsPath = WaterSettingsPath;
            // Deleting the file is the step that marks the conversion as done. If an exception
            // happens earlier, the file stays and the whole pass runs again next time.
            File.Delete(settingsPath);
        }

        private bool IsNeedConvert()
        {
            var settingsPath = WaterSettingsPath;
            // File.Exists returns false for a null path, so a project path with no directory part
            // never triggers the conversion.
            return File.Exists(settingsPath);
        }


        private string WaterSettingsPath
        {
            get
            {
                // Yields null when the project path has no directory part, and IsNeedConvert then
                // returns false.
                var path = System.IO.Path.GetDirectoryName(_caeApplication.CurProject.Path);
                return string.IsNullOrEmpty(path) ? null : OS.PathCombiner.Combine(path, "systemSettings.xml");
            }
        }

        private void CreateLayerForSystem(int systemId, int paperId)
        {
            // GetSystem may return null; the ?. operator and the check below mean that an unknown
            // id simply creates no layer.
            var system = _waterSystemService.GetSystem(systemId)?.GetLayer();
            if (system != null)
            {
                _acadLayerService.CreateLayer(paperId, system);
            }
        }
    }
}
