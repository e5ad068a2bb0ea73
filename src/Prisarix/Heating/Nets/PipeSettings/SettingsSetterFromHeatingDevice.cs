/*
 * Fills pipe settings from a heating device's present chokes and records in the shared
 * HtDeviceSettings which choke type to connect and whether automatic connection is allowed. When
 * the choke set is ambiguous, the user is asked for a type, first among non up-down chokes and
 * then among non-side chokes. The remaining one or two chokes of one type then set tube count,
 * start height, twin layout and spacing. Schema visualization follows the device's choke display,
 * and every thread gets the device's pipe id.
 */
using Prisarix.Kit.ImageContainer;
using JetBrains.Annotations;
using Prisarix.Platform.FormExtension;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Heating.Nets.Radiators;
using System;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.PipeSettings
{
    public sealed class SettingsSetterFromHeatingDevice : IPipeSettingsSetter
    {
        public Type FromObjType
        {
            get { return typeof(HeatingReDrawableDevice); }
        }

        public void SetDataToSettings(Piping.Common.Pipes.PipeSettings settings, object fromObj)
        {
            if (!(fromObj is HeatingReDrawableDevice device))
                return;

            // Only chokes marked present take part.
            var chokes = device.GetChildren<Choke>(typeof(Choke)).Where(c => c.IsPresent)
                .ToList();

            // This is reset on every call, so it stays false unless a branch below sets it.
            HtDeviceSettings.Instance.IsChokeTypesValidForAutoConnection = false;

            // A choice is needed when two non up-down chokes differ in type, or when four chokes
            // include none that is up-down. The vertical window is shown and the list is cut to
            // the chosen type; for example, four chokes of which two match leave two.
            if ((chokes.Count == 2 && !chokes[0].IsUpDownChoke && !chokes[1].IsUpDownChoke && chokes[0].ChokeType != chokes[1].ChokeType)
                || (chokes.Count == 4 && chokes.All(choke => !choke.IsUpDownChoke)))
            {
                var form = new SettingsChokesSelectionWindow(device.PropertyGridImage?.ToImageSource(), isHorizontal: false);
                form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
                var chosenType = form.ChokeType;
                HtDeviceSettings.Instance.ChokeType = chosenType;

                HtDeviceSettings.Instance.IsChokeTypesValidForAutoConnection = true;
                chokes = chokes.Where(choke => choke.ChokeType == chosenType).ToList();
            }

            // This applies the same test to non-side chokes with the horizontal window, on the
            // list already narrowed above, where two remaining chokes share one type and fail the
            // two-choke test.
            if ((chokes.Count == 2 && !chokes[0].IsRightOrLeftChoke && !chokes[1].IsRightOrLeftChoke && chokes[0].ChokeType != chokes[1].ChokeType)
                || (chokes.Count == 4 && chokes.All(choke => !choke.IsRightOrLeftChoke)))
            {
                var form = new SettingsChokesSelectionWindow(device.PropertyGridImage?.ToImageSource(), isHorizontal: true);
                form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
                var chosenType = form.ChokeType;
                HtDeviceSettings.Instance.ChokeType = chosenType;

                HtDeviceSettings.Instance.IsChokeTypesValidForAutoConnection = true;
                chokes = chokes.Where(choke => choke.ChokeType == chosenType).ToList();
            }

            // One choke means a single tube. A side choke starts at device level plus its height
            // from the bottom, and a bottom choke at level minus its length. Any other type starts
            // at the device top plus its length; for example, level 0.2, height 0.5 and length 0.1
            // give 0.8.
            if (chokes.Count == 1)
            {
                settings.TraceTubeCount = TbTraceTubeCount.One;
                if (chokes[0].IsRightOrLeftChoke)
                    settings.TraceRouteOptions.FirstPointHeight = device.Level + chokes[0].LengthFromBottom;
                else
                    settings.TraceRouteOptions.FirstPointHeight = (chokes[0].ChokeType == ChokeType.Bottom) ?
                        device.Level - chokes[0].Length : device.Level + device.Height + chokes[0].Length;

                HtDeviceSettings.Instance.ChokeType = chokes[0].ChokeType;
                HtDeviceSettings.Instance.IsChokeTypesValidForAutoConnection = true;
            }

            if (chokes.Count == 2 && (chokes[0].ChokeType == chokes[1].ChokeType))
            {
                settings.TraceTubeCount = TbTraceTubeCount.Two;

                if (chokes[0].IsRightOrLeftChoke)
                {
                    // The start height uses the lower of the two side chokes.
                    var height = chokes[0].LengthFromBottom < chokes[1].LengthFromBottom
                        ? chokes[0].LengthFromBottom
                        : chokes[1].LengthFromBottom;

                    // Side chokes at different heights stack vertically, spaced by the height
                    // difference, so heights 0.1 and 0.4 give spacing 0.3. At equal heights within
                    // 1e-05, they sit horizontally, spaced by their depth shift difference.
                    if (!chokes[0].LengthFromBottom.EqualsWithEpsilon(chokes[1].LengthFromBottom, 1e-05))
                    {
                        settings.TwinTubeLayout = TbLayoutForTwinTubeSystem.Vertical;
                        settings.DistanceBetweenTubes = Math.Abs(chokes[1].LengthFromBottom - chokes[0].LengthFromBottom);
                    }
                    else
                    {
                        settings.TwinTubeLayout = TbLayoutForTwinTubeSystem.Horizontal;
                        settings.DistanceBetweenTubes = Math.Abs(chokes[1].DepthShift - chokes[0].DepthShift);
                    }
                    settings.TraceRouteOptions.FirstPointHeight = device.Level + height;

                    HtDeviceSettings.Instance.ChokeType = chokes[0].ChokeType;
                    HtDeviceSettings.Instance.IsChokeTypesValidForAutoConnection = true;
                }
                else
                {
                    // Top or bottom chokes lie side by side, spaced by the difference in their
                    // distance from the left edge.
                    settings.TwinTubeLayout = TbLayoutForTwinTubeSystem.Horizontal;
                    settings.TraceRouteOptions.FirstPointHeight = (chokes[0].ChokeType == ChokeType.Bottom) ?
                                device.Level - chokes[0].Length : device.Level + device.Height + chokes[0].Length;

                    settings.DistanceBetweenTubes = Math.Abs(chokes[1].LengthFromLeft - chokes[0].LengthFromLeft);

                    HtDeviceSettings.Instance.ChokeType = chokes[0].ChokeType;
                    HtDeviceSettings.Instance.IsChokeTypesValidForAutoConnection = true;
                }
            }

            // Counts that match no branch, such as zero or three, leave tube count, height and
            // layout unchanged; this line runs for every device.
            settings.SchemaVisualization = device.ChokeDisplayType == TubeSystemDisplayType.SingleTube
                ? Acad.TbSchemaVisualization.OneWay : Acad.TbSchemaVisualization.TwoWay;

            foreach (var threadProperties in settings.ThreadsProperties)
            {
                // Each thread keeps its configured system id, falling back to the default water
                // system when none is set.
                var systemId = threadProperties.Configuration?.SystemId ?? CwPlatform.ResolveNotNull<IWaterSystemService>().GetDefaultSystemId();
                threadProperties.Update(systemId, device.PipeId, 0, 0.0);
            }
        }
    }
}
