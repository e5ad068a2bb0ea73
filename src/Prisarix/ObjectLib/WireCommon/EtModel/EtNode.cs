/*
 * Base tree node that wraps a model object and builds the node's children. When Object is a CAD
 * object, Build subscribes the node to that object's change events. A structure change then clears
 * and rebuilds the children through UpdateStruct, which first unsubscribes every descendant so the
 * old nodes stop reacting. The context menu combines items from the provider registered for the
 * object with a show-on-plan command, added when the owning model is an EtModelNet with a show
 * callback.
 */
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

public abstract class EtNode : ItemCompositeSingleImage
{
    public object? EtNodeObject { get; set; }
    /// <summary>
    /// Set when a context menu is requested from a tree and cleared by FreeEvents.
    /// </summary>
    protected Prisarix.Studio.Forms.TreeControl? _treeControl;
    /// <summary>
    /// The handler delegates are kept in fields so FreeEvents can unsubscribe the same instances
    /// that Build attached.
    /// </summary>
    private EventHandler? _acadObjectStructChanged;
    private EventHandler? _acadObjectChanged;

    protected EtNode(Hierarchy.EtModel? etModel)
    {
        // A null model is rejected even though the parameter type allows null.
        Guard.ThrowIf.Argument.IsNull(etModel);
        EtModelNet = etModel;
    }

    protected override IItemCollection<IItem> CreateItemCollection()
    {
        return new ItemCollection<EtNode>(this);
    }

    /// <summary>
    /// Null when Children is not an ItemCollection of EtNode, for example when a subclass overrides
    /// CreateItemCollection.
    /// </summary>
    public ItemCollection<EtNode>? ETNodes => Children as ItemCollection<EtNode>;

    /// <summary>
    /// The base returns null, so Build and FreeEvents do nothing unless a subclass supplies a CAD
    /// object.
    /// </summary>
    public virtual object? Object => null;

    internal Hierarchy.EtModel? EtModelNet { get; }

    protected virtual void BuildChildren(List<EtNode> upNodes)
    {
    }

    public virtual void FreeEvents()
    {
        if (Object is not IAcadObject obj)
        {
            return;
        }

        obj.ObjectStructChanged -= _acadObjectStructChanged;
        obj.ObjectChanged -= _acadObjectChanged;

        _treeControl = null;
    }

    /// <summary>
    /// upNodes is not used here; subclasses pass it on when building their children.
    /// </summary>
    public virtual void Build(List<EtNode>? upNodes)
    {
        if (Object is not IAcadObject acadObject)
        {
            return;
        }

        _acadObjectStructChanged = OnAcadObjectStructChanged;
        acadObject.ObjectStructChanged += _acadObjectStructChanged;

        _acadObjectChanged = OnAcadObjectChanged;
        acadObject.ObjectChanged += _acadObjectChanged;
    }

    protected virtual void OnAcadObjectChanged(object sender, EventArgs e)
    {
    }

    private void OnAcadObjectStructChanged(object sender, EventArgs e)
    {
        UpdateStruct();
    }

    public virtual List<ContextMenuCommandItem> GetContextMenuStrip(Prisarix.Studio.Forms.TreeControl tree)
    {
        _treeControl = tree;
        return BuildContextMenu();
    }

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        return BuildContextMenu();
    }

    protected virtual List<ContextMenuCommandItem> BuildContextMenu()
    {
        List<ContextMenuCommandItem> menus = [];
        var service = CwPlatform.ResolveNotNull<IEtModelContextMenuProviderManager>();

        var provider = service.GetProvider(Object);
        if (provider != null)
        {
            menus = provider.GetMenuItems();
        }

        // The show-on-plan item is added only for AcadNode objects, and only in a model that has a
        // show callback.
        if (EtModelNet is Hierarchy.EtModelNet modelNet &&
            modelNet.ShowObjectsOnPlan is not null &&
            Object is AcadNode)
        {
            ContextMenuCommandItem showOnPlanItem = new("_showOnPlan", CadToolwareLocalizationDictionary.MenShowOnPlan.GetLocalizedString())
            {
                ClickDelegate = (e) =>
                {
                    modelNet.ShowObjectsOnPlan([(Object as AcadNode)!]);
                },
                Image = Prisarix.ObjectLib.WireCommon.Db.Images.ShowOnPlan
            };

            menus.Add(showOnPlanItem);
        }

        return menus;
    }

    protected void SaveAcadNet()
    {
        // No-op when the node has no model or the model has no net.
        EtModelNet?.AcadNet?.ModelObjects.SaveMeModifiedObjects();
    }

    /// <summary>
    /// BeginUpdate and EndUpdate wrap the rebuild, and EndUpdate runs even if rebuilding throws.
    /// Descendants are unsubscribed before Clear so removed nodes stop calling back into the tree,
    /// and BuildChildren gets an empty upNodes list.
    /// </summary>
    internal void UpdateStruct()
    {
        try
        {
            Children.BeginUpdate();
            FreeChildEvents(this);
            Children.Clear();
            BuildChildren([]);
        }
        finally
        {
            Children.EndUpdate();
        }
    }

    /// <summary>
    /// Depth-first: each child's subtree is freed before the child itself, while the node passed in
    /// keeps its own subscriptions.
    /// </summary>
    private static void FreeChildEvents(EtNode node)
    {
        if (node.ETNodes == null)
        {
            return;
        }

        foreach (var child in node.ETNodes)
        {
            FreeChildEvents(child);
            child.FreeEvents();
        }
    }

    public bool IsSlaveNode { get; set; }
}
