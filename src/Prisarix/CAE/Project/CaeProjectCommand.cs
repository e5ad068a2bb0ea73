/*
 * Base for Studio commands that act on the active project. It keeps the application and reports
 * the command as supported only when the active project's object is a CaeProject or a
 * Specification; by default the command is enabled exactly when supported. Subclasses implement Do
 * and may override Supported, Enabled or Target.
 */
using Prisarix.Studio.Core;
using Prisarix.Studio.UI;
using System;
using JetBrains.Annotations;

namespace Prisarix.CAE.Project
{
	public abstract class CaeProjectCommand : ICommand
	{
		protected readonly ICaeApplication CaeApplication;


		protected CaeProjectCommand([NotNull] ICaeApplication caeApplication)
		{
			Guard.ThrowIf.Argument.IsNull(caeApplication);

			CaeApplication = caeApplication;
		}


		#region ICommand Members

		public abstract void Do();

	    public virtual bool Supported
		{
			get
			{
				// Any exception while reading the active project makes the command unsupported
				// instead of propagating. A null active project also gives false through the
				// null-conditional checks.
				try
				{
					var activeProject = CaeApplication.Studio.ActiveProject;

					return activeProject?.Object is CaeProject || activeProject?.Object is Specification;
				}
				catch
				{
					return false;
				}
			}
		}

		public bool IsVisible
		{
			get { return true; }
		}

        public virtual bool Enabled
        {
            get { return Supported; }
        }

        /// <summary>
        /// The setter discards any value, so Target always reads the active project's object.
        /// </summary>
        public virtual object Target
		{
			get { return CaeApplication.Studio.ActiveProject.Object; }
			set { }
		}


		#endregion


		protected Studio.Solution.IProject Project
		{
			get { return CaeApplication.Studio.ActiveProject; }
		}
	}
}
