/*
 * Groups one building level's CAD objects for the tree view and for schema drawing. SetData sorts
 * the given objects into workplaces, shells and post objects, maps each shell's group ports to
 * their owners, and adds a devices node and a workplace node as children. The drawing pass later
 * fills Floor, Workklace and the shell box and post pipe maps; ClearDic empties that drawing state
 * but keeps the sorted objects. GetPipeByNumber finds a post object's pipe through the posts in
 * PostPipeDic.
 */
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.Common.Extensions;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.SCS.Reports.SchemaGenerator;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.SCS.Reports.SchemaReport
{
  using Floor = Prisarix.SCS.Reports.SchemaGenerator.Floor;

  internal sealed class LevelWrp : ItemComposite
  {
    public LevelWrp(int level)
    {
      Level = level;
      // ResolveObjects uses this service to list each shell's own group ports.
      _scsShellService = CwPlatform.ResolveNotNull<IScsShellService>();
    }

    public int Level { get; } = -1;
    public List<IScsShell> Shells { get; } = new();
    public IList<IWcPostObject> PostObjectList { get; set; } = new List<IWcPostObject>();
    public IList<ScsWorkPlace> WpList { get; } = new List<ScsWorkPlace>();
    /// <summary>
    /// Holds only ports that have a Master, keyed to that master's main node owner.
    /// </summary>
    internal IDictionary<IScsPort, IAcadObject> ShellPortDic { get; } = new Dictionary<IScsPort, IAcadObject>();


    /// <summary>
    /// Rebuilds the shells, workplaces and port map from the list. PostObjectList is not cleared
    /// here, so repeated calls add to it.
    /// </summary>
    internal void SetData(List<IAcadObject> list)
    {
      Shells.Clear();
      WpList.Clear();
      ShellPortDic.Clear();

      ResolveObjects(list);

      if (Shells.Count != 0)
      {
        // Distribution shells sort after all others; within each group, shells are ordered by
        // ShellIndex.
        CollectionUtills.InsertionSort(Shells, ShellComparer);
        var wrpItem = new ItemComposite
        {
          Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Приборы)
        };
        Children.Add(wrpItem);

        // Children are added in sorted order, so the tree lists shells in the order ShellComparer
        // gives.
        foreach (var shell in Shells) wrpItem.Children.Add(new AcadObjWrp(shell));
      }

      if (WpList.Count != 0)
      {
        var item = new ItemComposite
        {
          Text = CaeProjectLocalizationDictionary.Схемы_Shells.GetLocalizedString()
        };

        foreach (var wp in WpList) item.Children.Add(new AcadObjWrp(wp));

        Children.Add(item);
      }
    }

    private void ResolveObjects(List<IAcadObject> list)
    {
      foreach (var obj in list)
      {
        // Workplaces are tested first and skipped from there, so an object that is both a
        // workplace and a shell lands only in WpList; objects that are none of the three types are
        // ignored.
        if (obj is ScsWorkPlace wp)
        {
          WpList.Add(wp);
          continue;
        }

        if (obj is IScsShell shell)
        {
          Shells.Add(shell);

          var groupPorts = _scsShellService.GetOwnGroupPortList(shell);
          foreach (var port in groupPorts)
            if (port.Master != null)
              ShellPortDic.Add(port, port.Master.MainAcadNodeOwner);
        }
        else
        {
          if (obj is IWcPostObject pO)
            PostObjectList.Add(pO);
        }
      }
    }

    public override string Text => string.Format(ObjectLibCoreLocalizationDictionary.Уровень_0.GetLocalizedString(), Level);

    internal bool ContainsInLevel(IAcadObject obj)
    {
      // Post objects are not checked, so an object found only in PostObjectList gives false.
      if (WpList.Any(wp => wp == obj)) return true;
      if (Shells.Any(shell => shell == obj)) return true;

      return false;
    }

    public Floor Floor { get; set; }
    internal IDictionary<IAcadObject, BoxColumn> ShellBoxDic { get; } = new Dictionary<IAcadObject, BoxColumn>();
    internal IDictionary<Post, FloorPipeColumn> PostPipeDic { get; } = new Dictionary<Post, FloorPipeColumn>();

    internal void ClearDic()
    {
      ShellBoxDic.Clear();
      PostPipeDic.Clear();
      // Shells, WpList and ShellPortDic are kept, so a new drawing pass can reuse them.
      Workklace = null;
      Floor = null;
    }

    /// <summary>
    /// Returns the pipe of the first post that holds the object; throws the localized schema error
    /// when no post does.
    /// </summary>
    internal FloorPipeColumn GetPipeByNumber(IWcPostObject postObject)
    {
      // The first match in the dictionary's enumeration wins when several posts contain the
      // object.
      foreach (var pair in PostPipeDic)
        if (pair.Key.Contain(postObject))
          return pair.Value;

      throw new Exception(ScsAddinLocalizationDictionary.ОшибкаСозданияСхемы.GetLocalizedString());
    }

    public WorkPlaceColumn Workklace { get; set; }

    /// <summary>
    /// Any non-distribution shell comes before a distribution shell.
    /// </summary>
    private int ShellComparer(IScsShell s1, IScsShell s2)
    {
      var distr1 = s1 as ScsShellDistr;
      var distr2 = s2 as ScsShellDistr;

      // Example: a distribution shell against a plain one returns 1, so the distribution shell
      // moves after it.
      if (distr1 != null && distr2 == null) return 1;
      if (distr1 == null && distr2 != null) return -1;

      return s1.ShellIndex.CompareTo(s2.ShellIndex);
    }

    private readonly IScsShellService _scsShellService;
  }
}
