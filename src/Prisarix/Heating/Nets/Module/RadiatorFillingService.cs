/*
 * Completes newly created radiators. It reacts to the object-creation event, which it subscribes
 * to in Initialize, and nothing happens before that call. For each batch, every radiator first
 * gets eight chokes and a bypass. Then one database object is chosen from the DbRadiator and
 * DbHtDeviceNode tables for the whole batch. A DbHtDeviceNode is applied through the device-node
 * service. Anything else, including null, goes through the template path, which sets the DbId,
 * mounting and choke settings from IHtSettingService, and a filling config. Each radiator is saved
 * after the initial filling and again after the parameters are applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.ModuleBase;
using Prisarix.Platform.FormExtension;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.Module.Ifaces;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Module;
using Prisarix.Utils;
using Prisarix.Data;
using Prisarix.Extensions;

namespace Prisarix.Heating.Nets.Module
{
    [Component]
    public sealed class RadiatorFillingService : CwComponent, IRadiatorFillingService
    {
        private readonly IHtDeviceNodeService _htDeviceNodeService;
        private readonly IObjectCreatorNotifier _objectCreatorNotifier;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;
        private readonly IGlobVarsService _globVarsService;
        private readonly IDialogStack _dialogStack;
        private readonly IChokeCreator _chokeCreator;
        private readonly IHtSettingService _htSettingService;

        /// <summary>
        /// Every dependency is checked for null before any field is assigned, so a failed guard
        /// leaves no partly built instance in use.
        /// </summary>
        public RadiatorFillingService([NotNull] IHtDeviceNodeService htDeviceNodeService,
                                      [NotNull] IObjectCreatorNotifier objectCreatorNotifier,
                                      [NotNull] IDatabaseProxyComponent databaseProxyComponent,
                                      [NotNull] IGlobVarsService globVarsService,
                                      [NotNull] IDialogStack dialogStack,
                                      [NotNull] IChokeCreator chokeCreator,
                                      [NotNull] IHtSettingService htSettingService)
        {
            Guard.ThrowIf.Argument.IsNull(htSettingService, nameof(htSettingService));
            Guard.ThrowIf.Argument.IsNull(htDeviceNodeService, nameof(htDeviceNodeService));
            Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            Guard.ThrowIf.Argument.IsNull(chokeCreator, nameof(chokeCreator));

            _htDeviceNodeService = htDeviceNodeService;
            _objectCreatorNotifier = objectCreatorNotifier;
            _databaseProxyComponent = databaseProxyComponent;
            _globVarsService = globVarsService;
            _dialogStack = dialogStack;
            _chokeCreator = chokeCreator;
            _htSettingService = htSettingService;
        }

        /// <summary>
        /// The only place the handler is attached. The service reacts to creation events only after
        /// this runs.
        /// </summary>
        public override void Initialize()
        {
            _objectCreatorNotifier.ObjectsCreated += OnCreateRadiators;
        }

        private void OnCreateRadiator(Radiator radiator)
        {
            AddRadiatorInitialFilling(radiator);
        }

        /// <summary>
        /// One call handles the whole batch, so all radiators created together get the same
        /// database object and the same filling config.
        /// </summary>
        private void OnCreateRadiators(object sender, MultipleObjectsArgs createArg)
        {
            var radiators = createArg.ArgObjects.OfType<Radiator>()
                                     .ToList();
            // Returns before the table selection, so batches with no radiators never reach
            // SelectDbObjectFromTables.
            if (radiators.IsEmpty())
            {
                return;
            }

            // The default chokes and bypass are added before the database object is chosen. The
            // setter then works on radiators that already have their children.
            radiators.ForEach(OnCreateRadiator);
            // The result is cast with as, so null or an object that does not implement IDbObject
            // becomes null and goes to the template path in GetParametersSetter.
            var newTempObject = _databaseProxyComponent.SelectDbObjectFromTables(new List<Type>
            {
                typeof(DbRadiator),
                typeof(DbHtDeviceNode)
            }, null, null) as IDbObject;
            var setter = GetParametersSetter(newTempObject);
            foreach (var radiator in radiators)
            {
                setter(radiator);
                radiator.Save();
            }
        }

        /// <summary>
        /// The pattern test fails for null as well, so a null selection still produces a setter. In
        /// that case only the filling config is set.
        /// </summary>
        private Action<Radiator> GetParametersSetter(IDbIdProvider dbObject)
        {
            if (dbObject is not DbHtDeviceNode htDeviceNode)
            {
                return CreateRadiatorsSetParamsAction(dbObject, new HtRadiatorFillingTemplateService(_globVarsService, _dialogStack));
            }

            return radiator => _htDeviceNodeService.ImportRadiator(radiator, htDeviceNode);
        }

        /// <summary>
        /// The filling config is chosen once here, outside the lambda, and the same instance is
        /// assigned to every radiator in the batch. radiatorObject is null when newObj is not a
        /// DbRadiator, and SelectRadiatorFillingConfig handles that case.
        /// </summary>
        private Action<Radiator> CreateRadiatorsSetParamsAction(IDbIdProvider newObj,
                                                                IHtRadiatorFillingTemplateService templateService)
        {
            var radiatorObject = newObj as DbRadiator;
            var fillingConfig = SelectRadiatorFillingConfig(radiatorObject, templateService);
            return radiator =>
            {
                if (radiator is null)
                {
                    return;
                }

                if (newObj is not null)
                {
                    radiator.DbId = newObj.DbId;
                    // The switch runs after DbId is assigned and reads radiator.Db. Types other
                    // than Radiator and Convector keep their current mounting height, choke
                    // display type and choke length.
                    switch (radiator.Db.RadiatorType)
                    {
                        case RadiatorType.Radiator:
                            radiator.MountingHeightMm = _htSettingService.Settings.RadiatorMountingHeightMm;
                            radiator.ChokeDisplayType = _htSettingService.Settings.RadiatorChokeDisplayType;
                            radiator.ChokeLength = _htSettingService.Settings.RadiatorChokeOffsetLengthMm;
                            break;
                        case RadiatorType.Convector:
                            radiator.MountingHeightMm = _htSettingService.Settings.ConvectorMountingHeightMm;
                            radiator.ChokeDisplayType = _htSettingService.Settings.ConvectorChokeDisplayType;
                            radiator.ChokeLength = _htSettingService.Settings.ConvectorChokeOffsetLengthMm;
                            break;
                    }
                }


                // Assigned even when newObj is null, so every radiator gets a filling config.
                radiator.RadiatorFilling = fillingConfig;
            };
        }

        /// <summary>
        /// A null object or a type other than Radiator or Convector goes straight to
        /// SelectFillingConfig, using the connection type or its default value. For those two
        /// types, a single suitable template is used directly. With zero or two or more templates,
        /// or a single null entry, fillingConfig stays null and SelectFillingConfig decides.
        /// </summary>
        public static RadiatorFillingConfig SelectRadiatorFillingConfig(DbRadiator newDbObj, IHtRadiatorFillingTemplateService templateService)
        {
            if (newDbObj is null || newDbObj.RadiatorType is not (RadiatorType.Radiator or RadiatorType.Convector))
            {
                var connectionType = newDbObj?.RadiatorConnectionType ?? default(RadiatorConnectionType);
                return templateService.SelectFillingConfig(connectionType);
            }

            var conType = newDbObj.RadiatorConnectionType;
            RadiatorFillingConfig fillingConfig = null;
            var  suitableTemplates = templateService.GetSuitableTemplates(conType);
            if (suitableTemplates.Count == 1)
            {
                fillingConfig = suitableTemplates.First();
            }

            return fillingConfig ?? templateService.SelectFillingConfig(conType);
        }


        /// <summary>
        /// Adds eight chokes, each with its own ChokeIds value, in the radiator's net and on its
        /// paperId, then adds one bypass. The ChokeType passed in does not follow the id name. For
        /// example, FirstBottom is created as Left and SecondLeft as Bottom.
        /// </summary>
        private void AddRadiatorInitialFilling(Radiator radiator)
        {
            var choke1 = _chokeCreator.CreateChoke(ChokeType.Left, radiator.Net, radiator.AcId.paperId);
            choke1.ChokeId = ChokeIds.FirstLeft;
            radiator.AddChild(choke1);

            var choke2 = _chokeCreator.CreateChoke(ChokeType.Left, radiator.Net, radiator.AcId.paperId);
            choke2.ChokeId = ChokeIds.FirstBottom;
            radiator.AddChild(choke2);

            var choke3 = _chokeCreator.CreateChoke(ChokeType.Right, radiator.Net, radiator.AcId.paperId);
            choke3.ChokeId = ChokeIds.FirstRight;
            radiator.AddChild(choke3);

            var choke4 = _chokeCreator.CreateChoke(ChokeType.Right, radiator.Net, radiator.AcId.paperId);
            choke4.ChokeId = ChokeIds.FirstTop;
            radiator.AddChild(choke4);

            var choke5 = _chokeCreator.CreateChoke(ChokeType.Bottom, radiator.Net, radiator.AcId.paperId);
            choke5.ChokeId = ChokeIds.SecondLeft;
            radiator.AddChild(choke5);

            var choke6 = _chokeCreator.CreateChoke(ChokeType.Bottom, radiator.Net, radiator.AcId.paperId);
            choke6.ChokeId = ChokeIds.SecondBottom;
            radiator.AddChild(choke6);

            var choke7 = _chokeCreator.CreateChoke(ChokeType.Top, radiator.Net, radiator.AcId.paperId);
            choke7.ChokeId = ChokeIds.SecondRight;
            radiator.AddChild(choke7);

            var choke8 = _chokeCreator.CreateChoke(ChokeType.Top, radiator.Net, radiator.AcId.paperId);
            choke8.ChokeId = ChokeIds.SecondTop;
            radiator.AddChild(choke8);

            // Called only after all eight chokes are children of the radiator, and before the
            // bypass is added.
            radiator.UpdateChokePositionsFromDb();
            var bypass = radiator.Net.ObjectFactory.CreateDo<Bypass>(radiator.AcId.paperId);
            radiator.AddChild(bypass);

            // This save stores the initial filling. OnCreateRadiators saves again after the
            // parameters are applied.
            radiator.Save();
        }
    }
}
