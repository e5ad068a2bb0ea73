/*
 * Creates a vertical riser. Each call asks the net factory for a new net and passes it to the node
 * creator, which builds a TbVerticalPipe node from its symbol base inside that net. Both
 * dependencies are checked for null in the constructor.
 */
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Piping.Common.Base;

namespace Prisarix.Piping.Common.CadCommand {
    /// <summary>
    /// Создаёт вертикальный стояк
    /// </summary>
    [CadCommand]
    public sealed class AddVerticalPipe : ICadCommand {
        /// <summary>
        /// Null dependencies are rejected here, so Invoke needs no checks of its own.
        /// </summary>
        public AddVerticalPipe(IAcadNodeFromUgoCreator acadNodeFromUgoCreator, IAcadNetFactory acadNetFactory) {
            ThrowIf.Argument.IsNull(acadNodeFromUgoCreator, nameof(acadNodeFromUgoCreator));
            ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
            _acadNodeFromUgoCreator = acadNodeFromUgoCreator;
            _acadNetFactory = acadNetFactory;
        }

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Group" />
        /// </summary>
        public string Group => "CWP_TOOLBAR_CMDS";

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Name" />
        /// </summary>
        public string Name => "CW_ADD_VTRACE";

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Type" />
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.Acad;

        public void Invoke() {
            // A new net is made on every invocation and is the only net given to the creator.
            IAcadNet acadNet = _acadNetFactory.NewNet();
            _acadNodeFromUgoCreator.CreateFromUgoBase(acadNet, typeof(TbVerticalPipe), false);
        }

        private readonly IAcadNodeFromUgoCreator _acadNodeFromUgoCreator;

        private readonly IAcadNetFactory _acadNetFactory;
    }
}
