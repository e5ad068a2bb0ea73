/*
 * Keeps the current CAE project's list of route heights and writes heights onto slope traces.
 * Every list operation goes through Project, which is null unless there is a current project
 * wrapping a CaeProject. Without one, adding and removing do nothing and HeightList returns a
 * fresh empty list. Each change marks the current project dirty so that it gets saved.
 */
using Prisarix.Acad;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.Project;
using Prisarix.Studio;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.TraceRouter
{
  public static class HeightHelper
  {
    public static void AddNewHeight(double height)
    {
      var project = Project;

      if (project == null)
        return;

      // Duplicates are checked by exact double equality, so 2.5 and 2.5000001 would both be
      // stored.
      if (!HeightList.Contains(height))
      {
        project.HeightList.Add(height);
        CwPlatform.ResolveNotNull<ICaeApplication>().CurProject.IsDirty = true;
      }
    }

    public static void RemoveHeight(double height)
    {
      var project = Project;

      if (project == null)
        return;

      project.HeightList.Remove(height);
      CwPlatform.ResolveNotNull<ICaeApplication>().CurProject.IsDirty = true;
    }

    private static CaeProject? Project =>
      CwPlatform.ResolveNotNull<ICaeApplication>().CurProject != null && CwPlatform.ResolveNotNull<ICaeApplication>().CurProject.Object is CaeProject project ? project : null;

    /// <summary>
    /// With no project this returns a new list on every read, so anything added to it is not kept.
    /// </summary>
    public static List<double> HeightList => Project?.HeightList ?? new List<double>();

    /// <summary>
    /// Traces that are not ISlopeTrace are ignored. Both heights are set before Save so they are
    /// stored together, and the view is refreshed after that.
    /// </summary>
    public static void SetHeight(ITraceObject trace, double firstHeight, double lastHeight)
    {
      if (trace is ISlopeTrace slopeTrace)
      {
        slopeTrace.FirstPointHeight = firstHeight;
        slopeTrace.LastPointHeight = lastHeight;

        slopeTrace.Save();
        slopeTrace.UpdateView(false);
      }
    }
  }
}
