/*
 * Rebuilds the case objects (junction boxes) of every feeder in a net from the split devices of
 * the feeder's group net. First all feeders and all existing cases are collected. For each feeder,
 * devices are grouped by their host object. Existing cases of that feeder on the host are reused
 * in order, and a new case is created for each surplus device. Every case reused or created is
 * recorded as live. Old cases not recorded as live are then deleted, followed by case points left
 * without cases, and modified objects are saved. The collected lists are never cleared, so each
 * instance serves a single InstallCases call.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE;
using Prisarix.Cad.Impl;
using Prisarix.Common.Nets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Electrica.Module.CaseInstaller
{
  /// <summary>
  /// Данный класс очищает старые коробки и
  /// устанавливает новые коробки, согласно
  /// сгруппированным аппаратам, используемых в
  /// сегментах фидера.
  /// Примечание: Для распределений в коробки,
  /// размещаем отдельные блок: коробку.
  /// </summary>
  public sealed class ElDbCaseInstaller
  {
    private readonly IAcadDBSetter _acadDBSetter;

    /// <summary>
    /// Every case found in the net at the start of the run, whether reused or not.
    /// </summary>
    private readonly List<ElDbCase> _oldCases = new List<ElDbCase>();
    private readonly List<ElFider> _fiders = new List<ElFider>();
    /// <summary>
    /// Cases reused or created in this run. Old cases absent from this list are deleted.
    /// </summary>
    private readonly List<ElDbCase> _liveCases = new List<ElDbCase>();

    /// <summary>
    /// Set only for the duration of InstallCases and read by DeleteEmptyCasePoints.
    /// </summary>
    private IAcadNet _net;

    public ElDbCaseInstaller(IAcadDBSetter acadDBSetter)
    {
      Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
      _acadDBSetter = acadDBSetter;
    }

    public void InstallCases(IAcadNet net)
    {
      // Order matters. SetGroupCases must fill the live list before DeleteOldCases runs, and case
      // points are checked for emptiness only after old cases are removed, so points emptied by
      // that removal are deleted too.
      _net = net;
      InitObjects(net);
      foreach (ElFider fider in _fiders)
      {
        SetGroupCases(fider);
      }

      DeleteOldCases();
      DeleteEmptyCasePoints();
      net.ModelObjects.SaveMeModifiedObjects();
      _net = null;
    }

    private void DeleteOldCases()
    {
      foreach (ElDbCase dbCase in _oldCases)
      {
        if (_liveCases.IndexOf(dbCase) == -1)
        {
          dbCase.Delete();
        }
      }
    }

    private void DeleteEmptyCasePoints()
    {
      var delList = new List<ElCasePoint>();
      foreach (var casePoint in _net.Nodes.OfType<ElCasePoint>())
      {
        if (casePoint.IsIncutFlag)
          casePoint.SaveMe();

        if (casePoint.GetChildren<ElDbCase>().Count == 0)
          delList.Add(casePoint);
      }

      // Points are grouped by paper id so each database is made current once. For example, three
      // empty points on one paper and one on another give two switches.
      var paperIdDatas = new Dictionary<int, List<ElCasePoint>>();
      foreach (ElCasePoint casePoint in delList)
      {
        if (!paperIdDatas.ContainsKey(casePoint.AcId.paperId))
          paperIdDatas.Add(casePoint.AcId.paperId, new List<ElCasePoint>());

        paperIdDatas[casePoint.AcId.paperId].Add(casePoint);
      }

      foreach (var paperId in paperIdDatas.Keys)
      {
        using (new DisposableDataBaseSetter(paperId, _acadDBSetter))
        {
          foreach (ElCasePoint casePoint in paperIdDatas[paperId])
          {
            casePoint.Delete();
          }

          // Link events are processed once per paper group, after all deletions in that database.
          _net.ObjectLinker.CheckEvents();
          _net.ObjectLinker.CommandEnded();
        }
      }
    }

    private void InitObjects(IAcadNet net)
    {
      foreach (INode node in net.Nodes)
      {
        ElFider fider = node as ElFider;
        if (fider != null)
        {
          _fiders.Add(fider);
        }

        ElDbCase dbCase = node as ElDbCase;
        if (dbCase != null)
        {
          _oldCases.Add(dbCase);
        }
      }
    }

    /// <summary>
    /// Feeders without a group net are skipped. The case number runs across all host objects of the
    /// feeder, so a host with 2 devices followed by a host with 1 gives numbers 1, 2 and 3.
    /// </summary>
    private void SetGroupCases(Prisarix.ObjectLib.WireCommon.CaeFider.Model.ICaeFider fider)
    {
      if (fider.FiderGroupNet == null)
      {
        return;
      }

      Dictionary<IAcadObject, List<ElGroupDevice>> groupCases =
        GetGroupCases(fider);
      int number = 1;
      foreach (var pair in groupCases)
      {
        List<ElDbCase> vertSplitCases =
          GetVertSplitCases(pair.Key, fider);
        int index;
        // The existing case at position i is paired with the device at position i. Existing cases
        // beyond the device count are left out of the live list, so they are deleted later if they
        // were among the old cases.
        for (index = 0; index < vertSplitCases.Count; index++)
        {
          if (index >= pair.Value.Count)
          {
            break;
          }

          ElDbCase existCase = vertSplitCases[index];
          ElGroupDevice splitCase = pair.Value[index];
          Guard.ThrowIf.Variable.IsNull(splitCase, nameof(splitCase));
          Guard.ThrowIf.Variable.IsNull(existCase, nameof(existCase));
          splitCase.PropertyObject = existCase;
          SetDataFrom(existCase, splitCase, number++);
          existCase.Modify();
          _liveCases.Add(existCase);
        }

        // With 3 devices and 1 existing case this is 2, and new cases are created for devices 1
        // and 2. A negative value skips the loop.
        var additionalCaseCount = pair.Value.Count - vertSplitCases.Count;
        for (index = vertSplitCases.Count;
          index < vertSplitCases.Count + additionalCaseCount;
          index++)
        {
          ElGroupDevice splitCase = pair.Value[index];
          ElDbCase newCase = CreateNewCase(pair.Key);
          Guard.ThrowIf.Variable.IsNull(splitCase, nameof(splitCase));
          SetDataFrom(newCase, splitCase, number++);
          newCase.GroupRef.AcId = fider.AcId;
          splitCase.PropertyObject = newCase;
          _liveCases.Add(newCase);
        }
      }
    }

    /// <summary>
    /// Copies the device height to the case and to its case point, if any. The case's out cables
    /// are then rebuilt as the device's parent cable followed by its child cables, and the
    /// remaining case data is derived from that list.
    /// </summary>
    private void SetDataFrom(ElDbCase newCase, ElGroupDevice splitCase,
      int number)
    {
      newCase.MountingHeightMm = splitCase.DeviceHeight;
      newCase.NumberInGroup = number.ToString();
      ElCasePoint casePoint = newCase.ParentObject as ElCasePoint;
      if (casePoint != null)
      {
        casePoint.MountingHeightMm = splitCase.DeviceHeight;
      }

      newCase.OutCabels.Clear();
      newCase.OutCabels.Add(splitCase.Parent as ElGroupCable);
      foreach (ElGroupCable item in splitCase.Children.OfType<ElGroupCable>())
      {
        newCase.OutCabels.Add(item);
      }

      newCase.SetDataFromOutCabels();
    }

    private List<ElDbCase>
      GetVertSplitCases(IAcadObject acadObject, IAcadObject fider)
    {
      List<ElDbCase> ret = new List<ElDbCase>();
      foreach (ElDbCase item in acadObject.GetChildren<ElDbCase>())
      {
        // Only cases whose Group is this very feeder instance are reused, so cases of other
        // feeders on the same object are left untouched.
        if (ReferenceEquals(item.Group, fider))
        {
          ret.Add(item);
        }
      }

      return ret;
    }

    private ElDbCase CreateNewCase(IAcadObject acadObject)
    {
      // The new case is created on the same paper as its host object and added to the host's
      // content list, and both are marked modified.
      ElDbCase ret =
        acadObject.Net.ObjectFactory.CreateDo<ElDbCase>(acadObject.AcId
          .paperId);
      acadObject.ContentList.Add(ret);
      ret.Modify();
      acadObject.Modify();
      return ret;
    }

    private Dictionary<IAcadObject, List<ElGroupDevice>>
      GetGroupCases(Prisarix.ObjectLib.WireCommon.CaeFider.Model.ICaeFider fider)
    {
      Dictionary<IAcadObject, List<ElGroupDevice>> ret =
        new Dictionary<IAcadObject, List<ElGroupDevice>>();
      if (fider.FiderGroupNet == null)
      {
        return ret;
      }

      // Devices without an ItemObject are skipped. The rest are grouped by host object, keeping
      // their split-case order within each group.
      foreach (ElGroupDevice item in fider.FiderGroupNet.SplitCases)
      {
        if (item.ItemObject != null)
        {
          List<ElGroupDevice> groepList;
          IAcadObject acadItemObject = item.ItemObject as IAcadObject;
          if (ret.TryGetValue(acadItemObject, out List<ElGroupDevice> tmpList))
          {
            groepList = tmpList;
          }
          else
          {
            groepList = new List<ElGroupDevice>();
            ret.Add(acadItemObject, groepList);
          }

          groepList.Add(item);
        }
      }

      return ret;
    }
  }
}
