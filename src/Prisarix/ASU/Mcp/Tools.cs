/*
 * Sets up the ASU side of the relay between an AI assistant and evviVel, and offers one ready-made
 * prompt to Model Context Protocol clients. AsuRelay.Product bundles several parts into a single
 * RelayProduct: the bridge's product identity, standing instructions for the assistant, this
 * assembly, the text for when the bridge is silent, a tool classifier and the value from
 * AccessFile. Kinds is that classifier and passes each tool name on to ToolKinds. AsuPrompts holds
 * no state: its prompt method returns a constant text that walks the assistant through building a
 * project from a technical assignment.
 */
using System.Collections.Immutable;
using System.ComponentModel;
using ModelContextProtocol.Server;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.Mcp.Relay;

namespace Prisarix.ASU.Mcp
{
    /// <summary>
    /// Static holder of the relay settings for the ASU product; nothing here talks to the bridge
    /// itself.
    /// </summary>
    public static class AsuRelay
    {
        /// <summary>
        /// Text returned to the assistant when the bridge in evviVel gives no answer; it names the
        /// command that starts the bridge so the user can recover and the call can be repeated.
        /// </summary>
        public const string NotRunning =
            "evviVel BIM ASU does not answer: open it with an ASU project and run the command BIM_AI_BRIDGE, then repeat the call.";

        /// <summary>
        /// Built once when the type is first used and shared afterwards. The instruction text names
        /// tools such as get_project, find_catalog, connect and update_model as plain strings.
        /// Renaming a tool does not update this text, so a renamed tool has to be changed here by
        /// hand. The text also tells the assistant how to read not_found and ambiguous failures:
        /// retry with a listed candidate, or ask the user.
        /// </summary>
        public static RelayProduct Product { get; } = new RelayProduct(
            AsuBridge.Product,
            "The tools read and change the ASU project open in evviVel.\n" +
            "- Before changing the project, call get_project and take numbers of elements, names of nodes, positions of cabinets and addresses of devices from it, the addresses and slots of devices that link from get_links, and the names of levels, plans and rooms and of what stands on them from get_location; never guess them.\n" +
            "- add_room and place work on a plan of a level: add_level makes a floor with its plan, add_plan gives one to a floor without; take the plan of the floor the user names, and ask when unsure which.\n" +
            "- Take every device, complex, cable and material by a reference from find_catalog, never make one up. When no database holds a device the user needs, read the fields of its kind with describe with kind, create the record with create_record and take it by the reference it returns.\n" +
            "- The cable lines that connections and links start want a cable: give it to connect and link_devices, or choose it later with set_cable; get_cables lists the lines, their cables and the lengths of the last laying along the traces, which update_model starts.\n" +
            "- update_model and draw_scheme start a command of evviVel that runs after the call: the answer tells what started, not how it went. While the user runs a command of evviVel they are refused; ask the user to finish it.\n" +
            "- When a call fails with not_found or ambiguous, call again with the candidate it lists that matches what the user asked; when none does, ask the user.\n" +
            "- Change what stands rather than delete it and add it anew: moving, renaming and binding to another record keep the signals on their ports.\n" +
            "- Ask before deleting what you did not create in this chat.\n" +
            "- Speak the user's language and write in it what you name: titles, levels, signals; the product calls a group of devices a complex of automation, never a template.",
            typeof(AsuRelay).Assembly, NotRunning, new Kinds(),
            AsuBridge.Product.AccessFile());

        /// <summary>
        /// Stateless classifier: each Product gets one instance, and every lookup is delegated to
        /// the shared ToolKinds table.
        /// </summary>
        private sealed class Kinds : IToolKinds
        {
            /// <summary>
            /// Gives the kind of a tool by its name. A null name is rejected first, and any other
            /// name is resolved entirely by ToolKinds.Of.
            /// </summary>
            public ToolKind Of(string tool)
            {
                // Stops a null tool name at the guard, so it never reaches the ToolKinds lookup.
                Guard.ThrowIf.Argument.IsNull(tool);
                return ToolKinds.Of(tool);
            }
        }
    }

    /// <summary>
    /// The ModelContextProtocol server uses this attribute to find prompt types, and then reads the
    /// McpServerPrompt methods inside this class.
    /// </summary>
    [McpServerPromptType]
    public static class AsuPrompts
    {
        /// <summary>
        /// Kept as a const because attribute arguments must be compile-time constants; the prompt
        /// attribute below takes its Name from it.
        /// </summary>
        public const string BuildFromTzName = "build_from_tz";
        /// <summary>
        /// The steps are ordered because later tools rely on results of earlier ones. Connecting
        /// signals in step 5 needs the controllers and modules placed in cabinets in step 4.
        /// Linking controllers in step 6 needs those controllers to exist. Placing devices in rooms
        /// in step 7 needs the elements from steps 1 to 3. The closing paragraphs repeat the
        /// change-rather-than-recreate and no-invented-device rules from the relay instructions,
        /// because a prompt can be used on its own.
        /// </summary>
        public const string BuildFromTzText =
            "Build the structure of the ASU project open in evviVel from the technical" +
            " assignment attached to this chat.\n\n" +
            "1. Read the project with get_project. From the assignment pick out the" +
            " systems, the territorial blocks, such as buildings and sections, and the" +
            " functional subsystems by GOST 34.201, and add them with add_element. Add the" +
            " floors it names for a building with add_level.\n" +
            "2. For each group of devices that repeats, such as a supply unit, a heat" +
            " point or a metering point, look for a ready complex with find_catalog of kind" +
            " complex, in the project and in the makers' databases. Create one with" +
            " create_complex only when none fits: pick its devices with find_catalog by what" +
            " they are for and check their connections with describe. A device no database" +
            " holds is created with create_record, after describe with kind lists its" +
            " fields.\n" +
            "3. Put the complexes into the elements with add_complexes, named as the" +
            " assignment tags them; a device that does not repeat goes in by itself with" +
            " add_device, which adds several alike at once by count. A part that repeats" +
            " whole, such as a second heat point alike, is copied with copy_element once the" +
            " first is built.\n" +
            "4. Add cabinets with add_cabinet. Put the controllers of complexes that bring" +
            " their own into cabinets with place_complex. For the other signals read" +
            " get_waiting, which tells the ports they need, find controllers and modules" +
            " with find_catalog by signalType and put them into cabinets with" +
            " add_cabinet_device, and the power supplies the cabinets need.\n" +
            "5. Connect the waiting signals with connect; ask for a preview when unsure" +
            " what fits. Give it the cable the assignment names for such signals, or one" +
            " that suits them, found with find_catalog of kind cable. get_signals lists the" +
            " signals with the ports they stand on.\n" +
            "6. Link the controllers with each other and with the modules standing by" +
            " themselves as the structure in the assignment says, such as by RS-485 or" +
            " Ethernet: get_links lists their interfaces and ports, link_devices links" +
            " them with the cable of the interface.\n" +
            "7. Put the field devices and cabinets where the assignment says they stand." +
            " Rooms and places go on the plans of the floors the assignment names, which" +
            " get_location lists; a floor without one gets it with add_plan. Add the rooms" +
            " the assignment names with add_room, then place devices and cabinets in them" +
            " with place, all under an element at once. A floor laid out as another is" +
            " copied with copy_level, its rooms with it.\n" +
            "8. Run update_model, as the designer does after changes, then run_checks, and" +
            " fix what it finds. End with a summary: what was created, what still waits for" +
            " a controller, what waits for a place, and every assumption you made where the" +
            " assignment is silent.\n\n" +
            "Change what stands in place rather than delete it and add it anew, which loses" +
            " the ports of its signals: a controller goes into another cabinet with" +
            " move_cabinet_device, a cabinet into another element with move_cabinet, a" +
            " module onto another port with set_module_port, a device to another record with" +
            " replace_device, an element or nodes into another element with move_element, a" +
            " level or a room with edit_location; signals go to another device with connect" +
            " and move, or back to the black box with disconnect.\n\n" +
            "Take every device by a reference from find_catalog, never make one up. Ask" +
            " before deleting what you did not create in this chat. Speak the user's" +
            " language; the product calls a group of devices a complex of automation, never" +
            " a template.";

        /// <summary>
        /// Registers the prompt under the name build_from_tz, with a description that clients can
        /// show. The method has no parameters and reads nothing from the project, so every call
        /// returns the same constant text.
        /// </summary>
        [McpServerPrompt(Name = BuildFromTzName),
         Description("Builds the structure of the ASU project open in evviVel from the" +
            " attached technical assignment, step by step: elements and floors, complexes," +
            " cabinets, signals and their cables, links of controllers, rooms and places" +
            " on plans, and checks.")]
        public static string BuildFromTz() => BuildFromTzText;
    }
}
