namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of notifier: sound, light, voice and their combinations.
/// </summary>
public enum OpsNotifierTypeEnum
{
    AdditionallyUnit = 0,
    AudioPointRadioDevice = 1,
    Cone = 4,
    FLAME_GROUP_SOUND_SIREN = 5,
    FLAME_SOUND_SIREN = 6,
    ImpulsePointer = 8,
    Light = 9,
    MainUnit = 11,
    Panel = 12,
    Point = 13,
    Pointer = 14,
    PowerSpl = 15,
    Remote = 16,
    Sound = 17,
    SoundAndLight = 19,
    SoundLightNotifierBS = 22,
    SoundNotifier = 23,
    VIBRO = 25,
    Voice = 26,
    WithPower4 = 30,
    ZEUS19_2W = 31,
    ZoneBorder = 32,

    // The same kinds under the callers' other names (the catalogue sets one kind a notifier): the checks name a voice
    // notifier Voice, the frequency correction and fire schema VOICE, its property filter VoiceNotifier, the notifier
    // creator Speech, and the notification method's rule VoiceWarning; a sound one Sound, the layer setter SOUND, the
    // notification method's rule SoundEvacuationAlarm; a sound-and-light one SoundAndLight, the letter codes Combined, the
    // layer setter COMBINED, the height check SoundLightNotifier, the notification method's rule HighLevelSound; a light
    // one Light or LIGHT.
    Combined = SoundAndLight,
    COMBINED = SoundAndLight,
    HighLevelSound = SoundAndLight,
    LIGHT = Light,
    SOUND = Sound,
    SoundEvacuationAlarm = Sound,
    SoundLightNotifier = SoundAndLight,
    Speech = Voice,
    VOICE = Voice,
    VoiceNotifier = Voice,
    VoiceWarning = Voice
}
