using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Cabinets.Links;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>
/// Прибор или модуль, чьи разъёмы показывает дерево кабинета. Прибор на проекте и комплекс
/// везут одну и ту же составную часть, а вот что сидит в разъёме, узнают у разных моделей.
/// </summary>
public sealed class ControllerPart
{
    /// <summary>
    /// Each factory supplies its own lookup of modules on a port. Modules get a lookup that always
    /// returns an empty list, because nothing is mounted on a module's sockets.
    /// </summary>
    private readonly Func<ControllerPort, ImmutableArray<string>> _modulesOn;

    private ControllerPart(TreeRowKey key, ControllerFill fill, string title, string position, string hostPort,
        DbAsuNodeTemplate? template, bool isDetached, Func<ControllerPort, ImmutableArray<string>> modulesOn)
    {
        Key = key;
        Fill = fill;
        Title = title;
        Position = position;
        HostPort = hostPort;
        Template = template;
        IsDetached = isDetached;
        _modulesOn = modulesOn;
    }

    public TreeRowKey Key { get; }

    public ControllerFill Fill { get; }

    /// <summary>Имя узла вместе с его справочным именем.</summary>
    public string Title { get; }

    /// <summary>Позиция узла в стойке - на чертеже перед названием.</summary>
    public string Position { get; }

    /// <summary>Подпись гнезда, на котором стоит модуль: «1/2». У комплекса пустая.</summary>
    public string HostPort { get; }

    public DbAsuNodeTemplate? Template { get; }

    /// <summary>Вынесен ли модуль за пределы стойки.</summary>
    public bool IsDetached { get; }

    /// <summary>Связи разъёмов с другими узлами; по умолчанию их нет.</summary>
    public SlotLinks Links { get; private init; } = SlotLinks.None;

    public static ControllerPart Of(NodeController controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);

        return new ControllerPart(CabinetRowKeys.Of(controller), controller.Fill, controller.Title(),
            controller.Position, string.Empty, controller.Node.Template, false,
            port => controller.ModulesOn(port).Select(module => module.Title()).ToImmutableArray());
    }

    public static ControllerPart Of(NodeModule module)
    {
        Guard.ThrowIf.Argument.IsNull(module);

        return new ControllerPart(CabinetRowKeys.Of(module), module.Fill, module.Title(),
            module.Position, module.HostPortLabel, module.Node.Template, module.IsDetached,
            _ => ImmutableArray<string>.Empty);
    }

    public static ControllerPart Of(ProjectController controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);

        // Project devices have no node template, so Template is null for them and for their
        // modules.
        return new ControllerPart((TreeRowKey)controller.Row.Key(), controller.Fill, controller.Row.Title(),
            controller.Row.Position, string.Empty, null, false,
            port => controller.ModulesOn(port).Select(module => module.Row.Title()).ToImmutableArray());
    }

    public static ControllerPart Of(ProjectModule module)
    {
        Guard.ThrowIf.Argument.IsNull(module);

        return new ControllerPart((TreeRowKey)module.Row.Key(), module.Fill, module.Row.Title(),
            module.Row.Position, module.HostPortLabel, null, module.IsDetached,
            _ => ImmutableArray<string>.Empty);
    }

    /// <summary>Линия, протянутая через это гнездо.</summary>
    public CableLineKey LineOf(ControllerPort port)
    {
        Guard.ThrowIf.Argument.IsNull(port);

        // A missing Part in the key becomes the default value, so a key without a part still
        // produces a line key.
        return new CableLineKey(Key.Row, Key.Part.GetValueOrDefault(), port.Id);
    }

    /// <summary>Модули, поставленные на это гнездо, по именам их устройств.</summary>
    public ImmutableArray<string> ModuleTitlesOn(ControllerPort port)
    {
        Guard.ThrowIf.Argument.IsNull(port);

        return _modulesOn(port);
    }
    
    /// <summary>С кем на нём стоят линии и с кем соединены его разъёмы.</summary>
    public ControllerPart WithLinks(SlotLinks links)
    {
        Guard.ThrowIf.Argument.IsNull(links);

        // Links is init-only, so a new instance is built rather than mutated. Every other field,
        // including the module lookup, is carried over unchanged.
        return new ControllerPart(Key, Fill, Title, Position, HostPort, Template, IsDetached, _modulesOn) { Links = links };
    }
}
