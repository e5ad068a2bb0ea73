using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>Как прибор или комплекс выступают в строке дерева и в сводке заполнения.</summary>
public static class ControllerDisplayExtensions
{
    /// <summary>Позиция и имя прибора: «БУУ-С/КПВ-С КК01 ППК прямоуг.».</summary>
    public static string Title(this DbAsuCabinetDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        // The catalog device is cast to DbKit before its name is read. When the cast yields null
        // or the name is null, the localized "device not found" text is used, so the title is
        // never just the position.
        return device.Position + " " + (((DbKit?)device.CatalogDevice)?.DbName
                                        ?? AsuProjectEditorLocalizationDictionary.ПриборНеНайден.GetLocalizedString());
    }

    /// <summary>Имя комплекса с его местом в стойке.</summary>
    public static string Title(this NodeController controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);

        var device = controller.Device?.DbName
                     ?? AsuProjectEditorLocalizationDictionary.ПриборНеНайден.GetLocalizedString();

        // With no rack position the title is the instance name and device name only. This avoids a
        // double space between them.
        return string.IsNullOrEmpty(controller.Unit.Position)
            ? controller.Node.InstanceName + " " + device
            : $"{controller.Node.InstanceName} {controller.Unit.Position} {device}";
    }

    /// <summary>Позиция и имя модуля, как у прибора в стойке: «1 БУУ-С/КПВ-С КК01 ППК прямоуг.».</summary>
    public static string Title(this NodeModule module)
    {
        Guard.ThrowIf.Argument.IsNull(module);

        var device = ((DbKit?)module.Device)?.DbName
                     ?? AsuProjectEditorLocalizationDictionary.ПриборНеНайден.GetLocalizedString();

        return string.IsNullOrEmpty(module.Unit.Position)
            ? module.Node.InstanceName + " " + device
            : $"{module.Node.InstanceName} {module.Unit.Position} {device}";
    }

    /// <summary>Имя комбинированного прибора из оборудования топологии с его маркировкой.</summary>
    public static string Title(this NetworkDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        return device.Marking + " " + (device.Device?.DbName
                                       ?? AsuProjectEditorLocalizationDictionary.ПриборНеНайден.GetLocalizedString());
    }

    /// <summary>Заполнение отдельного типа: «3/12».</summary>
    public static string Load(this TypeFill type)
    {
        Guard.ThrowIf.Argument.IsNull(type);

        return type.Used + "/" + type.Capacity;
    }

    /// <summary>Сводка заполнения отдельного комплекса.</summary>
    public static string Load(this ControllerFill fill)
    {
        Guard.ThrowIf.Argument.IsNull(fill);

        return FillText.Load(fill.Used, fill.Capacity);
    }

    /// <summary>Заполнение по всем типам разъёмов.</summary>
    public static string Summary(this ControllerFill fill)
    {
        Guard.ThrowIf.Argument.IsNull(fill);

        // Unlike the aggregated Summary, this does not group. Two types of the same kind would
        // show as two separate entries.
        return string.Join(" · ", fill.Types.InDisplayOrder()
                                     .Select(type => type.Signals.DisplayTitle() + ": " + type.Load()));
    }

    /// <summary>Заполнение комплекса по всем его разъёмам и по разъёмам его модулей.</summary>
    public static string Load(this NodeController controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);

        return FillText.Load(controller.TotalUsed, controller.TotalCapacity);
    }

    /// <summary>Сводка по родам сигналов в порядке их порта: «ДПЛС: 4/24 · ШС: 3/12».</summary>
    public static string Summary(this NodeController controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);

        // Types from the complex and from its modules are concatenated and not merged here. The
        // same signal kind can appear several times, and the private Summary folds those
        // duplicates.
        var types = controller.Fill.Types.AddRange(controller.Modules.SelectMany(module => module.Fill.Types));
        
        return Summary(types);
    }

    /// <summary>Заполнение всего прибора по всем его разъёмам и по разъёмам его модулей.</summary>
    public static string Load(this ProjectController controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);

        return FillText.Load(controller.TotalUsed, controller.TotalCapacity);
    }

    /// <summary>Сводка по родам сигналов всего прибора - его и его модулей.</summary>
    public static string Summary(this ProjectController controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);

        // Same merge as for the node controller. The device's own types come first, then each
        // module's types in module order.
        var types = controller.Fill.Types.AddRange(controller.Modules.SelectMany(module => module.Fill.Types));

        return Summary(types);
    }

    private static string Summary(ImmutableArray<TypeFill> types)
    {
        // Groups by signal kind after display ordering, so each kind appears once, in the position
        // of its first occurrence. Used and capacity are summed across the group. For example,
        // 3/12 and 1/12 give "ШС: 4/24". An empty array yields an empty string.
        return string.Join(" · ", types.InDisplayOrder()
                                      .GroupBy(type => type.Signals.Kind)
                                      .Select(kind => kind.First().Signals.DisplayTitle()
                                                     + ": " + kind.Sum(type => type.Used)
                                                     + "/" + kind.Sum(type => type.Capacity)));
    }
}
