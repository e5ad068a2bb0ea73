/*
 * Maps a sound level to a colour from a fixed palette with one entry for each whole level from 55
 * to 114. The constructor fills the palette in ascending order. GetColor truncates the level,
 * clamps it to the first and last entries, and otherwise looks it up directly. MinSoundLevel,
 * MaxSoundLevel and IsValidLevel expose the same bounds as integers.
 */
using System.Linq;

using System.Collections.Generic;
using Prisarix.CAE.DotFields;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.SoundMap.Colors;

[Component]
public class SoundColorMapper : ISoundColorMapper, IDotFieldColorForAmplitudeProvider
{
    /// <summary>
    /// Keys run from 55 to 114 with no gaps, 60 entries in all. GetColor treats Keys.First() and
    /// Keys.Last() as the lowest and highest levels and indexes any level between them directly.
    /// Entries must therefore be added in ascending order, with no gaps and no removals.
    /// </summary>
    private readonly Dictionary<int, CwColor> _colorDictionary = new();

    public SoundColorMapper()
    {
        // Add throws ArgumentException on a repeated key, so each level may appear only once.
        _colorDictionary.Add(55, CwColor.ConvertIntToColor(0xf32aa0));
        _colorDictionary.Add(56, CwColor.ConvertIntToColor(0xeb1dae));
        _colorDictionary.Add(57, CwColor.ConvertIntToColor(0xdf17cf));
        _colorDictionary.Add(58, CwColor.ConvertIntToColor(0xd410d6));
        _colorDictionary.Add(59, CwColor.ConvertIntToColor(0xc610d6));
        _colorDictionary.Add(60, CwColor.ConvertIntToColor(0xb310d6));
        _colorDictionary.Add(61, CwColor.ConvertIntToColor(0xa812e0));
        _colorDictionary.Add(62, CwColor.ConvertIntToColor(0x9a12e0));
        _colorDictionary.Add(63, CwColor.ConvertIntToColor(0x8814ea));
        _colorDictionary.Add(64, CwColor.ConvertIntToColor(0x7414ea));
        _colorDictionary.Add(65, CwColor.ConvertIntToColor(0x631fef));
        _colorDictionary.Add(66, CwColor.ConvertIntToColor(0x5226f4));
        _colorDictionary.Add(67, CwColor.ConvertIntToColor(0x3d2ef7));
        _colorDictionary.Add(68, CwColor.ConvertIntToColor(0x2626f6));
        _colorDictionary.Add(69, CwColor.ConvertIntToColor(0x172ae6));
        _colorDictionary.Add(70, CwColor.ConvertIntToColor(0x173ee6));
        _colorDictionary.Add(71, CwColor.ConvertIntToColor(0x1a53e5));
        _colorDictionary.Add(72, CwColor.ConvertIntToColor(0x1a6be5));
        _colorDictionary.Add(73, CwColor.ConvertIntToColor(0x1a7ae5));
        _colorDictionary.Add(74, CwColor.ConvertIntToColor(0x1a88e5));
        _colorDictionary.Add(75, CwColor.ConvertIntToColor(0x1a96e5));
        _colorDictionary.Add(76, CwColor.ConvertIntToColor(0x1aa5e5));
        _colorDictionary.Add(77, CwColor.ConvertIntToColor(0x1abce5));
        _colorDictionary.Add(78, CwColor.ConvertIntToColor(0x1acbe5));
        _colorDictionary.Add(79, CwColor.ConvertIntToColor(0x1ad9e5));
        _colorDictionary.Add(80, CwColor.ConvertIntToColor(0x1ae3e5));
        _colorDictionary.Add(81, CwColor.ConvertIntToColor(0x20edc4));
        _colorDictionary.Add(82, CwColor.ConvertIntToColor(0x17f096));
        _colorDictionary.Add(83, CwColor.ConvertIntToColor(0x1deb6f));
        _colorDictionary.Add(84, CwColor.ConvertIntToColor(0x17e355));
        _colorDictionary.Add(85, CwColor.ConvertIntToColor(0x14da34));
        _colorDictionary.Add(86, CwColor.ConvertIntToColor(0x08d317));
        _colorDictionary.Add(87, CwColor.ConvertIntToColor(0x03c808));
        _colorDictionary.Add(88, CwColor.ConvertIntToColor(0x12c000));
        _colorDictionary.Add(89, CwColor.ConvertIntToColor(0x43b803));
        _colorDictionary.Add(90, CwColor.ConvertIntToColor(0x60c002));
        _colorDictionary.Add(91, CwColor.ConvertIntToColor(0x77ca02));
        _colorDictionary.Add(92, CwColor.ConvertIntToColor(0x89cf02));
        _colorDictionary.Add(93, CwColor.ConvertIntToColor(0xa1cf02));
        _colorDictionary.Add(94, CwColor.ConvertIntToColor(0xb5d504));
        _colorDictionary.Add(95, CwColor.ConvertIntToColor(0xced504));
        _colorDictionary.Add(96, CwColor.ConvertIntToColor(0xe3db0c));
        _colorDictionary.Add(97, CwColor.ConvertIntToColor(0xf1ec26));
        _colorDictionary.Add(98, CwColor.ConvertIntToColor(0xfffa2f));
        _colorDictionary.Add(99, CwColor.ConvertIntToColor(0xffe900));
        _colorDictionary.Add(100, CwColor.ConvertIntToColor(0xffdd02));
        _colorDictionary.Add(101, CwColor.ConvertIntToColor(0xffd306));
        _colorDictionary.Add(102, CwColor.ConvertIntToColor(0xffc106));
        _colorDictionary.Add(103, CwColor.ConvertIntToColor(0xffb006));
        _colorDictionary.Add(104, CwColor.ConvertIntToColor(0xffa406));
        _colorDictionary.Add(105, CwColor.ConvertIntToColor(0xff9806));
        _colorDictionary.Add(106, CwColor.ConvertIntToColor(0xff8d06));
        _colorDictionary.Add(107, CwColor.ConvertIntToColor(0xff7915));
        _colorDictionary.Add(108, CwColor.ConvertIntToColor(0xff662b));
        _colorDictionary.Add(109, CwColor.ConvertIntToColor(0xff5929));
        _colorDictionary.Add(110, CwColor.ConvertIntToColor(0xff4229));
        _colorDictionary.Add(111, CwColor.ConvertIntToColor(0xff2929));
        _colorDictionary.Add(112, CwColor.ConvertIntToColor(0xf3284e));
        _colorDictionary.Add(113, CwColor.ConvertIntToColor(0xef1b4d));
        _colorDictionary.Add(114, CwColor.ConvertIntToColor(0xe7146d));
    }

    /// <summary>
    /// Both bounds are inclusive: 55 and 114 are valid, while 54 and 115 are not.
    /// </summary>
    public bool IsValidLevel(int soundLevel)
    {
        return soundLevel >= MinSoundLevel && soundLevel <= MaxSoundLevel;
    }

    /// <summary>
    /// Must equal the palette's first key, because neither value is derived from the other.
    /// </summary>
    public int MinSoundLevel => 55;

    /// <summary>
    /// Must equal the palette's last key.
    /// </summary>
    public int MaxSoundLevel => 114;

    /// <summary>
    /// Вычисление Цвета
    /// </summary>
    /// <param name="soundLevel">Значение амплитуды</param>
    public CwColor GetColor(double soundLevel)
    {
        // The cast truncates toward zero, so 72.9 uses the colour of 72 and 54.99 becomes 54. A
        // fractional level never rounds up to the next entry.
        var soundLevelInt = (int)soundLevel;

        // Any level at or below 55, such as 40, gets the colour of 55 instead of failing the
        // lookup.
        if (soundLevelInt <= _colorDictionary.Keys.First())
        {
            return _colorDictionary.Values.First();
        }

        // Any level at or above 114, such as 130, gets the colour of 114.
        if (soundLevelInt >= _colorDictionary.Keys.Last())
        {
            return _colorDictionary.Values.Last();
        }

        // Only levels 56 to 113 reach this point, and each has an entry.
        return _colorDictionary[soundLevelInt];
    }
}
