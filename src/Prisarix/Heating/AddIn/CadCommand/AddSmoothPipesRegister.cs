/*
 * Adds a SmoothPipesCase node under the command name HT_ADD_REGISTER: each run creates a new net
 * and has the node creator build that type in it, with true as the third argument. Both
 * dependencies are injected and null-checked.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Acad;
using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Heating.AddIn.CadCommand
{

    [CadCommand()]
    public sealed class AddSmoothPipesRegister : ICadCommand
    {
        private readonly IAcadNodeFromUgoCreator _acadNodeFromUgoCreator;
        private readonly IAcadNetFactory _acadNetFactory;

        public AddSmoothPipesRegister(IAcadNodeFromUgoCreator acadNodeFromUgoCreator, IAcadNetFactory acadNetFactory)
        {
            Guard.ThrowIf.Argument.IsNull(acadNodeFromUgoCreator, nameof(acadNodeFromUgoCreator));
            Guard.ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
            _acadNodeFromUgoCreator = acadNodeFromUgoCreator;
            _acadNetFactory = acadNetFactory;
        }

        public string Group => "CWP_HT_TOOLBAR_CMDS";
        public string Name => "HT_ADD_REGISTER";
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ACAD_CMD;

        public void Invoke()
        {
            // A new net is created for every register placed, so registers added by separate runs
            // never share a net.
            var net = _acadNetFactory.NewNet();
            _acadNodeFromUgoCreator.CreateFromUgoBase(net, typeof(SmoothPipesCase), true);
        }
    }
}
