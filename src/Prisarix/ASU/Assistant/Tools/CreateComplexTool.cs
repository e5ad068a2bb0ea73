using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Assistant.Complexes;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Catalog;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.SignalsEditor;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>The create_complex tool (<see href="_docs/prompts/designer/tools/CREATE_COMPLEX.md">CREATE_COMPLEX</see>), which
/// assembles a controller complex in the catalog from one call: its units, the modules hung on them and the signals
/// connected across them.</summary>
/// <remarks>The complex row is added first; when the assembly below fails, the row is removed again and the message
/// says whether it went.</remarks>
public static class CreateComplexTool
{
    /// <summary>Assembles the complex the call describes and names what it made.</summary>
    /// <exception cref="ToolFailure">An argument is missing, a module has no port to hang on, or the plan does not fit the catalog.</exception>
    public static CreateComplexResult Run(AssistantContext context, CreateComplexArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        Guard.ThrowIf.Argument.IsNull(args, nameof(args));

        var designation = ToolArgs.Filled(args.Designation, "designation");
        var naming = ToolArgs.Filled(args.Naming, "naming");
        var prefix = ToolArgs.Required(args.Prefix, "prefix").Trim();
        var plan = ComplexPlan.Of(context.Catalog, args.Units, args.Signals);

        // Devices are brought in before the complex row exists, so a failure here leaves no row to
        // undo.
        plan.BringDevices();

        var catalog = context.Catalog;
        // From this row on, any failure must remove the row again; the try below does that.
        var complex = CatalogTable.Complexes.AddTo(catalog, record =>
        {
            record.DbName = designation;
            record.DbNaming = naming;
            record.InstancePrefix = prefix;
            record.DbDescription = args.Description?.Trim() ?? string.Empty;
        });

        try
        {
            return Build(complex, plan);
        }
        catch (ToolFailure failed)
        {
            // The failure keeps its code and hints and only gains the undo outcome at the end of
            // its message.
            throw new ToolFailure(failed.Code, failed.Message + Undo(catalog, complex), failed.Hints);
        }
        catch (Exception failed)
        {
            // Any other exception is wrapped with the undo outcome and keeps the original as its
            // inner exception.
            throw new InvalidOperationException(failed.Message + Undo(catalog, complex), failed);
        }
    }

    /// <summary>Builds the controller the row holds from the plan and names what it made.</summary>
    private static CreateComplexResult Build(DbAsuNodeTemplate complex, ComplexPlan plan)
    {
        // Every unit that is not a module goes in before any module, so the modules find the controllers they hang on.
        foreach (var unit in plan.Units.Where(unit => !unit.IsModule))
        {
            unit.Joined(complex.AddUnit(unit.NewUnit()));
        }

        var draft = new TemplateDraft(complex);
        var designated = HangModules(complex, new TemplateModules(draft), plan);

        // The signals connect once every module hangs.
        var devices = ImmutableArray.ToImmutableArray(draft.Layout.Controllers.Select(device => device.Unit));
        // Connect takes the controller units in layout order, so the earlier controllers are
        // filled first.
        var errors = Connect(devices, new TemplateWiring(draft), draft.Signals);

        // Apply runs after wiring, so the modules and signals go into the row together.
        draft.Apply();
        complex.ReplaceTexts(plan.TextsIn(complex));

        return new CreateComplexResult(CatalogTable.Complexes.Describe(ComplexTable.RefOf(complex), complex, null),
                                       errors,
                                       draft.Signals.Length - errors,
                                       designated);
    }

    /// <summary>Hangs each module of the plan on the first controller that takes it, among the one its host names or all of them; a module with no host named that no controller takes is added standing on its own.</summary>
    /// <returns>The positions of the modules added standing on their own.</returns>
    private static ImmutableArray<string> HangModules(DbAsuNodeTemplate complex, TemplateModules modules, ComplexPlan plan)
    {
        var designated = ImmutableArray.CreateBuilder<string>();

        foreach (var unit in plan.Units.Where(unit => unit.IsModule))
        {
            if (unit.Device is not Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice device)
            {
                throw new InvalidOperationException($"{unit.Record.Ref} is no device of a cabinet");
            }
            var hosts = ImmutableArray.ToImmutableArray(complex.Controllers
                                                               .Where(controller => unit.Host is null || ComplexPlan.SameName(controller.Position, unit.Host)));
            var module = HangOnFirst(modules, hosts, device);

            // Only a module with no host named may stand on its own; a named host that takes
            // nothing is refused.
            if (module is null && unit.Host is null)
            {
                var standing = modules.AddStanding(device);

                if (standing is not null)
                {
                    module = standing;
                    designated.Add(unit.Position);
                }
            }

            if (module is null)
            {
                throw new ToolFailure("refused",
                                      $"{unit.Position}: no port of {string.Join(" or ", hosts.Select(controller => controller.Title))} takes {device.DbName}: a module hangs on a " +
                                      "port of its link.",
                                      ImmutableArray.ToImmutableArray(hosts.SelectMany(controller => PortsOf(controller))));
            }

            // The position is set only once the module is placed, whether hung or standing.
            module.Position = unit.Position;
            unit.Joined(module);
        }

        return designated.ToImmutable();
    }

    /// <summary>The titles of a controller's numbered ports, each after the controller's position.</summary>
    private static ImmutableArray<string> PortsOf(DbAsuNodeTemplateUnit controller)
    {
        return ImmutableArray.ToImmutableArray(NumberedPort.TitlesOf(controller.CatalogDevice)
                                                           .Select(title => controller.Position + " " + title));
    }

    /// <summary>Hangs the device in the first host that takes it, or nowhere when none does.</summary>
    private static DbAsuNodeTemplateModule? HangOnFirst(TemplateModules modules, ImmutableArray<DbAsuNodeTemplateController> hosts, Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice device)
    {
        foreach (var host in hosts)
        {
            if (modules.AddModule(host, device) is { } module)
            {
                return module;
            }
        }

        return null;
    }

    /// <summary>Connects the signals over the devices, in order: every device takes what the devices before it left over; the answer is how many moves the wiring made.</summary>
    private static int Connect(ImmutableArray<DbAsuNodeTemplateUnit> devices, TemplateWiring wiring, ImmutableArray<AsuTemplateConnection> signals)
    {
        var errors = 0;
        var left = signals;

        for (var index = 0; index < devices.Length && !left.IsEmpty; index++)
        {
            // Each device gets only the signals the earlier devices left, both overflow and those
            // that did not fit.
            var plan = wiring.Connect(left, devices[index], 0);

            errors += plan.Moves.Length;
            // Once nothing is left the loop stops early; signals still left after the last device
            // are not counted here.
            left = plan.Overflow.AddRange(plan.Unfit);
        }

        return errors;
    }

    /// <summary>Removes the complex and says whether it went, for the end of a failure's message.</summary>
    private static string Undo(ICatalog catalog, DbAsuNodeTemplate complex)
    {
        var named = ComplexTable.RefOf(complex);
        string? refusal;

        try
        {
            // A false answer from RemoveRecord and a thrown exception both end up in the message
            // as a half built complex.
            refusal = catalog.RemoveRecord(CatalogTable.Complexes, complex) ? null : "its row was not found";
        }
        catch (Exception failed)
        {
            refusal = failed.Message;
        }

        return refusal is not null ? $" The complex {named} stays half built ({refusal}): delete it in the database editor." : " The complex was not created.";
    }
}
