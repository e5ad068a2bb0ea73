/*
 * Creates a node from the UGO base, but only when isModalSpaceOfCurrentDoc reports true for the
 * current document. Otherwise it reports the error and stops. Each successful call makes a new net
 * and hands it to the node creator.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Net;

namespace Prisarix.CAE.CadCommand.Commands
{
	[CadCommand]
	[InvokeOutsideProject]
	public sealed class ShowUgoBase : ICadCommand
	{
		#region::Public,Ctors

		public ShowUgoBase(
			IAcadArxService acadArxService,
			ICaeErrorMessages caeErrorMessages,
			IAcadNetFactory acadNetFactory,
			IAcadNodeFromUgoCreator acadNodeFromUgoCreator
		)
		{
			// None of the four collaborators is null-checked; a null one fails only when Invoke
			// reaches it.
			_acadArxService = acadArxService;
			_caeErrorMessages = caeErrorMessages;
			_acadNetFactory = acadNetFactory;
			_acadNodeFromUgoCreator = acadNodeFromUgoCreator;
		}

		#endregion

		#region;;Public,IAcadCommand

		public string Group => AcadCommandNames.CWP_TOOLBAR_CMDS;

		public string Name => AcadCommandNames.CW_UGOBASE;

		public CadCommandTypeEnum Type => CadCommandTypeEnum.NoSelect;

		public void Invoke()
		{
			// Checked before anything else, so a failed check creates no net and leaves the
			// drawing untouched.
			if (!_acadArxService.isModalSpaceOfCurrentDoc())
			{
				_caeErrorMessages.NotModalSpaceError();
				return;
			}
			// The net is passed on freshly created, without loading any paper, unlike the room
			// import, which loads before opening objects.
			var net = _acadNetFactory.NewNet();
			_acadNodeFromUgoCreator.CreateFromUgoBase(net);
		}

		#endregion

		#region::Private,Field

		private readonly IAcadArxService _acadArxService;
		private readonly ICaeErrorMessages _caeErrorMessages;
		private readonly IAcadNetFactory _acadNetFactory;
		private readonly IAcadNodeFromUgoCreator _acadNodeFromUgoCreator;

		#endregion
	}
}
