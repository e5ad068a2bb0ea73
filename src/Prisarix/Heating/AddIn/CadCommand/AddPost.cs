/*
 * Each run asks the net factory for a new net and then has the node creator build a TbStandPipe
 * node in it, with true as the third argument as in the other add-node commands. The constructor
 * rejects null for each of its three dependencies before storing them.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Pipes;
using System;

namespace Prisarix.Heating.AddIn.CadCommand
{
    /// <summary>
    /// Toolbar command that places a riser (a single stand pipe) in a new net.
    /// </summary>
    [CadCommand()]
    public sealed class AddPost : ICadCommand
    {
        private readonly IAcadNetFactory _acadNetFactory;
        private readonly IAcadNodeFromUgoCreator _acadNodeFromUgoCreator;
        private readonly IWoObjectFactory _woObjectFactory;
        public AddPost(IAcadNetFactory acadNetFactory, IAcadNodeFromUgoCreator acadNodeFromUgoCreator, IWoObjectFactory woObjectFactory)
        {
            Guard.ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
            Guard.ThrowIf.Argument.IsNull(acadNodeFromUgoCreator, nameof(acadNodeFromUgoCreator));
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            _acadNetFactory = acadNetFactory;
            _acadNodeFromUgoCreator = acadNodeFromUgoCreator;
            _woObjectFactory = woObjectFactory;
        }

        public string Group => "CWP_HT_TOOLBAR_CMDS";
        public string Name => "HT_ADD_POST";
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ACAD_CMD;

        public void Invoke()
        {
            // The net is created first because the node creator takes the net it builds into as an
            // argument, and a new one is used on every run.
            var net = _acadNetFactory.NewNet();
            var acadObj =  _acadNodeFromUgoCreator.CreateFromUgoBase(net, typeof(TbStandPipe), true);
        }

    }
}
