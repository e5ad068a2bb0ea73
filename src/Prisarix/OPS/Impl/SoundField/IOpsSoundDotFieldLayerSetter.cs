/*
 * Declares one operation that sets the frequency layer of a sound dot field.
 */
namespace Prisarix.OPS.Impl.SoundField;

public interface IOpsSoundDotFieldLayerSetter
{
    void SetFrequencyLayer(OpsSoundDotField field);
}
