/*
 * Equips a new ElSingleBox with one fider and its switching devices. Create builds a fider on the
 * box's net and paper id through the injected IFiderCreator and attaches it as a child. Then, for
 * each box subtype the object matches, it asks the database proxy component for a record of the
 * matching device type and adds that record's DbId to the fider. The box is saved at the end,
 * after all devices are added.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbImpl;

namespace Prisarix.Electrica.Creators
{
	/// <summary>
	/// Конструктор ящиков.
	/// </summary>
	internal sealed class CasingCreator : IDeviceCreator
		{
		private readonly IFiderCreator _fiderCreator;
		private readonly IDatabaseProxyComponent _databaseProxyComponent;

		public CasingCreator(IFiderCreator fiderCreator, IDatabaseProxyComponent databaseProxyComponent)
			{
			_fiderCreator = fiderCreator;
			_databaseProxyComponent = databaseProxyComponent;
			}

		/// <summary>
		/// Создает зависимости устройства внутри аксесса чертежа.
		/// </summary>
		/// <param name="obj"></param>
		public void Create(IAcadObject obj)
			{
			var propmtInfo = obj as ElSingleBox;

			if (propmtInfo == null)
				return;

			var fider = _fiderCreator.CreateNewFider(propmtInfo.Net, ((AcadObject)propmtInfo).AcId.paperId) as ElFider;
			propmtInfo.AddChild(fider);

			// These are separate if statements, not else-if, so an object matching several box
			// types receives every matching device.
			if (propmtInfo is ElAutomatBox)
				{
				AddAutomatToFider(fider);
				}

			if (propmtInfo is ElSafeDeviceBox)
				{
				AddSafeDeviceToFider(fider);
				}

			if (propmtInfo is ElStarterBox)
				{
				AddStarterToFider(fider);
				}

			if (propmtInfo is ElKnifeBox)
				{
				AddKnifeToFider(fider);
				}

			if (propmtInfo is ElFrequenceTransformerBox)
				{
				AddFreqTransformerToFider(fider);
				}

			propmtInfo.Save();
			}

		private void AddFreqTransformerToFider(ElFider fider)
			{

			// If the proxy returns nothing of the requested type, the fider simply stays without
			// this device; the other Add methods follow the same pattern with their own device
			// type.
			if (_databaseProxyComponent.SelectDbObject(typeof(DbElFrequenceTransformer), -1) is not DbElFrequenceTransformer dbObject)
				{
				return;
				}

			fider.AddFrequenceTransformer(dbObject.DbId);
			}

		private void AddKnifeToFider(ElFider fider)
			{

			if (_databaseProxyComponent.SelectDbObject(typeof(DbElKnifeSwitch), -1) is not DbElKnifeSwitch dbObject)
				{
				return;
				}

			fider.AddKnifeSwitch(dbObject.DbId);
			}

		private void AddStarterToFider(ElFider fider)
			{

			if (_databaseProxyComponent.SelectDbObject(typeof(DbElStarter), -1) is not DbElStarter dbObject)
				{
				return;
				}

			fider.AddStarter(dbObject.DbId);
			}

		private void AddSafeDeviceToFider(ElFider fider)
			{

			if (_databaseProxyComponent.SelectDbObject(typeof(DbElSafeDevice), -1) is not DbElSafeDevice dbObject)
				{
				return;
				}

			fider.AddSafeFuse(dbObject.DbId);
			}

		private void AddAutomatToFider(ElFider fider)
			{

			if (_databaseProxyComponent.SelectDbObject(typeof(DbElAutomat), -1) is not DbElAutomat dbObject)
				{
				return;
				}

			fider.AddSafeAutomat(dbObject.DbId);
			}
		}
	}
