/*
 * Copies threads, schema visualization, tube spacing and twin layout from a TbTrace into pipe
 * settings, ignoring other source objects. The tube count becomes Two for more than one thread.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.SlopeTraceKit;

namespace Prisarix.Piping.Common.Pipes;

public sealed class SettingsSetterFromTrace : IPipeSettingsSetter
{
    public Type FromObjType => typeof(TbTrace);

    public void SetDataToSettings(PipeSettings settings, object fromObj)
    {
        if (fromObj is not TbTrace trace)
            return;

        settings.SetThreads(trace.Threads);
        settings.SchemaVisualization = trace.SchemaVisualization;
        settings.DistanceBetweenTubes = trace.DistanceBetweenTubes;
        settings.TwinTubeLayout = trace.TwinTubeLayout;
        settings.TraceTubeCount = trace.Threads.Count > 1
            ? TbTraceTubeCount.Two
            : TbTraceTubeCount.One;

        // First point height is copied only when drawing in general slope mode from a horizontal
        // trace; otherwise the existing route option stays.
        if (settings.DrawSlopeMode == DrawSlopeMode.General && trace.SlopeOrHorizontal == SlopeOrHorizontal.Horizontal)
        {
            settings.TraceRouteOptions.FirstPointHeight = trace.FirstPointHeight;
        }
    }
}
