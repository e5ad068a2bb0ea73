/*
 * Adds a fixture child to a device whenever an item reaches the structure composition control's
 * AddItem event; only AcadData arguments are handled. Initialize makes the subscription, so
 * nothing happens before it runs. A data object is chosen through the database proxy among the
 * fixture types that resolve to a type. A new fixture is then created in the device's net,
 * configured, attached, and saved together with the device.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Data;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.ModuleBase;
using Prisarix.Piping.Common.Fixture;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Utils;
using System;
using System.Linq;
using Prisarix.WS;

namespace Prisarix.Heating.Nets.Module
{
    [Component]
    public sealed class AcadDataFixturingService : CwComponent
    {
        private readonly IDatabaseProxyComponent _databaseProxyComponent;

        #region .ctor

        public AcadDataFixturingService(IDatabaseProxyComponent databaseProxyComponent)
        {
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));

            _databaseProxyComponent = databaseProxyComponent;
        }

        #endregion .ctor

        #region .crutches

        public override void Initialize()
        {
            StructureComposeControl.AddItem += AddDevice;
        }

        private void AddDevice([CanBeNull] object sender, ObjectArg e)
        {
            if (e.ArgObject is AcadData acadData)
                AddFixture(acadData);
        }
        
        #endregion .crutches

        #region Добавление арматуры в радиатор

        private void AddFixture(AcadObject device)
        {
            // Every TbFixtureType value is mapped to a type, and values with no mapped type are
            // dropped, so only resolvable types are offered.
            var fixtureTypes = Enum.GetValues(typeof(TbFixtureType)).Cast<TbFixtureType>().Select(TbFixtures.GetTypeByEnum)
                .Where(type => type != null).ToList();

            IDataObject? dataObject = _databaseProxyComponent.SelectDataObject(fixtureTypes);

            // With no selection, nothing is created or modified.
            if (dataObject == null)
                return;

            TbFixtureType fixtureType = TbFixtures.GetEnumByTypeName(dataObject.DataType.Text);

            // The cast assumes the device is an AcadNetNode; the fixture is created on the
            // device's paper id in that node's net.
            HtRadiatorFixtures fixture = ((AcadNetNode)device).Net.ObjectFactory.CreateDo<HtRadiatorFixtures>(device.AcId.paperId);
            device.AddChild(fixture);
            fixture.FixtureType = fixtureType;
            fixture.DbId = dataObject.Id;
            // A choke gets its fixture halfway along it; for example, a choke length of 100 gives
            // LengthToRadiator 50.
            if(device is Choke choke)
                fixture.LengthToRadiator = choke.Length / 2;

            // Fixture and device are both marked modified before the net saves its modified
            // objects, so both changes go out in that save.
            fixture.Modify();
            device.Modify();
            ((AcadNetNode)device).Net.ModelObjects.SaveMeModifiedObjects();
        }


        #endregion Добавление арматуры в радиатор
    }
}
