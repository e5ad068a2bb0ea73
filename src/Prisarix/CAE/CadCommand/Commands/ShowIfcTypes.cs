/*
 * Opens the IFC types editor as a dialog. Each call first brings the version synchronizer current.
 * It then builds a new editor over the catalog, mapper and persistence and shows it through the
 * dialog stack. All five collaborators are rejected at construction if null. No editor instance is
 * kept between calls.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.Project.Ifc;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Platform.FormExtension;

namespace Prisarix.CAE.CadCommand.Commands
{
	[CadCommand]
	[InvokeOutsideProject]
	public sealed class ShowIfcTypes : ICadCommand
	{
		#region::Public,Ctors

		public ShowIfcTypes(
			IIfcProductInfosCatalog catalog, 
			IIfcUserDescriptionsMapper mapper,
			IIfcUserTypesPersistence persistence,
			IIfcVersionSynchronizer versionSynchronizer,
			IDialogStack dialogStack
		)
		{
			Guard.ThrowIf.Argument.IsNull(catalog);
			Guard.ThrowIf.Argument.IsNull(mapper);
			Guard.ThrowIf.Argument.IsNull(persistence);
			Guard.ThrowIf.Argument.IsNull(versionSynchronizer);
			Guard.ThrowIf.Argument.IsNull(dialogStack);
			_catalog = catalog;
			_mapper = mapper;
			_persistence = persistence;
			_versionSynchronizer = versionSynchronizer;
			_dialogStack = dialogStack;
		}

		#endregion

		#region::Public,IAcadCommand

		public string Group => AcadCommandNames.CWP_CAE_TOOLBAR_CMDS;

		public string Name => AcadCommandNames.CW_IFC_TYPES_SETTINGS;

		public CadCommandTypeEnum Type => CadCommandTypeEnum.ObjectSelect;

		public void Invoke()
		{
			// Runs before the editor is built, so the editor is only created once synchronization
			// has returned.
			_versionSynchronizer.EnsureCurrent();
			// A new editor is made on every call from the stored catalog, mapper and persistence;
			// the dialog stack is passed only for showing it.
			new IfcTypesEditor(_catalog, _mapper, _persistence).ShowDialogOnOwner(_dialogStack);
		}

		#endregion

		#region::Private,Fields

		private readonly IIfcProductInfosCatalog _catalog;
		private readonly IIfcUserDescriptionsMapper _mapper;
		private readonly IIfcUserTypesPersistence _persistence;
		private readonly IIfcVersionSynchronizer _versionSynchronizer;
		private readonly IDialogStack _dialogStack;

		#endregion
	}
}
