using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.CAE.Module;

[Component]
public sealed class CaeNetViewService : ICaeNetViewService
{
    private readonly IAcadEdgeNetBuilder _acadEdgeNetBuilder;
    private readonly IDialogStack _dialogStack;
    private readonly IScaledSelectionService _acadServicesScaledSelection;
    private readonly IAcadNetFactory _netFactory;

    public CaeNetViewService(IAcadEdgeNetBuilder acadEdgeNetBuilder, IDialogStack dialogStack
                             , IScaledSelectionService acadServicesScaledSelection, IAcadNetFactory netFactory)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(acadEdgeNetBuilder, nameof(acadEdgeNetBuilder));
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
        _acadEdgeNetBuilder = acadEdgeNetBuilder;
        _dialogStack = dialogStack;
        _acadServicesScaledSelection = acadServicesScaledSelection;
        _netFactory = netFactory;
    }

    /// <summary>
    /// Выводит на экран дерево участководов и холонов для выбранного рабочего объекта.
    /// </summary>
    public void ShowNetView2D()
    {
        var id = _acadServicesScaledSelection.SelectWo(string.Empty);
        if (id.IsNull)
        {
            return; // Пользователь отказался от выбора пространственного объекта.
        }

        var ids = new List<GlobalId> {id};
        ShowNetView2D(ids);
    }

    /// <summary>
    /// Выводит на экран дерево объемов и площадей для выбранного рабочего объекта.
    /// </summary>
    public void ShowNetView3D()
    {
        var id = _acadServicesScaledSelection.SelectWo(string.Empty);
        if (id.IsNull)
        {
            return; // Пользователь отказался от выбора пространственного объекта.
        }

        var ids = new List<GlobalId> {id};
        ShowNetView3D(ids);
    }

    /// <summary>
    /// Выводит на экран дерево участководов и холонов для выбранных рабочих объект.
    /// </summary>
    /// <param name="ids">Выбранные рабочие объекты</param>
    public void ShowNetView2D(List<GlobalId> ids)
    {
        Guard.ThrowIf.Argument.IsNull(ids, nameof(ids));
        var net = _netFactory.NewNet();
        net.Load(false);

        var roots = new List<IAcadObject>();

        for (var i = 0; i < ids.Count; i++)
        {
            var root = net.OpenObject(ids[i]);
            if (root != null)
            {
                roots.Add(root);
            }
        }

        // No valid roots means no edge processing and no dialog.
        if (roots.Count <= 0)
        {
            return;
        }

        // Edges are built before the form so the tree it shows is complete.
        _acadEdgeNetBuilder.ProcessNet(roots.ToArray());

        using (var netViewForm = new AcadNetViewForm())
        {
            netViewForm.SetRoots(roots);
            netViewForm.ShowDialogOnOwner(_dialogStack);
        }
    }

    /// <summary>
    /// Выводит на экран дерево объемов и площадей для выбранных рабочих объект.
    /// </summary>
    /// <param name="ids">Выбранные рабочие объекты</param>
    public void ShowNetView3D(List<GlobalId> ids)
    {
        Guard.ThrowIf.Argument.IsNull(ids, nameof(ids));
        var net = _netFactory.NewNet();
        net.Load(true);

        var roots = new List<IAcadObject>();

        for (var i = 0; i < ids.Count; i++)
        {
            var root = net.OpenObject(ids[i]);
            if (root != null)
            {
                roots.Add(root);
            }
        }

        if (roots.Count <= 0)
        {
            return;
        }

        _acadEdgeNetBuilder.ProcessNet(roots.ToArray());

        using (var netViewForm = new AcadNetViewForm())
        {
            netViewForm.SetRoots(roots);
            netViewForm.ShowDialogOnOwner(_dialogStack);
        }
    }
}
