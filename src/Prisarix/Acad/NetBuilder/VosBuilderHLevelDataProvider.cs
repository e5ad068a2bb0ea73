/*
 * Gathers the levels along a vertical trace: horizontal pipes from the trace's resolver plus
 * entries for devices, one consumer and any fixed stand ends. These are then grouped into height
 * levels, with the first marked UP and the last DOWN. Building the data can create a consumer, and
 * that marks the data modified so InitCut saves the trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.NetBuilder.VerticalStructObject;
using Prisarix.Acad.Objects;
using Prisarix.Common.Nets;
using Prisarix.Utils;
using Prisarix.Acad;

namespace Prisarix.Acad.NetBuilder;

public class VosBuilderHLevelDataProvider : IVosBuilderHLevelDataProvider
{
    private readonly IVosPartsFactory _partsFactory;

    internal VosBuilderHLevelDataProvider(IVosPartsFactory partsFactory)
    {
        _partsFactory = partsFactory;
    }

    /// <summary>
    /// The trace is both the vertical trace and the parent whose content list is scanned. It is
    /// saved only when IsModify is set, which happens when GetConsumer creates a consumer.
    /// </summary>
    public VosHLevelData InitCut(IAcadVerticalTrace vertTrace, IAcadJoint mainJoint)
    {
        var hPipes = ((ITraceVertical)vertTrace).HorizontalTraceResolver.GetHorizontalTracePipes(vertTrace, mainJoint);
        var hLevels = GetHLevels(vertTrace, vertTrace, hPipes);
        if (hLevels.IsModify)
            vertTrace.Save();

        return hLevels;
    }

    /// <summary>
    /// Order matters: stand ends are added last because their levels take the maximum or minimum of
    /// the entries already present.
    /// </summary>
    public VosHLevelData GetHLevels(ITraceVertical vertTrace, IAcadObject parent, List<AcadLevelPipe> hPipes)
    {
        var hLevels = new VosHLevelData();
        hLevels.Pipes.AddRange(hPipes);
        AddDevices(hLevels, parent);
        AddConsumer(hLevels, vertTrace, parent);
        AddStandEnds(hLevels, vertTrace);
        CalcHLevels(hLevels);
        return hLevels;
    }

    /// <summary>
    /// After reversal the first level becomes UP and the last DOWN. With a single level both
    /// assignments hit the same entry, which ends as DOWN.
    /// </summary>
    private static void CalcHLevels(VosHLevelData data)
    {
        data.HLevels = AcadHeightLevel.GetHeightLevels(data.Pipes);
        data.HLevels.Reverse();
        var lCount = data.HLevels.Count;
        if (lCount <= 0)
            return;
        data.HLevels[0].LevelType = AcadJointType.UP;
        data.HLevels[lCount - 1].LevelType = AcadJointType.DOWN;
    }

    /// <summary>
    /// Every device is recorded as used, but consumers get no entry here, because AddConsumer adds
    /// theirs. A non-zero VertAxleSpacing yields a lower and an upper entry, with the upper flagged
    /// IsUpperObjectJoint. Example: Height 3.0 and spacing -0.5 give 2.5 and 3.0.
    /// </summary>
    private void AddDevices(VosHLevelData data, IAcadObject parent)
    {
        foreach (var device in parent.ContentList.OfType<IVerticalStructDevice>())
        {
            data.UsedObjects.Add(device);
            if (device is IVerticalStructConsumer)
                continue;

            // Comparing against double.Epsilon treats any non-zero spacing as a two-entry device.
            if (Math.Abs(device.VertAxleSpacing) > double.Epsilon)
            {
                var lPipe1 = new AcadLevelPipe();
                lPipe1.Level = Math.Min(device.Height, device.Height + device.VertAxleSpacing);
                lPipe1.Pipe = device;
                data.Pipes.Add(lPipe1);

                var lPipe2 = new AcadLevelPipe();
                lPipe2.Level = Math.Max(device.Height, device.Height + device.VertAxleSpacing);
                lPipe2.Pipe = device;
                lPipe2.IsUpperObjectJoint = true;
                data.Pipes.Add(lPipe2);
            }
            else
            {
                var lPipe = new AcadLevelPipe();
                lPipe.Level = device.Height;
                lPipe.Pipe = device;
                data.Pipes.Add(lPipe);
            }
        }
    }

    /// <summary>
    /// Only ITraceVerticalObject traces get a consumer entry, placed at the consumer's Height.
    /// </summary>
    private void AddConsumer(VosHLevelData data, ITraceVertical vertTrace, IAcadObject container)
    {
        if (vertTrace is not ITraceVerticalObject)
            return;

        var consumer = GetConsumer(vertTrace, container, data);
        var lPipe = new AcadLevelPipe();
        lPipe.Pipe = consumer;
        lPipe.Level = consumer.Height;
        data.Pipes.Add(lPipe);
        data.UsedObjects.Add(consumer);
    }

    /// <summary>
    /// Reuses the parent's first consumer if present. Otherwise the type comes from the trace, or
    /// from the parent when the trace supports multiple consumers, and the new consumer is added
    /// and the data marked modified.
    /// </summary>
    private IVerticalStructConsumer GetConsumer(ITraceVertical vertTrace, IAcadObject parent, VosHLevelData vsData)
    {
        var consumer = parent.ContentList.OfType<IVerticalStructConsumer>().FirstOrDefault();
        if (consumer != null)
            return consumer;
        var type = vertTrace.VerticalStructConsumerType;
        if (vertTrace is ITraceVerticalMultipleConsumers consumers)
            type = consumers.GetVerticalStructConsumerType(parent);
        consumer = _partsFactory.GetVerticalObject<IVerticalStructConsumer>(((INetObject)parent).Net, parent.AcId.paperId, type);
        parent.ContentList.Add(consumer);
        vsData.Modify();
        return consumer;
    }

    /// <summary>
    /// A fixed top sits at the highest existing level or UpHeight, whichever is greater. Example:
    /// levels 2.5 and 3.0 with UpHeight 2.8 give 3.0. The bottom uses the minimum and DownHeight,
    /// and already counts the top entry, so with only a top present it is min(top level,
    /// DownHeight).
    /// </summary>
    private void AddStandEnds(VosHLevelData data, ITraceVertical vertTrace)
    {
        if (vertTrace.IsFixedUp)
        {
            var lPipe = new AcadLevelPipe();
            lPipe.Level = data.Pipes.Any()
                ? Math.Max(data.Pipes.Max(pipe => pipe.Level), vertTrace.UpHeight)
                : vertTrace.UpHeight;
            lPipe.JointType = AcadJointType.UP;
            data.Pipes.Add(lPipe);
        }

        if (vertTrace.IsFixedDown)
        {
            var lPipe = new AcadLevelPipe();
            lPipe.Level = data.Pipes.Any()
                ? Math.Min(data.Pipes.Min(pipe => pipe.Level), vertTrace.DownHeight)
                : vertTrace.DownHeight;
            lPipe.JointType = AcadJointType.DOWN;
            data.Pipes.Add(lPipe);
        }
    }
}
