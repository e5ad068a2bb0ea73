/*
 * Builds the layer name constants by putting a fixed name prefix in front of each guard
 * annunciator postfix. Sound, for example, becomes "EQUIPMENT_GUARD_BG_SOUND". The members match
 * those of OpsGuardAnnunciatorLayerKeys one for one, so a key and a name for the same kind share
 * the same ending.
 */
namespace Prisarix.OPS.Impl.Devices.GuardAlarm;

internal static class OpsGuardAnnunciatorLayerNames
{
    /// <summary>
    /// Changing this prefix renames every layer name together. The underscore that separates the
    /// prefix comes from the postfix, not from here.
    /// </summary>
    private const string Prefix = "EQUIPMENT_GUARD";
    public const string Capacitive = Prefix + OpsGuardAnnunciatorPostfixes.Capacitive;
    public const string Sound = Prefix + OpsGuardAnnunciatorPostfixes.Sound;
    public const string Combined = Prefix + OpsGuardAnnunciatorPostfixes.Combined;
    public const string Electrocontact = Prefix + OpsGuardAnnunciatorPostfixes.Electrocontact;
    public const string Magnet = Prefix + OpsGuardAnnunciatorPostfixes.Magnet;
    public const string OptoSender = Prefix + OpsGuardAnnunciatorPostfixes.OptoSender;
    public const string OptoReceiver = Prefix + OpsGuardAnnunciatorPostfixes.OptoReceiver;
    public const string OptoPassiveLinear = Prefix + OpsGuardAnnunciatorPostfixes.OptoPassiveLinear;
    public const string OptoPassiveVolume = Prefix + OpsGuardAnnunciatorPostfixes.OptoPassiveVolume;
    public const string OptoPassiveSurface = Prefix + OpsGuardAnnunciatorPostfixes.OptoPassiveSurface;
    public const string Piezoelectric = Prefix + OpsGuardAnnunciatorPostfixes.Piezoelectric;
    public const string RadioSender = Prefix + OpsGuardAnnunciatorPostfixes.RadioSender;
    public const string RadioReceiver = Prefix + OpsGuardAnnunciatorPostfixes.RadioReceiver;
    public const string Hand = Prefix + OpsGuardAnnunciatorPostfixes.Hand;
    public const string Foot = Prefix + OpsGuardAnnunciatorPostfixes.Foot;
    public const string Kick = Prefix + OpsGuardAnnunciatorPostfixes.Kick;
    public const string Ultrasonic = Prefix + OpsGuardAnnunciatorPostfixes.Ultrasonic;
}
