/*
 * Builds the RelayProduct that ties the relay to one evviVel product suffix. It bundles a
 * BridgeProduct for the pipe and access file, the instructions an agent gets at start, the
 * assembly holding the tool classes, the text BridgeForwarder returns when the bridge is not
 * listening, and the tool kinds.
 */
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiTools.Contract;
using Prisarix.CAE.Mcp.Relay;

namespace Prisarix.CAE.Mcp;

/// <summary>Wiring of the MCP relay over the common tool catalog.</summary>
public static class CommonRelay
{
    /// <summary>The relay's <see cref="RelayProduct"/> for the common tool catalog.</summary>
    /// <param name="product">Product suffix shown to the user.</param>
    public static RelayProduct For(string product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        // The suffix fills both of the first two arguments. This one bridge object also supplies
        // the access file passed below.
        var bridge = new BridgeProduct(product, product, 1);

        // The instructions name tools by their wire names, so renaming a tool's attribute leaves a
        // stale name here.
        return new RelayProduct(
            bridge,
            "The tools read the project open in evviVel, run its checks, and find, create and change the "
                + "records of its databases.\n"
                + "- Start with get_project: it names the project, its documents and the databases the other "
                + "tools read.\n"
                + "- Name a table as list_tables does, and take a record only by a ref from find_catalog; "
                + "never make one up.\n"
                + "- Before create_record read the fields of the table with describe with table; before "
                + "edit_record read the record with describe with ref.\n"
                + "- create_record and edit_record write to the project's database only: the databases of "
                + "makers are read, never changed.\n"
                + "- When a call fails with not_found, call again with the name it lists that matches what "
                + "the user asked; when none does, ask the user.\n"
                + "- Ask before changing a record you did not create in this chat.\n"
                + "- Speak the user's language and write in it what you name.",
            typeof(CommonRelay).Assembly,
            NotRunning(product),
            new Kinds(),
            bridge.AccessFile());
    }

    /// <summary>
    /// For the suffix Fire, the agent reads "evviVel BIM Fire does not answer: open it with a
    /// project and run the command BIM_AI_BRIDGE, then repeat the call."
    /// </summary>
    private static string NotRunning(string product) =>
        "evviVel BIM " + product + " does not answer: open it with a project and run the "
        + "command BIM_AI_BRIDGE, then repeat the call.";

    /// <summary>
    /// Wraps the static CommonToolKinds lookup in an instance, since RelayProduct takes an
    /// IToolKinds.
    /// </summary>
    private sealed class Kinds : IToolKinds
    {
        public ToolKind Of(string tool)
        {
            Guard.ThrowIf.Argument.IsNull(tool);

            return CommonToolKinds.Of(tool);
        }
    }
}
