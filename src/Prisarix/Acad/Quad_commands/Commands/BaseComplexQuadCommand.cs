/*
 * Base for quad menu commands that lock or unlock the objects of a complex. Support checks and
 * execution each create a new ComplexLock helper and pass it the subclass's IsSingleGripMode. A
 * subclass therefore only supplies that flag, a command name and a label.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.Quad_commands.Commands
{
    internal abstract class BaseComplexQuadCommand : IQuadMenuCommand
    {
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            var complexCommandsSupportChecker = new ComplexLockCommandsSupportChecker();
            return complexCommandsSupportChecker.Support(objects, IsSingleGripMode);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            var complexLockCommandsAction = new ComplexLockCommandsAction();
            complexLockCommandsAction.Invoke(objects, IsSingleGripMode);
        }

        public abstract bool IsSingleGripMode { get; }

        public abstract string Name { get; }

        public abstract string Label { get; }

        /// <summary>
        /// The command is offered for selections of several objects as well as for one.
        /// </summary>
        public bool SupportMultipleObjects => true;
    }
}
