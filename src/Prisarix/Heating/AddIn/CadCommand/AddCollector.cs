/*
 * Adds a Collector node to the drawing: each run creates a fresh net and has the node creator
 * build a Collector in it, passing true as the third argument. Both collaborators are injected and
 * null-checked, and the command keeps no state between runs.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Acad;
using Prisarix.Heating.Nets.Collector;

namespace Prisarix.Heating.AddIn.CadCommand
{
    [CadCommand()]
    public sealed class AddCollector : ICadCommand
    {
        private readonly IAcadNodeFromUgoCreator _acadNodeFromUgoCreator;
        private readonly IAcadNetFactory _acadNetFactory;

        public AddCollector(IAcadNodeFromUgoCreator acadNodeFromUgoCreator, IAcadNetFactory acadNetFactory)
        {
            Guard.ThrowIf.Argument.IsNull(acadNodeFromUgoCreator, nameof(acadNodeFromUgoCreator));
            Guard.ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
            _acadNodeFromUgoCreator = acadNodeFromUgoCreator;
            _acadNetFactory = acadNetFactory;
        }

        public string Group => "CWP_HT_TOOLBAR_CMDS";
        public string Name => "HT_ADD_COLLECTOR";
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ACAD_CMD;

        public void Invoke()
        {
            // A new net is made on every run, so each collector starts in a net of its own rather
            // than joining one that already exists.
            var net = _acadNetFactory.NewNet();
            _acadNodeFromUgoCreator.CreateFromUgoBase(net, typeof(Collector), true);
        }
    }
}
