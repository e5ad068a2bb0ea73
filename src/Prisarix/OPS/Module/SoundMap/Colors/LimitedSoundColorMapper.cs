/*
 * Limits a colour mapper to a level range. Levels outside the inclusive bounds get one fixed
 * colour, and all others go to the wrapped mapper.
 */
using Prisarix.CAE.DotFields;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.SoundMap.Colors;

public sealed class LimitedSoundColorMapper : IDotFieldColorForAmplitudeProvider
{
    private readonly ISoundColorMapper _soundColorMapper;
    private readonly double _minSoundLevel;
    private readonly double _maxSoundLevel;
    private readonly CwColor _outOfSoundRangeColor = CwColor.ConvertIntToColor(0x808080);

    public LimitedSoundColorMapper(ISoundColorMapper soundColorMapper, double minSoundLevel, double maxSoundLevel)
    {
        _soundColorMapper = soundColorMapper;
        _minSoundLevel = minSoundLevel;
        _maxSoundLevel = maxSoundLevel;
    }

    /// <summary>
    /// Example: with a range of 60 to 90, levels 60 and 90 go to the wrapped mapper but 59.9 gets
    /// the fixed colour. If min exceeds max, every level gets the fixed colour.
    /// </summary>
    public CwColor GetColor(double soundLevel) => soundLevel < _minSoundLevel || soundLevel > _maxSoundLevel ? _outOfSoundRangeColor : _soundColorMapper.GetColor(soundLevel);
}
