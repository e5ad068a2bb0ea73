/*
 * Nested filter providers each implement IFilterPropertyProvider with one Visible flag, computed
 * from an injected service each time it is read. Four compare the running application type against
 * one or more ApplicationTypeEnum values, and one compares the configured CadLib database platform
 * with PostgreSql. Constructors reject null services, so Visible needs no null check.
 */
using System.Collections.Generic;
using System.Linq;

using Prisarix.Kit.Reflection;
using Prisarix.Studio;

namespace Prisarix.CAE.Project.PropertyVisible
{
	public class PropertyVisible
	{
		public sealed class AppTypeIsElectrica : IFilterPropertyProvider
		{
			private readonly Studio.Utils.IApplicationInformation _applicationInformation;

			public AppTypeIsElectrica(
				Studio.Utils.IApplicationInformation applicationInformation)
			{
				Guard.ThrowIf.Argument.IsNull(applicationInformation);

				_applicationInformation = applicationInformation;
			}

			/// <summary>
			/// The application type is read on every access rather than stored in the constructor,
			/// so the result follows the service's current value.
			/// </summary>
			public bool Visible =>
				_applicationInformation.ApplicationType == ApplicationTypeEnum.Electrica;
		}

		public sealed class AppTypeIsElectricaOrWaterSupplyOrHeating : IFilterPropertyProvider
		{
			private readonly Studio.Utils.IApplicationInformation _applicationInformation;

			public AppTypeIsElectricaOrWaterSupplyOrHeating(
				Studio.Utils.IApplicationInformation applicationInformation)
			{
				Guard.ThrowIf.Argument.IsNull(applicationInformation);

				_applicationInformation = applicationInformation;
			}

			public bool Visible
			{
				get
				{
					// A new three-element list is built on each read; Visible is true when the
					// current type equals Electrica, WaterSupply or Heating, and false for any
					// other type.
					return new List<ApplicationTypeEnum>
						   {
							   ApplicationTypeEnum.Electrica,
							   ApplicationTypeEnum.WaterSupply,
							   ApplicationTypeEnum.Heating
						   }.Any(a => a == _applicationInformation.ApplicationType);
				}
			}
		}

		public sealed class AppTypeIsOps : IFilterPropertyProvider
		{
			private readonly Studio.Utils.IApplicationInformation _applicationInformation;

			public AppTypeIsOps(
				Studio.Utils.IApplicationInformation applicationInformation)
			{
				Guard.ThrowIf.Argument.IsNull(applicationInformation);

				_applicationInformation = applicationInformation;
			}

			public bool Visible =>
				_applicationInformation.ApplicationType == ApplicationTypeEnum.OPS;
		}

		public sealed class AppTypeIsOpsOrScsOrWaterSupply : IFilterPropertyProvider
		{
			private readonly Studio.Utils.IApplicationInformation _applicationInformation;

			public AppTypeIsOpsOrScsOrWaterSupply(
				Studio.Utils.IApplicationInformation applicationInformation)
			{
				Guard.ThrowIf.Argument.IsNull(applicationInformation);

				_applicationInformation = applicationInformation;
			}

			public bool Visible
			{
				get
				{
					// Same pattern with SCS, OPS and WaterSupply; a WaterSupply application also
					// satisfies the Electrica/WaterSupply/Heating provider.
					return new List<ApplicationTypeEnum>
						   {
							   ApplicationTypeEnum.SCS,
							   ApplicationTypeEnum.OPS,
							   ApplicationTypeEnum.WaterSupply
						   }.Any(a => a == _applicationInformation.ApplicationType);
				}
			}
		}

		public sealed class CadLibPostgresPortIdVisibility : IFilterPropertyProvider
		{
			private readonly Prisarix.CAE.Project.CadLib.ICadLibDatabaseSettings _cadLibDatabaseSettings;

			public CadLibPostgresPortIdVisibility(
				Prisarix.CAE.Project.CadLib.ICadLibDatabaseSettings cadLibDatabaseSettings)
			{
				Guard.ThrowIf.Argument.IsNull(cadLibDatabaseSettings);

				_cadLibDatabaseSettings = cadLibDatabaseSettings;
			}

			/// <summary>
			/// True only for PostgreSql; any other platform value hides the property.
			/// </summary>
			public bool Visible =>
				_cadLibDatabaseSettings.Platform == Prisarix.CAE.Project.CadLib.CadLibDatabasePlatform.PostgreSql;
		}
	}
}
