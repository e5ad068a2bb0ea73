/*
 * Holds the fixed guidance text a server gives the AI, on the order in which to use the tools and
 * on when to ask the user.
 */
namespace Prisarix.CAE.Mcp;

/// <summary>The instructions every product's server gives the AI.</summary>
public static class CommonInstructions
{
        /// <summary>
        /// Each line after the first starts with "- ". not_found is the ErrorCodes.NotFound value,
        /// and a tool or error code that is renamed must be renamed here too.
        /// </summary>
        public const string Text = "The tools read the project open in evviVel, run its checks, and find, create and change the records of its databases.\n- Start with get_project: it names the project, its documents and the databases the other tools read.\n- Name a table as list_tables does, and take a record only by a ref from find_catalog; never make one up.\n- Before create_record read the fields of the table with describe with table; before edit_record read the record with describe with ref.\n- create_record and edit_record write to the project's database only: the databases of makers are read, never changed.\n- When a call fails with not_found, call again with the name it lists that matches what the user asked; when none does, ask the user.\n- Ask before changing a record you did not create in this chat.\n- Speak the user's language and write in it what you name.";
}
