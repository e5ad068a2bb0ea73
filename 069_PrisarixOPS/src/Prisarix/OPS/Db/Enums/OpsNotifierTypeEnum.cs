namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of notifier: sound, light, voice and their combinations.
/// </summary>
public enum OpsNotifierTypeEnum
{
    AdditionallyUnit,
    AudioPointRadioDevice,
    Combined,
    COMBINED,
    Cone,
    FLAME_GROUP_SOUND_SIREN,
    FLAME_SOUND_SIREN,
    HighLevelSound,
    ImpulsePointer,
    Light,
    LIGHT,
    MainUnit,
    Panel,
    Point,
    Pointer,
    PowerSpl,
    Remote,
    Sound,
    SOUND,
    SoundAndLight,
    SoundEvacuationAlarm,
    SoundLightNotifier,
    SoundLightNotifierBS,
    SoundNotifier,
    Speech,
    VIBRO,
    Voice,
    VOICE,
    VoiceNotifier,
    VoiceWarning,
    WithPower4,
    ZEUS19_2W,
    ZoneBorder
}
