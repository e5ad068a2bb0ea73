/*
 * Connects a heating device to a riser picked by the user. The device is highlighted while the
 * pick is made, and the picked object must be a single or twin stand pipe. The device's choke
 * display is set to match and saved, then settings are loaded from the riser and the device.
 * Finally, a trace is drawn from a device connection point to the riser's main connection point.
 * HtDeviceSettings supplies the choke type and the flag that allows automatic connection. The
 * trace either goes straight or bends at one computed point.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.PipeSettings;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.CAE;
using System.Collections.Generic;

namespace Prisarix.Heating.Nets.Module
{
    [Component]
    public sealed class HtDeviceConnectService : IHtDeviceConnectService
    {
        private readonly IPipeSettingsFactory _pipeSettingsFactory;
        private readonly ICaeObjectHighlightService _caeObjectHighlightService;
        private readonly IAcadTraceManager _acadTraceManager;
        private readonly IPipeSettingPickerHt _pipeSettingPickerHt;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly IWoFactory _acadServicesWoFactory;

        public HtDeviceConnectService(IPipeSettingsFactory pipeSettingsFactory,
                                      ICaeObjectHighlightService caeObjectHighlightService,
                                      IAcadTraceManager acadTraceManager,
                                      IPipeSettingPickerHt pipeSettingPickerHt,
                                      IScaledSelectionService acadServicesScaledSelection,
                                      IWoFactory acadServicesWoFactory)
        {
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
            Guard.ThrowIf.Argument.IsNull(acadServicesWoFactory, nameof(acadServicesWoFactory));
            Guard.ThrowIf.Argument.IsNull(pipeSettingsFactory, nameof(pipeSettingsFactory));
            Guard.ThrowIf.Argument.IsNull(caeObjectHighlightService, nameof(caeObjectHighlightService));
            Guard.ThrowIf.Argument.IsNull(acadTraceManager, nameof(acadTraceManager));
            Guard.ThrowIf.Argument.IsNull(pipeSettingPickerHt, nameof(pipeSettingPickerHt));
            _pipeSettingsFactory = pipeSettingsFactory;
            _caeObjectHighlightService = caeObjectHighlightService;
            _acadTraceManager = acadTraceManager;
            _pipeSettingPickerHt = pipeSettingPickerHt;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _acadServicesWoFactory = acadServicesWoFactory;
        }

        /// <summary>
        /// This is read anew on each access, so it always reflects whatever the factory reports as
        /// current.
        /// </summary>
        private Piping.Common.Pipes.PipeSettings PipeSettings => _pipeSettingsFactory.GetCurrent();

        public void ConnectDevice(HeatingReDrawableDevice device, bool connectDirectly)
        {
            Guard.ThrowIf.Argument.IsNull(device, nameof(device));

            // The device is highlighted yellow only during the stand selection; Reset follows
            // right after.
            var connectHighLightInfo = new ConnectHighlightInfo();
            connectHighLightInfo.YellowObjects.Add(device.AcId);
            _caeObjectHighlightService.HighlightStructure(connectHighLightInfo);
            // A picked object that is not an AcadNode becomes null here and is rejected by the
            // type check below.
            var stand = SelectStand(device.Net) as AcadNode;
            _caeObjectHighlightService.Reset();

            var standPipe = stand as TbStandPipe;
            var twinStandPipe = stand as TbTwinStandPipe;

            // Anything other than a single or twin stand pipe, including a null result, ends
            // without touching the device.
            if (standPipe == null && twinStandPipe == null)
                return;

            device.ChokeDisplayType = standPipe != null ? 
                TubeSystemDisplayType.SingleTube : TubeSystemDisplayType.TwinTube;

            // The device is redrawn and saved before any trace is attempted, so the display change
            // persists even when no trace is made.
            device.UpdateView(false);
            device.SaveMe();

            CreateTrace(connectDirectly, stand, device);
        }

        private IAcadObject SelectStand(IAcadNet net)
        {
            return net.OpenObject(_acadServicesScaledSelection.SelectWo("\n" + HtNetsLocalizationDictionary.УкажитеСтояк.GetLocalizedString()));
        }

        private void CreateTrace(bool connectDirectly, [NotNull] AcadNode stand, HeatingReDrawableDevice device)
        {
            // Tube count is forced to two before settings are read, so any setter that checks it
            // sees two; the device is read after the stand and can override its values.
            _pipeSettingPickerHt.PipeSettings.TraceTubeCount = TbTraceTubeCount.Two;
            _pipeSettingPickerHt.GetParamsFromObject(stand);
            _pipeSettingPickerHt.GetParamsFromObject(device);

            // This flag is checked after the device's settings were taken; when it is false, no
            // trace is drawn.
            if (!HtDeviceSettings.Instance.IsChokeTypesValidForAutoConnection)
                return;

            // A single stand pipe is itself the connection node; for a twin pipe, the connection
            // point nearest the device's area position is used.
            var stCp = (stand is TbStandPipe ? (AcadNode)stand
                            : (stand as TbTwinStandPipe).GetNearestConnectionPoint(device.AreaPosition));

            if (stCp == null)
                return;

            Point3d standCp = default;
            int standCpIndex = default;
            // Both the device point for the chosen choke type and the stand's main point must be
            // found, or nothing is drawn.
            if (device.GetConnectionPoint(HtDeviceSettings.Instance.ChokeType, 
                    out var devCp, out var devCpIndex) && stCp.GetMainCpInfo(out standCp, out standCpIndex))
            {
                // The link goes from the device to the connection node found above, which for a
                // twin pipe is not the stand object itself.
                var trace = DrawTrace(stand.Net, devCp, devCpIndex, standCp, standCpIndex, connectDirectly, device.AcId, stCp.AcId);
                               
                if (trace != null)
                {
                    // Slope drawing is switched off in the current settings only once a trace
                    // exists, and the picker's data is then applied to that trace.
                    PipeSettings.TraceRouteOptions.DrawSlopeMode = Acad.SlopeTraceKit.DrawSlopeMode.None;
                    _pipeSettingPickerHt.SetDataToTrace(trace);
                }
            }
        }

        private TbTrace DrawTrace(IAcadNet net, Point3d deviceCp, int deviceCpIndex, Point3d standCp, int standCpIndex, bool connectDirectly, GlobalId deviceId, GlobalId standId)
        {
            // A direct link passes no intermediate points.
            if (connectDirectly)
                return _acadTraceManager.LinkObjects<TbTrace>(net,
                    deviceId, standId, deviceCp, standCp, deviceCpIndex, standCpIndex, null, string.Empty, null) as
                    TbTrace;

            Point3d devicePosition = default, devRotation;
            // The device rotation is read through a wrapper that is opened and closed inside the
            // using block.
            using (var wsWoWrapper = _acadServicesWoFactory.NewWsWoWrapper())
            {
                wsWoWrapper.WorkWith(deviceId);
                wsWoWrapper.Open();
                devRotation = wsWoWrapper.WoElement.Rotation;
                wsWoWrapper.Close();
            }
                

            // The bend point is computed from the device point, the device rotation and the stand
            // point; if that fails, null is returned and the caller skips trace setup.
            if (!Point3DExtension.GetPerpendicularPoint(out devicePosition, deviceCp, devRotation, standCp))
                return null;

            // The computed point is the trace's single intermediate vertex.
            return _acadTraceManager.LinkObjects<TbTrace>(net,
                deviceId, standId, deviceCp, standCp, deviceCpIndex, standCpIndex, null, string.Empty, new List<Point3d>() { devicePosition }) as
                TbTrace;
        }
    }
}
