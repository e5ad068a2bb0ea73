/*
 * Adds a Radiator node: each run creates a new net and has the node creator build a Radiator in
 * it, with true as the third argument. Both dependencies are injected and rejected when null, and
 * the command keeps nothing between runs.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Acad;
using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Heating.AddIn.CadCommand
{
    [CadCommand()]
    public sealed class AddRadiator : ICadCommand
    {
        private readonly IAcadNodeFromUgoCreator _acadNodeFromUgoCreator;
        private readonly IAcadNetFactory _acadNetFactory;

        public AddRadiator(IAcadNodeFromUgoCreator acadNodeFromUgoCreator, IAcadNetFactory acadNetFactory)
        {
            Guard.ThrowIf.Argument.IsNull(acadNodeFromUgoCreator, nameof(acadNodeFromUgoCreator));
            Guard.ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
            _acadNodeFromUgoCreator = acadNodeFromUgoCreator;
            _acadNetFactory = acadNetFactory;
        }

        public string Group => "CWP_HT_TOOLBAR_CMDS";
        public string Name => "HT_ADD_RADIATOR";
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ACAD_CMD;

        public void Invoke()
        {
            // A fresh net per run means each radiator placed this way starts in its own net.
            var net = _acadNetFactory.NewNet();
            _acadNodeFromUgoCreator.CreateFromUgoBase(net, typeof(Radiator), true);
        }
    }
}
