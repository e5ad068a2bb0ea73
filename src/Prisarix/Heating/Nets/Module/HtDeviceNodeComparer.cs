using Prisarix.Heating.Nets.HtDeviceNodes;
using Prisarix.Heating.Nets.Radiators;
using System.Linq;

namespace Prisarix.Heating.Nets.Module
{
    /// <summary>
    /// Orders device groups for the specification: groups without a device, then section radiators,
    /// then convectors, then other devices, with smooth-pipe registers last.
    /// </summary>
    public class HtDeviceNodeComparer :System.Collections.Generic.IComparer<HtDeviceNodeItemBase>
    {
        public int Compare(HtDeviceNodeItemBase x, HtDeviceNodeItemBase y)
        {
            if (ReferenceEquals(x, y))
            {
                // Если ссылки равны, вернуть 0 - элементы одинаковые
                return 0;
            }

            if (y == null)
            {
                // Если y == null, то x клгда больше, вернуть 1
                return 1;
            }

            if (x == null)
            {
                // Если x = null. то x меньше, вернуть -1
                return -1;
            }

            // Only the first device of each group takes part in the ordering; the other devices
            // are ignored.
            var htDeviceX = x.HtDevices.FirstOrDefault();
            var htDeviceY = y.HtDevices.FirstOrDefault();

            if (htDeviceX == null)
            {
                // A group with no device sorts before any group that has one.
                return htDeviceY == null ? 0 : -1;
            }

            if (htDeviceY == null)
            {
                return 1;
            }

            return CompareDevices(htDeviceX, htDeviceY);
        }


        internal int CompareDevices(IHeatingDevice htDeviceX, IHeatingDevice htDeviceY)
        {
            var radiatorX = htDeviceX as IRadiator;
            var radiatorY = htDeviceY as IRadiator;

            if (radiatorX == null && radiatorY == null)
            {
                // Neither is a radiator, so non-radiators sort after every radiator.
                return CompareRegistrs(htDeviceX, htDeviceY);
            }

            if (radiatorX == null)
            {
                return 1;
            }

            if (radiatorY == null)
            {
                return -1;
            }


            // Section radiators sort before convectors; within each kind, the size measure
            // decides.
            if (radiatorX.IsSectionRadiator)
            {
                if (radiatorY.IsSectionRadiator)
                {
                    return CompareSectionRadiators(radiatorX, radiatorY);
                }

                // Секции всегда меньше конвекторов
                return -1;
            }

            // Иначе у нас конвектор. 1 - х больше y
            if (radiatorY.IsSectionRadiator)
            {
                // Секции всегда меньше конвекторов
                return 1;
            }

            return CompareConvectors(radiatorX, radiatorY);
        }

        private int CompareRegistrs(IHeatingDevice htDeviceX, IHeatingDevice htDeviceY)
        {
            var registrX = htDeviceX as ISmoothPipesCase;
            var registrY = htDeviceY as ISmoothPipesCase;

            // A device that is neither radiator nor register sorts before registers, and two such
            // devices compare equal.
            if (registrX == null)
            {
                // -1 - х меньше y
                return registrY != null ? -1 : 0;
            }

            if (registrY == null)
            {
                // 1 - x больше y
                return 1;
            }

            // Registers sort by primary pipe length, so 1.5 comes before 2.0.
            return registrX.PrimaryPipeLength.CompareTo(registrY.PrimaryPipeLength);
        }

        private int CompareConvectors(IRadiator radiatorX, IRadiator radiatorY)
        {
            // Конвектор сравниваем по теплопередаче. Чем больше мощность, тем нижн ниже в спецификации
            // 1 - x больше y
            // -1 - х меньше y
            return radiatorX.Power.CompareTo(radiatorY.Power);
        }

        private int CompareSectionRadiators(IRadiator radiatorX, IRadiator radiatorY)
        {
            // Радиаторы сравниваем по секциям. Чем больше секций тем ниже в спецификации
            // 1 - x больше y
            // -1 - х меньше y
            return radiatorX.SectionCount.CompareTo(radiatorY.SectionCount);
        }
    }
}
