/*
 * Base for checks that report objects not found in any net selected from a system's inputs. Check
 * asks the net selector for the nets starting at SystemInputs, then walks every non-joint node
 * that ShouldBeChecked accepts, which by default means devices. Nodes that IsSkipped accepts are
 * collected, nodes found in a net count as valid, and the rest are reported as invalid. Subclasses
 * supply the inputs and may override the hooks, including AfterCheck, which receives the nets and
 * the skipped nodes.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.Common.Nets;
using Prisarix.CAE.Objects;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.ChecksLib.Checks;

public abstract class NetIntegrityCheck : CaeBaseCheck
{
  /// <summary>
  /// Keyed by object id, so a node, or an owner reached through several parts, is counted only once
  /// per run. Both lists are cleared at the start of each Check.
  /// </summary>
  private readonly SortedList<GlobalId, IAcadNode> _validObjects = new();
  private readonly SortedList<GlobalId, IAcadNode> _invalidObjects = new();

  private readonly IAcadNetSelector _acadNetSelector;

  protected abstract List<GlobalId> SystemInputs { get; }

  protected NetIntegrityCheck(IAcadNet net)
    : base(net)
  {
    Text = CaeProjectLocalizationDictionary.ЦелостностьСети.GetLocalizedString();
    NameOfCheck = CaeProjectLocalizationDictionary.ПроверкиЦелостностиСети.GetLocalizedString();
    _acadNetSelector = CwPlatform.ResolveNotNull<IAcadNetSelector>();
  }

  protected override void Check()
  {
    var systemInputs = SystemInputs;

    var nets = _acadNetSelector.SelectNet(AcadNet, systemInputs, false);

    _validObjects.Clear();
    _invalidObjects.Clear();

    var skipped = new List<INode>();
    // Opens every object id found in the selected nets before the nodes are walked.
    nets.SelectMany(ids => ids.Select(id => AcadNet.OpenObject(id))).ToList();

    foreach (var node in AcadNet.Nodes.OfType<IAcadNode>().Where(node => !(node is IAcadJoint)).Where(ShouldBeChecked))
    {
      Guard.ThrowIf.Variable.IsNull(node);

      if (IsSkipped(node))
      {
        skipped.Add(node);
        continue;
      }

      if (IsInCollection(node, nets))
      {
        AddToValid(node);
      }
      else
      {
        var complexOwner = node.ComplexOwner;

        // A part of a complex object is reported through its owner, so several unconnected parts
        // yield one error for that owner. A node with no owner, or one that owns itself, is
        // reported directly.
        if (complexOwner != null && complexOwner != node)
        {
          AddToInvalid(complexOwner);
        }
        else
        {
          AddToInvalid(node);
        }
      }
    }

    AfterCheck(nets, skipped);
  }

  protected virtual bool IsSkipped(IAcadNode node)
  {
    return false;
  }

  protected virtual void AfterCheck(List<IList<GlobalId>> nets, List<INode> skipped)
  {
  }

  protected virtual bool ShouldBeChecked(INode node)
  {
    return node is AcadDevice;
  }

  protected void AddToValid(IAcadNode node)
  {
    if (_validObjects.ContainsKey(node.AcId))
    {
      return;
    }

    _validObjects.Add(node.AcId, node);
    CountSuccObject++;
  }

  protected void AddToInvalid(IAcadNode node)
  {
    if (_invalidObjects.ContainsKey(node.AcId))
    {
      return;
    }

    _invalidObjects.Add(node.AcId, node);
    var error = new CaeCheckErrorObj(string.Format(CaeProjectLocalizationDictionary.ОбъектНеПодключенКСети__0_.GetLocalizedString(), node));
    error.AddErrorObj(node);
    ErrorList.Add(error);
    CountErrorObject++;
  }

  /// <summary>
  /// Searches the nets in order and returns true at the first one whose id list contains the node's
  /// id.
  /// </summary>
  protected bool IsInCollection(IAcadNode node, List<IList<GlobalId>> nets)
  {
    for (var i = 0; i < nets.Count; i++)
    {
      if (nets[i].Contains(node.AcId))
      {
        return true;
      }
    }

    return false;
  }
}
