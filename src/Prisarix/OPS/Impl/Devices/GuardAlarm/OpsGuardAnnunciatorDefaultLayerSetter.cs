/*
 * Chooses a default drawing layer for a guard annunciator when the object is set up and passes the
 * layer name to the injected layer setter. Four two-block classes are recognised first by their
 * runtime type. Every other annunciator is mapped through the annunciator type held in its
 * database row. Some types, and a missing row, get no layer at all. The injected setter is the
 * only state, so one instance can serve any number of annunciators.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.OPS.Db.Enums;
using Prisarix.Utils;


namespace Prisarix.OPS.Impl.Devices.GuardAlarm
{
    [Component]
    internal sealed class OpsGuardAnnunciatorDefaultLayerSetter : IDefaultDataSetterT<OpsGuardAnnunciator>
    {
        /// <summary>
        /// Assigned once in the constructor and only read afterwards, so calls to SetupObject share
        /// nothing else.
        /// </summary>
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public OpsGuardAnnunciatorDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // Rejecting a null setter here means SetupObject can call it without a check.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }

        /// <summary>
        /// Concrete two-block subclasses are matched first by type, so their layer wins over
        /// whatever annunciator type their database row holds.
        /// </summary>
        public void SetupObject(OpsGuardAnnunciator objToSetup)
        {
            // Case order matters if one of these classes derives from another: the first matching
            // type case wins.
            switch (objToSetup)
            {
                // Each of these four classes gets its own layer, so a sender and a receiver of the
                // same technology end up on different layers.
                case OpsOptoelectronicActiveTwoBlockSender _:
                    // The annunciator itself is passed, not the discarded pattern variable, so the
                    // setter receives the same object in every branch.
                    _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGLI");
                    break;
                case OpsOptoelectronicActiveTwoBlockReceiver _:
                    _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGLR");
                    break;
                case OpsRadioTwoBlockSender _:
                    _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGOI");
                    break;
                case OpsRadioTwoBlockReceiver _:
                    _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGOR");
                    break;
                // For every other annunciator the layer follows the database type; a null database
                // row matches no case and leaves the layer unchanged.
                default:
                    // Any type not listed here, including new enum values, also falls through with
                    // no layer set.
                    switch (objToSetup.Db?.AnnunciatorType)
                    {
                        // These types deliberately get no default layer and keep whatever layer
                        // the object already has.
                        case OpsGuardAnnunciatorEnum.BS:
                        case OpsGuardAnnunciatorEnum.RadioReceiverSadko:
                        case OpsGuardAnnunciatorEnum.RadioReceiverHarmon:
                        case OpsGuardAnnunciatorEnum.RadioReceiverPerimetriyPlus:
                        case OpsGuardAnnunciatorEnum.RadioReceiverPerimetriyBase:
                            break;
                        case OpsGuardAnnunciatorEnum.SensorPR1:
                            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGC");
                            break;
                        case OpsGuardAnnunciatorEnum.SensorGuardalizing:
                            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BG_SOUND");
                            break;
                        // Layer names are string literals, so renaming a layer means editing the
                        // matching string here.
                        case OpsGuardAnnunciatorEnum.PvlSubsection:
                            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_B_COMBINED");
                            break;
                        case OpsGuardAnnunciatorEnum.BsPol:
                            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGS");
                            break;
                        case OpsGuardAnnunciatorEnum.SensorClockPossum:
                            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGB");
                            break;
                        // The three Bs variants (linear, volume, surface) each get a separate
                        // layer; for example a row typed BsVolume that is not a two-block class
                        // lands on OpsGuardAnnunciator_BGL_VOLUME.
                        case OpsGuardAnnunciatorEnum.BsLinear:
                            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGL_LINEAR");
                            break;
                        case OpsGuardAnnunciatorEnum.BsVolume:
                            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGL_VOLUME");
                            break;
                        case OpsGuardAnnunciatorEnum.BsSurface:
                            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGL_SURFACE");
                            break;
                        case OpsGuardAnnunciatorEnum.SensorMagnetoMechanicalContactPiston:
                            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGQ");
                            break;
                        // The contact piston, piston and piston finger are separate enum values
                        // with separate layers, so a further variant needs its own case or it gets
                        // no layer.
                        case OpsGuardAnnunciatorEnum.SensorMagnetoMechanicalPiston:
                            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGM");
                            break;
                        case OpsGuardAnnunciatorEnum.SensorMagnetoMechanicalPistonFinger:
                            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGMF");
                            break;
                        case OpsGuardAnnunciatorEnum.SensorMagnetoMechanicalContact:
                            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGA");
                            break;
                        // Example: a plain annunciator whose row says SensorVibration is placed on
                        // OpsGuardAnnunciator_BGF.
                        case OpsGuardAnnunciatorEnum.SensorVibration:
                            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsGuardAnnunciator_BGF");
                            break;
                    }
                    // Ends the outer default case once the inner switch has set a layer or skipped
                    // it; at most one layer is set per call.
                    break;
            }
        }
    }
}
