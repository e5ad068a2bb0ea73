/*
 * Builds the layer key constants by putting a fixed key prefix in front of each guard annunciator
 * postfix. Every constant is a compile-time concatenation, so Magnet becomes
 * "OpsGuardAnnunciator_BGB". The seventeen members mirror, one for one, the members of
 * OpsGuardAnnunciatorPostfixes and OpsGuardAnnunciatorLayerNames.
 */
namespace Prisarix.OPS.Impl.Devices.GuardAlarm;

internal static class OpsGuardAnnunciatorLayerKeys
{
    /// <summary>
    /// Changing this prefix renames every key at once. It carries no trailing separator because
    /// each postfix begins with an underscore.
    /// </summary>
    private const string Prefix = "OpsGuardAnnunciator";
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
