/*
 * Holds the calculation parameters of a fixture element in the building model and, once a database
 * type is set, looks up its catalog record through the platform database proxy. Both lookup
 * properties run the same query on every read and differ only in the type the result is cast to.
 * The pressure-regulation values with private setters change only by being copied from another
 * fixture through CopyRegulationParams.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB.Valves;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Module.BuildingModel.ModelObjects
{
	public sealed class TbFixtureElementModel : ElementModel, IPressureRegulationFixture, IDbIdProvider, ILocalResistanceObject, ITbFixtureElementModel
	{
		public TbFixtureElementModel(IAcadObject owner, IBuildingModelObjectViewCreator viewCreator)
			: base(owner, viewCreator) { }

		#region ITbFixtureElementModel Members

		public double Diameter { get; set; }

		public double ConventionalPressure { get; set; }

		public double OperatingPressure { get; set; }

		public string CodeOrShortName { get; set; }

		public int SystemId { get; set; }

		public bool AutoSelect { get; set; }

		public int DbId { get; set; }

		public double LocalResistanceCoefficient { get; set; }

		public LocalResistanceType ResistanceType { get; private set; }

		public bool IsEnable { get; private set; }

		public double PressureLoss { get; set; }

		public double Kv { get; set; }

		public string PressureRegulationComment { get; private set; }

		/// <summary>
		/// Resolves the proxy on each read. Returns null when DbDbIdType is unset, when no item
		/// exists for DbId, or when the stored object is not a DbFixture.
		/// </summary>
		public DbFixture Db
		{
			get
			{
				if(this.DbDbIdType == null)
				{
					return null;
				}

				IItemObject item = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().GetDataObject(this.DbDbIdType, this.DbId);

				if(item == null)
				{
					return null;
				}

				return item.Object as DbFixture;
			}
		}

		/// <summary>
		/// Runs the same lookup as Db, but casts the result to DbPipingDeviceBase, and queries the
		/// proxy again on every read.
		/// </summary>
		public DbPipingDeviceBase DbObject
		{
			get
			{
				if(this.DbDbIdType == null)
				{
					return null;
				}

				IItemObject item = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().GetDataObject(this.DbDbIdType, this.DbId);

				if(item == null)
				{
					return null;
				}

				return item.Object as DbPipingDeviceBase;
			}
		}

		/// <summary>
		/// A null source leaves every value unchanged. Otherwise all six regulation values are
		/// overwritten together, and this is the only place ResistanceType, IsEnable and
		/// PressureRegulationComment are assigned.
		/// </summary>
		public void CopyRegulationParams(IPressureRegulationFixture fixture)
		{
			if(fixture == null)
			{
				return;
			}

			this.ResistanceType = fixture.ResistanceType;
			this.IsEnable = fixture.IsEnable;
			this.PressureLoss = fixture.PressureLoss;
			this.Kv = fixture.Kv;
			this.LocalResistanceCoefficient = fixture.LocalResistanceCoefficient;
			this.PressureRegulationComment = fixture.PressureRegulationComment;
		}

		/// <summary>
		/// Must be set before Db or DbObject can return anything, since both return null while it
		/// is null.
		/// </summary>
		public System.Type DbDbIdType { get; set; }

		#endregion
	}
}
