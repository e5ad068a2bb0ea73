/*
 * Holds the one text the ASU server gives a client on connection. It tells the assistant to take
 * numbers, names, addresses and references from get_project, get_links, get_location and
 * find_catalog instead of guessing them, to change things rather than delete and re-add them, and
 * to ask the user before deleting what it did not create or when a choice is unclear.
 */
namespace Prisarix.ASU.Mcp;

//! Инструкция сервера ASU, говорится клиенту при подключении. Instructions of the ASU server, told to the client on connection
public static class AsuInstructions
{
	/// <summary>
	/// Each rule starts on its own line with "- " after a one-line preamble, and the parts are
	/// joined with \n into one block. The tool names cited here, such as get_project, find_catalog
	/// and set_cable, have to match the Name values in the tool attributes, or the advice points to
	/// tools the client cannot find.
	/// </summary>
	public const string Text =
		"The tools read and change the ASU project open in evviVel.\n" +
		"- Before changing the project, call get_project and take numbers of elements, names of nodes, positions of cabinets and addresses of devices from it, the addresses and slots of devices that link from get_links, and the names of levels, plans and rooms and of what stands on them from get_location; never guess them.\n" +
		"- add_room and place work on a plan of a level: add_level makes a floor with its plan, add_plan gives one to a floor without; take the plan of the floor the user names, and ask when unsure which.\n" +
		"- Take every device, complex, cable and material by a reference from find_catalog, never make one up. When no database holds a device the user needs, read the fields of its kind with describe with kind, create the record with create_record and take it by the reference it returns.\n" +
		"- The cable lines that connections and links start want a cable: give it to connect and link_devices, or choose it later with set_cable; get_cables lists the lines, their cables and the lengths of the last laying along the traces, which update_model starts.\n" +
		"- update_model and draw_scheme start a command of evviVel that runs after the call: the answer tells what started, not how it went. While the user runs a command of evviVel they are refused; ask the user to finish it.\n" +
		"- When a call fails with not_found or ambiguous, call again with the candidate it lists that matches what the user asked; when none does, ask the user.\n" +
		"- Change what stands rather than delete it and add it anew: moving, renaming and binding to another record keep the signals on their ports.\n" +
		"- Ask before deleting what you did not create in this chat.\n" +
		"- Speak the user's language and write in it what you name: titles, levels, signals; the product calls a group of devices a complex of automation, never a template.";
}
