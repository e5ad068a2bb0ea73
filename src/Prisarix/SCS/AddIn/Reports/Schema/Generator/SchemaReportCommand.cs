/*
 * Base for commands bound to a studio document whose DocType.Object is the ScsSchemaReport type.
 * Unlike SchemaBuildingSettingsCmd, Target here is the active document itself, not the object it
 * holds.
 */
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.SCS.Reports.SchemaReport;
using Prisarix.Studio.Core;

namespace Prisarix.SCS.AddIn.Reports.Schema.Generator
{
	
	internal abstract class SchemaReportCommand : ICommand
	{
        #region ICommand Members
        private readonly ICaeApplication _caeApplication;

		public abstract void Do();

		protected SchemaReportCommand(ICaeApplication caeApplication)
		{
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
			_caeApplication = caeApplication;
		}

		public virtual bool Supported
		{
			// This is false when there is no active document or when it has no DocType.
			get { return _caeApplication.Studio.ActiveDocument?.DocType != null && _caeApplication.Studio.ActiveDocument.DocType.Object == typeof(ScsSchemaReport); }
		}

		public bool IsVisible => true;

        public virtual bool Enabled => Supported;

        public virtual object Target
        {
			get => !Enabled ? null : _caeApplication.Studio.ActiveDocument;
			set { }

        }
		#endregion
	}
}
