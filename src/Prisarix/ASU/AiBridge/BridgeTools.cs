/*
 * Builds one lookup table from tool names to handlers that the assistant bridge can call with a
 * context and a JSON element, getting a JSON element back. Tools are grouped into sets. Groups
 * that need an injected service are built per instance by static factory methods that capture that
 * service. Groups whose handlers need only the context and their arguments are static readonly
 * sets shared by every instance. The constructor checks its dependencies and then merges all
 * groups into Handlers, which stays fixed for the life of the object.
 */
using System;
using System.Collections.Immutable;
using Prisarix.ASU.AiBridge.Channel;
using Prisarix.ASU.Assistant;
using Prisarix.ASU.Assistant.Tools;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Utils;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Инструменты ассистента: имена и обработчики, собранные в одну таблицу.
/// </summary>
[Component]
public sealed class BridgeTools : IBridgeTools
{
    /// <summary>
    /// The services passed here are not stored in fields. They live only inside the closures of the
    /// tool sets built below, so each handler reaches exactly the dependency its group was given.
    /// </summary>
    public BridgeTools(
        IProjectCheckSettings checkSettings,
        ICadPlans plans,
        IProjectCables cables,
        ISpecificationExtras extras,
        CadWork work)
    {
        // Every dependency is checked before any tool set is built. A null service therefore
        // throws here instead of being captured by a closure and failing later, when the assistant
        // first calls that tool.
        Guard.ThrowIf.Argument.IsNull(checkSettings, nameof(checkSettings));
        Guard.ThrowIf.Argument.IsNull(plans, nameof(plans));
        Guard.ThrowIf.Argument.IsNull(cables, nameof(cables));
        Guard.ThrowIf.Argument.IsNull(extras, nameof(extras));
        Guard.ThrowIf.Argument.IsNull(work, nameof(work));

        // The static sets such as CatalogTools are already initialized by the time any constructor
        // runs, so they can be passed as values here even though they are declared further down.
        // Lambdas such as the one for run_checks read cables.Routes, work.CommandLine and similar
        // members on each call, not once at construction. Add with two type arguments registers a
        // tool that takes arguments. Add with one type argument registers a tool that gets only
        // the context, as run_checks, update_model and get_links do.
        Handlers = BridgeToolSet<AssistantContext>.Table(
            ProjectTools(checkSettings, cables),
            CatalogTools,
            SystemTools,
            CabinetTools,
            ConnectionTools,
            LocationTools(plans),
            SpecificationTools(extras),
            CableTools(cables),
            CadTools(work));
    }

    /// <summary>Таблица «имя инструмента → обработчик».</summary>
    public ConstantDictionary<string, Func<AssistantContext, System.Text.Json.JsonElement, System.Text.Json.JsonElement>> Handlers { get; }

    /// <summary>Проект: карточка, проверки, переименование и удаление.</summary>
    private static BridgeToolSet<AssistantContext> ProjectTools(IProjectCheckSettings checkSettings, IProjectCables cables) => new BridgeToolSet<AssistantContext>()
        .Add<GetProjectArgs, ProjectView>("get_project", GetProjectTool.Run)
        .Add<RunChecksResult>("run_checks",
            context => RunChecksTool.Run(context, checkSettings, cables.Routes))
        .Add<RenameArgs, RenameResult>("rename", RenameTool.Run)
        .Add<DeleteArgs, DeleteResult>("delete", DeleteTool.Run);

    /// <summary>Планы, уровни, помещения и размещение устройств.</summary>
    private static BridgeToolSet<AssistantContext> LocationTools(ICadPlans plans) => new BridgeToolSet<AssistantContext>()
        .Add<GetLocationArgs, GetLocationResult>("get_location",
            (context, args) => GetLocationTool.Run(context, plans, args))
        .Add<AddLevelArgs, AddLevelResult>("add_level",
            (context, args) => AddLevelTool.Run(context, plans, args))
        .Add<CopyLevelArgs, CopyLevelResult>("copy_level", CopyLevelTool.Run)
        .Add<EditLocationArgs, EditLocationResult>("edit_location", EditLocationTool.Run)
        .Add<AddPlanArgs, AddPlanResult>("add_plan",
            (context, args) => AddPlanTool.Run(context, plans, args))
        .Add<AddRoomArgs, AddRoomResult>("add_room",
            (context, args) => AddRoomTool.Run(context, plans, args))
        .Add<PlaceArgs, PlaceResult>("place",
            (context, args) => PlaceTool.Run(context, plans, args))
        .Add<UnplaceArgs, UnplaceResult>("unplace", UnplaceTool.Run);

    /// <summary>Дополнительное оборудование спецификации.</summary>
    private static BridgeToolSet<AssistantContext> SpecificationTools(ISpecificationExtras extras) => new BridgeToolSet<AssistantContext>()
        .Add<GetExtraEquipmentArgs, GetExtraEquipmentResult>("get_extra_equipment",
            (context, args) => GetExtraEquipmentTool.Run(context, extras, args))
        .Add<AddExtraEquipmentArgs, AddExtraEquipmentResult>("add_extra_equipment",
            (context, args) => AddExtraEquipmentTool.Run(context, extras, args))
        .Add<RemoveExtraEquipmentArgs, RemoveExtraEquipmentResult>("remove_extra_equipment",
            (context, args) => RemoveExtraEquipmentTool.Run(context, extras, args));

    /// <summary>
    /// Work the CAD does after the call: a scheme drawn, and the markings and cables brought up to date.
    /// </summary>
    private static BridgeToolSet<AssistantContext> CadTools(CadWork work) => new BridgeToolSet<AssistantContext>()
        .Add<DrawSchemeArgs, StartedResult>("draw_scheme",
            (context, args) => DrawSchemeTool.Run(context, work.CommandLine, work.Documents, args))
        .Add<StartedResult>("update_model", context => UpdateModelTool.Run(context, work.CommandLine, work.Cables));

    /// <summary>Кабели проекта и их маршруты.</summary>
    private static BridgeToolSet<AssistantContext> CableTools(IProjectCables cables) => new BridgeToolSet<AssistantContext>()
        .Add<GetCablesArgs, GetCablesResult>("get_cables",
            (context, args) => GetCablesTool.Run(context, cables.Routes, args))
        .Add<SetCableArgs, SetCableResult>("set_cable", SetCableTool.Run);

    /// <summary>
    /// Catalog tools need nothing beyond the context and their own arguments. The set is built once
    /// per type and shared by all BridgeTools instances. create_record and edit_record return the
    /// same result type as describe.
    /// </summary>
    private static readonly BridgeToolSet<AssistantContext> CatalogTools = new BridgeToolSet<AssistantContext>()
        .Add<FindCatalogArgs, FindCatalogResult>("find_catalog", FindCatalogTool.Run)
        .Add<DescribeArgs, DescribeResult>("describe", DescribeTool.Run)
        .Add<CreateComplexArgs, CreateComplexResult>("create_complex", CreateComplexTool.Run)
        .Add<CreateRecordArgs, DescribeResult>("create_record", CreateRecordTool.Run)
        .Add<EditRecordArgs, DescribeResult>("edit_record", EditRecordTool.Run)
        .Add<DeleteRecordArgs, DeleteRecordResult>("delete_record", DeleteRecordTool.Run);

    /// <summary>
    /// Tools that add, edit, copy and move system elements and devices. None of them captures a
    /// service, so the set can be static.
    /// </summary>
    private static readonly BridgeToolSet<AssistantContext> SystemTools = new BridgeToolSet<AssistantContext>()
        .Add<AddElementArgs, AddElementResult>("add_element", AddElementTool.Run)
        .Add<AddComplexesArgs, AddComplexesResult>("add_complexes", AddComplexesTool.Run)
        .Add<AddDeviceArgs, AddDeviceResult>("add_device", AddDeviceTool.Run)
        .Add<EditDeviceArgs, EditDeviceResult>("edit_device", EditDeviceTool.Run)
        .Add<CopyElementArgs, CopyElementResult>("copy_element", CopyElementTool.Run)
        .Add<MoveElementArgs, MoveElementResult>("move_element", MoveElementTool.Run);

    /// <summary>
    /// Cabinet tools covering layout, device placement, module ports and device replacement. Like
    /// the other static sets, they depend only on the context passed at call time.
    /// </summary>
    private static readonly BridgeToolSet<AssistantContext> CabinetTools = new BridgeToolSet<AssistantContext>()
        .Add<AddCabinetArgs, AddCabinetResult>("add_cabinet", AddCabinetTool.Run)
        .Add<PlaceComplexArgs, PlaceComplexResult>("place_complex", PlaceComplexTool.Run)
        .Add<AddCabinetDeviceArgs, AddCabinetDeviceResult>("add_cabinet_device", AddCabinetDeviceTool.Run)
        .Add<MoveCabinetDeviceArgs, MoveCabinetDeviceResult>("move_cabinet_device", MoveCabinetDeviceTool.Run)
        .Add<MoveCabinetArgs, MoveCabinetResult>("move_cabinet", MoveCabinetTool.Run)
        .Add<SetModulePortArgs, SetModulePortResult>("set_module_port", SetModulePortTool.Run)
        .Add<ReplaceDeviceArgs, ReplaceDeviceResult>("replace_device", ReplaceDeviceTool.Run);

    /// <summary>
    /// Connection and link tools. get_links is registered with the one-type-argument form, so its
    /// handler takes only the context and accepts no arguments.
    /// </summary>
    private static readonly BridgeToolSet<AssistantContext> ConnectionTools = new BridgeToolSet<AssistantContext>()
        .Add<GetWaitingArgs, GetWaitingResult>("get_waiting", GetWaitingTool.Run)
        .Add<GetSignalsArgs, GetSignalsResult>("get_signals", GetSignalsTool.Run)
        .Add<ConnectArgs, ConnectResult>("connect", ConnectTool.Run)
        .Add<DisconnectArgs, DisconnectResult>("disconnect", DisconnectTool.Run)
        .Add<GetLinksResult>("get_links", GetLinksTool.Run)
        .Add<LinkDevicesArgs, LinkDevicesResult>("link_devices", LinkDevicesTool.Run)
        .Add<UnlinkDevicesArgs, UnlinkDevicesResult>("unlink_devices", UnlinkDevicesTool.Run);
}
