/*
 * Holds one context menu entry: the CAD command to run, its label, an optional slash-separated
 * parent path for nesting, and the parameters sent after the command name.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Extensions;

namespace Prisarix.Acad.CadContextMenu
{
    public sealed class MenuCommand
    {
        private readonly string[] _parameters;

        public MenuCommand(ICadCommand command,
            string label,
            string parent = null,
            params string[] parameters)
        {
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));
            Guard.ThrowIf.Argument.IsNullOrEmpty(label, nameof(label));

            Command = command;
            Label = label;
            Parent = parent;
            _parameters = parameters;
        }
        /// <summary>
        /// Joins the parameters with newlines and adds a trailing one, so each ends with a newline;
        /// for example, [a, b] gives "a\nb\n".
        /// </summary>
        public string Parameters
        {
            get
            {
                if (!_parameters.IsEmpty())
                {
                    return string.Join("\n", _parameters) + "\n";
                }

                return "";
            }
        }

        public string Parent { get; }

        public ICadCommand Command { get; }

        public string Label { get; }
    }
}
