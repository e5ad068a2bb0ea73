/*
 * Contract for adding first and second top chokes of a given length to a radiator.
 */
namespace Prisarix.Heating.Nets.Radiators {
    public interface IRadiatorSettingsService {
        Choke AddFirstTopChokes(Radiator radiator, double chokeLength);
        Choke AddSecondTopChokes(Radiator radiator, double chokeLength);
    }
}
