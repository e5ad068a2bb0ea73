using Guard;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Piping.Common.Base;

namespace Prisarix.Piping.Common.CadCommand {
    /// <summary>
    /// Создаёт выноску с текстом привязанную к точкам
    /// </summary>
    [CadCommand]
    public sealed class AddTextElement : ICadCommand {
        /// <summary>
        /// Both factories are required; a null argument throws at construction, not when the
        /// command runs.
        /// </summary>
        public AddTextElement(IWoObjectFactory woObjectFactory, IAcadNetFactory acadNetFactory) {
            ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
            _woObjectFactory = woObjectFactory;
            _acadNetFactory = acadNetFactory;
        }

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Group"/>
        /// </summary>
        public string Group => "CWP_TOOLBAR_CMDS";

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Name"/>
        /// </summary>
        public string Name => "CW_ADDTEXTELEM";

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Type"/>
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.Acad;

        /// <summary>
        /// Each invocation starts a new net, and the callout is created as a TbTextInline within
        /// it.
        /// </summary>
        public void Invoke() {
            _woObjectFactory.CreateTextElement<TbTextInline>(_acadNetFactory.NewNet());
        }

        private readonly IWoObjectFactory _woObjectFactory;

        private readonly IAcadNetFactory _acadNetFactory;
    }
}
