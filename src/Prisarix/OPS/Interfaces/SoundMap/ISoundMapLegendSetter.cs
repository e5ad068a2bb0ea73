/*
 * Declares setting a sound map legend from minimum and maximum volumes given by the user.
 */
namespace Prisarix.OPS.Interfaces.SoundMap;
public interface ISoundMapLegendSetter
{
    void InstallByUser(double minSoundVolume, double maxSoundVolume);
}
