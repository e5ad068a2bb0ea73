/*
 * Interactive commands that group selected drawing objects into a complex object and break such
 * complexes apart again. Each command opens a fresh net from the net factory and prompts the user
 * through the scaled-selection service. It resolves each picked global id to a drawing ObjectId by
 * its handle and opens the object through the net to check its type. Creation passes the kept ids
 * and the picked centre point to the object factory and saves the result; breaking hands the
 * complex's ObjectId to the exploder. Light complexes accept only ElLighting children, while
 * distribution-device complexes accept transformers and boards that pass a mix check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica.Module;

[Component]
public sealed class ComplexDestDeviceService : IComplexDestDeviceService
{
    private readonly IWoObjectFactory _woObjectFactory;
    private readonly IScaledSelectionService _acadServicesScaledSelection;
    private readonly IWoFactory _acadServicesWoFactory;
    private readonly IAcadHighlightManager _acadServicesHighlightService;
    private readonly IAcadNetFactory _netFactory;
    private readonly IObjectDefaultDataSetterContainer _defaultDataSetter;
    private readonly ICwCadExploder _cwCadExploder;

    /// <summary>
    /// Each dependency is checked for null before any field is assigned, so a missing one makes
    /// construction throw.
    /// </summary>
    public ComplexDestDeviceService(IWoObjectFactory woObjectFactory,
        IScaledSelectionService acadServicesScaledSelection, IWoFactory acadServicesWoFactory,
        IAcadHighlightManager acadServicesHighlightService, IAcadNetFactory netFactory,
        IObjectDefaultDataSetterContainer defaultDataSetter, ICwCadExploder cwCadExploder)
    {
        Guard.ThrowIf.Argument.IsNull(cwCadExploder);
        Guard.ThrowIf.Argument.IsNull(defaultDataSetter);
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(woObjectFactory);
        Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection);
        Guard.ThrowIf.Argument.IsNull(acadServicesWoFactory);
        Guard.ThrowIf.Argument.IsNull(acadServicesHighlightService);

        _woObjectFactory = woObjectFactory;
        _acadServicesScaledSelection = acadServicesScaledSelection;
        _acadServicesWoFactory = acadServicesWoFactory;
        _acadServicesHighlightService = acadServicesHighlightService;
        _netFactory = netFactory;
        _defaultDataSetter = defaultDataSetter;
        _cwCadExploder = cwCadExploder;
    }

    public void CreateComplexLt()
    {
        // The net is created before any prompt, so every object picked later is opened through the
        // same net the complex is then created in.
        var net = _netFactory.NewNet();
        _acadServicesHighlightService.AcadConsolePrint("\n" +
                                                       ElectricaCoreLocalizationDictionary
                                                           .СозданиеРядаСветильников.GetLocalizedString());
        var point = new Point3d();
        // A failed or cancelled point pick (any result other than ErrCode.Succ) ends the command
        // before objects are selected; the point becomes the complex's position passed to
        // CreateComplexElement.
        if (_acadServicesScaledSelection.SelectUserPoint(out point,
                "\n" + ElectricaCoreLocalizationDictionary.УкажитеЦентральнуюТочку_.GetLocalizedString()) != ErrCode.Succ)
            return;
        var gIds = _acadServicesScaledSelection.SelectWoSet("\n" +
                                                            ElectricaCoreLocalizationDictionary
                                                                .УкажитеСветильникиВРяду.GetLocalizedString());
        // A null or empty selection ends the command with nothing created.
        if (gIds == null || gIds.Length <= 0)
            return;

        var childnIds = new List<ObjectId>();
        var childLamps = new List<ElLighting>();
        foreach (var gId in gIds)
        {
            // Picks whose handle does not resolve to a drawing object are skipped before the
            // object is even opened.
            var childId = _acadServicesWoFactory.GetIdByHandle(gId.handle);
            if (childId.IsNull) continue;
            // The object is opened by its global id, not by the resolved ObjectId; anything that
            // is not ElLighting becomes null through the as cast and is dropped.
            var childLamp = net.OpenObject(gId) as ElLighting;
            if (childLamp != null)
            {
                childLamps.Add(childLamp);
                // Only luminaires join the complex; their ids stay aligned with the lamp list.
                childnIds.Add(childId);
            }
        }

        // The lamp list only serves as the filter count, because the complex is built from the
        // ObjectIds alone; for example, five picks with two lamps send two ids to the factory.
        if (childLamps.Count <= 0) return;
        var complex = _woObjectFactory.CreateComplexElement<ElComplexLighting>(net, childnIds, point);
        // A null factory result ends silently; default data is applied before Save so the stored
        // complex carries it.
        if (complex == null) return;
        _defaultDataSetter.SetDefaultDataToObject(complex);
        complex.Save();
    }

    public void BreakCompexLt()
    {
        var net = _netFactory.NewNet();
        var gId = _acadServicesScaledSelection.SelectWo("\n" + ElectricaCoreLocalizationDictionary
            .УкажитеКомплексСветильниковДляРасформирования
            .GetLocalizedString());
        if (gId.IsNull) return;
        // Only an ElComplexLighting is exploded; any other selected object ends the command
        // unchanged.
        if (!(net.OpenObject(gId) is ElComplexLighting)) return;
        var id = _acadServicesWoFactory.GetIdByHandle(gId.handle);
        _cwCadExploder.ExplodeComplex(id);
    }

    public void CreateComplexDd()
    {
        var net = _netFactory.NewNet();
        _acadServicesHighlightService.AcadConsolePrint("\n" +
                                                       ElectricaCoreLocalizationDictionary
                                                           .СозданиеКомплексногоРУ
                                                           .GetLocalizedString());
        var point = new Point3d();
        if (_acadServicesScaledSelection.SelectUserPoint(out point,
                "\n" + ElectricaCoreLocalizationDictionary.УкажитеЦентральнуюТочкуРУ_.GetLocalizedString()) !=
            ErrCode.Succ)
            return;
        var gIds = _acadServicesScaledSelection.SelectWoSet("\n" +
                                                            ElectricaCoreLocalizationDictionary
                                                                .УкажитеПоследовательностьПанелей_шкафов_
                                                                .GetLocalizedString());
        if (gIds == null || gIds.Length <= 0) return;
        var childnIds = new List<ObjectId>();
        var list = new List<IShell>();
        foreach (var gId in gIds)
        {
            var childId = _acadServicesWoFactory.GetIdByHandle(gId.handle);
            if (childId.IsNull) continue;
            // Only transformers and ElBoard objects come back from GetCompatibleShellObject, so
            // other picks are dropped here, before the mix check.
            var shell = GetCompatibleShellObject(gId, net);

            if (shell != null)
            {
                list.Add(shell);
                childnIds.Add(childId);
            }
        }

        if (list.Count <= 0) return;
        // If the kept shells fail the mix rule, the whole creation is abandoned rather than the
        // offending shells being dropped.
        if (!IsCompatibaleShellList(list)) return;
        // Unlike the lighting command, no default data is set here; the complex is renumbered
        // through IFidersShell with an empty string, and the null-conditional calls skip
        // renumbering and saving when creation returned null.
        var complex = _woObjectFactory.CreateComplexElement<ElComplexBoard>(net, childnIds, point);
        ((IFidersShell)complex)?.RenumberGroups(string.Empty);
        complex?.Save();
    }

    /// <summary>
    /// Passes only when every shell is an ElTransformer or ElBaseBoard, at least one board is
    /// present and there are at most two transformers; for example, one board with two transformers
    /// passes, two boards with three transformers fail, and any other shell type fails at once.
    /// </summary>
    private bool IsCompatibaleShellList(IEnumerable<IShell> allList)
    {
        var radioBoards = new List<IShell>();
        var transformers = new List<IShell>();
        foreach (var shell in allList)
            if (shell is ElTransformer)
                transformers.Add(shell);
            else if (shell is ElBaseBoard)
                radioBoards.Add(shell);
            else return false;
        if (radioBoards.Count == 0) return false;
        return transformers.Count <= 2;
    }

    /// <summary>
    /// Returns the opened object only when it is an ElTransformer or ElBoard; anything else,
    /// including objects that are not IShell, gives null.
    /// </summary>
    private IShell GetCompatibleShellObject(GlobalId id, IAcadNet net)
    {
        var shell = net.OpenObject(id) as IShell;
        if (shell is ElTransformer or ElBoard)
            return shell;
        return null;
    }

    public void BreakCompexDd()
    {
        var net = _netFactory.NewNet();
        var gId = _acadServicesScaledSelection.SelectWo("\n" + ElectricaCoreLocalizationDictionary
            .УкажитеКомплексноеРУДляРасформирования
            .GetLocalizedString());
        if (gId.IsNull) return;
        // The board is captured by the type test because its children are still read after the
        // complex is exploded.
        if (!(net.OpenObject(gId) is ElComplexBoard board)) return;
        var id = _acadServicesWoFactory.GetIdByHandle(gId.handle);
        _cwCadExploder.ExplodeComplex(id);
        // After exploding, each child ElBaseBoard that is also an IFiderBus renumbers its shell
        // groups and is saved on its own.
        var childs = board.GetChildren<ElBaseBoard>();
        foreach (var child in childs)
            if (child is IFiderBus fiderBus)
            {
                fiderBus.RenumberShellGroups();
                child.Save();
            }
    }
}
