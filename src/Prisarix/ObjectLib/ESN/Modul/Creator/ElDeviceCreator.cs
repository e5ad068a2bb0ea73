/*
 * Hands every object reported by the creation notifier to each device creator in a fixed list.
 * Initialize fills that list, building most creators from the injected services, and subscribes to
 * ObjectsCreated only afterwards. Before Initialize runs, no event is handled and the list is
 * empty.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Common.Guard;
using Prisarix.Electrica;
using Prisarix.Electrica.Creators;
using Prisarix.ModuleBase;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Modul.Creator
{
    [Component]
    public sealed class ElDeviceCreator : CwComponent
    {
        private readonly IObjectCreatorNotifier _objectCreatorNotifier;
        private readonly ISwitchCreator _switchCreator;
        private readonly IFiderCreator _fiderCreator;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;
        private readonly IElSettingsProvider _elSettingsProvider;
        private readonly IDbElFiderCraetor _dbElFiderCraetor;

        /// <summary>
        /// Filled only in Initialize; its order is the order in which the creators see each object.
        /// </summary>
        private readonly List<IDeviceCreator> _creatorList = new List<IDeviceCreator>();

        public ElDeviceCreator(IObjectCreatorNotifier objectCreatorNotifier,
                               ISwitchCreator switchCreator,
                               IFiderCreator fiderCreator,
                               IDatabaseProxyComponent databaseProxyComponent,
                               IElSettingsProvider elSettingsProvider,
                               IDbElFiderCraetor dbElFiderCraetor)
        {
            // All six dependencies are checked before any is stored, so a null throws and leaves
            // nothing half set.
            Guard.ThrowIf.Argument.IsNull(fiderCreator, nameof(fiderCreator));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            Guard.ThrowIf.Argument.IsNull(elSettingsProvider, nameof(elSettingsProvider));
            Guard.ThrowIf.Argument.IsNull(dbElFiderCraetor, nameof(dbElFiderCraetor));
            Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
            Guard.ThrowIf.Argument.IsNull(switchCreator, nameof(switchCreator));

            _objectCreatorNotifier = objectCreatorNotifier;
            _switchCreator = switchCreator;
            _fiderCreator = fiderCreator;
            _databaseProxyComponent = databaseProxyComponent;
            _elSettingsProvider = elSettingsProvider;
            _dbElFiderCraetor = dbElFiderCraetor;
        }

        public override void Initialize()
        {
            _creatorList.Add(new BoardCreator());
            _creatorList.Add(new SocketCreator());
            _creatorList.Add(_switchCreator);
            _creatorList.Add(new BoxCreator());
            _creatorList.Add(new LightCreator());
            // Creators that need services get them here from the injected dependencies; the switch
            // creator itself is injected whole.
            _creatorList.Add(new CasingCreator(_fiderCreator, _databaseProxyComponent));
            _creatorList.Add(new CSwitchCreator());
            _creatorList.Add(new CompensatorCreator(_elSettingsProvider));
            _creatorList.Add(new ElShieldingUnitCreator(_elSettingsProvider, _dbElFiderCraetor));
            _creatorList.Add(new TransformerCreator(_fiderCreator));

            // Subscribed after the list is complete, so the first event already reaches all ten
            // creators.
            _objectCreatorNotifier.ObjectsCreated += OnCreate;
        }

        private void OnCreate(object sender, MultipleObjectsArgs arg)
        {
            Guard.ThrowIf.Argument.IsNull(arg, nameof(arg));

            // Every object goes through every creator: three created objects with ten creators
            // make thirty Create calls.
            foreach (IAcadObject obj in arg.ArgObjects)
                CreateDevice(obj);
        }

        private void CreateDevice(IAcadObject createObject)
        {
            foreach (IDeviceCreator creator in _creatorList)
                creator.Create(createObject);
        }
    }
}
