/*
 * A context-menu builder for the schema-on-plan command on OPS devices. It narrows the generic
 * builder to IOpsDevice, takes the OPS command through its interface, and supplies its own name
 * and the localized menu text.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadContextMenu.Commands.SchemaOnPlan;
using Prisarix.OPS.Impl.Devices.CadContextMenu;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Impl.Devices.CadContextMenu;

[CommandBuilder]
public sealed class OpsDeviceSchemaOnPlanCommandBuilder
    : SchemaOnPlanCommandBuilder<IOpsDevice>
{
    public OpsDeviceSchemaOnPlanCommandBuilder(IOpsDeviceSchemaOnPlanCadCommand cadCommand)
        : base(cadCommand)
    {
    }

    public override string Name => nameof(OpsDeviceSchemaOnPlanCommandBuilder);

    protected override string LocalizationKey => PlatformLocalizationDictionary.SchemaOnPlan.GetLocalizedString();
}
