/*
 * Base for commands that act on a SchemaBuildingSettings object opened as the active studio
 * document. Supported, Enabled and Target all read that document's Object, and subclasses reach
 * the typed object through SchemaReport inside Do.
 */
using Prisarix.CAE;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Common.Guard;
using Prisarix.SCS.Reports.SchemaReport;
using Prisarix.Studio.Core;
using Prisarix.Studio.Tree;

namespace Prisarix.SCS.AddIn.Reports.Schema.Generator
{

	internal abstract class SchemaBuildingSettingsCmd : ICommand
	{
        #region ICommand Members
        private readonly ICaeApplication _caeApplication;

		public abstract void Do();

		protected SchemaBuildingSettingsCmd(ICaeApplication caeApplication)
		{
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
			_caeApplication = caeApplication;
		}

		public virtual bool Supported
		{
			get
			{
				// A null active document gives false. A document that is not an
				// IObjectProvider<object> makes the cast throw.
				return ((IObjectProvider<object>)_caeApplication.Studio.ActiveDocument)?.Object is SchemaBuildingSettings;
			}
		}

		public bool IsVisible => true;

        public virtual bool Enabled => Supported;

        public virtual object Target
        {
			get => !Enabled ? null : ((IObjectProvider<object>)_caeApplication.Studio.ActiveDocument).Object as SchemaBuildingSettings;
			set { }

        }

		/// <summary>
		/// This is null while the command is not Enabled, so Do implementations must only run while
		/// it is enabled.
		/// </summary>
		protected SchemaBuildingSettings SchemaReport => Target as SchemaBuildingSettings;
		#endregion
	}
}
