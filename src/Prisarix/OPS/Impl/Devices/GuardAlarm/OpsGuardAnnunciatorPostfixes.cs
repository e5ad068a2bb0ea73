/*
 * Holds the suffix for each guard annunciator kind. The layer key and layer name classes attach
 * their own prefixes to it, so both constants for one kind end alike. Each suffix starts with the
 * underscore that separates it from the prefix.
 */
namespace Prisarix.OPS.Impl.Devices.GuardAlarm;

internal static class OpsGuardAnnunciatorPostfixes
{
    /// <summary>
    /// These values must stay distinct, since two kinds sharing a suffix would end up with the same
    /// key and the same name.
    /// </summary>
    public const string Capacitive = "_BGC";
    public const string Sound = "_BG_SOUND";
    public const string Combined = "_B_COMBINED";
    public const string Electrocontact = "_BGS";
    public const string Magnet = "_BGB";
    public const string OptoSender = "_BGLI";
    public const string OptoReceiver = "_BGLR";
    public const string OptoPassiveLinear = "_BGL_LINEAR";
    public const string OptoPassiveVolume = "_BGL_VOLUME";
    public const string OptoPassiveSurface = "_BGL_SURFACE";
    public const string Piezoelectric = "_BGQ";
    public const string RadioSender = "_BGOI";
    public const string RadioReceiver = "_BGOR";
    public const string Hand = "_BGM";
    public const string Foot = "_BGMF";
    public const string Kick = "_BGA";
    public const string Ultrasonic = "_BGF";
}
