/*
 * Turns a device-node group into a record for display and serialization by reading each summary
 * property of the item once and storing the result as a plain value. Text such as the bypass is
 * built by the item's getters at that moment. Overloads are picked at compile time, so an item
 * held in an IHtDeviceNodeItemBase reference gets the base record even when it is a radiator
 * group.
 */
using System.Linq;
using Prisarix.Extensions;
using static Prisarix.Heating.Nets.HtDeviceNodes.PropertyVisible.PropertyVisible;
using Prisarix.Kit.Reflection;
using Prisarix.Utils;
using static Prisarix.Heating.DB.Localization.HtDbLocalizationDictionary;
using static Prisarix.Heating.Nets.Localization.HtNetsLocalizationDictionary;
using static Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.Heating.Nets.HtDeviceNodes
{
    public class HtDeviceNodeRecordGenerator
    {
        /// <summary>
        /// Copies the group's summary values. The image comes from the first device only, and stays
        /// null for an empty group or a device without an image.
        /// </summary>
        public static HtDeviceRecordBase GetRecord(IHtDeviceNodeItemBase item)
        {
            // The record is a snapshot: devices added to the group later, or a bypass changed
            // later, leave this text and count as they are until GetRecord is called again.
            var record = new HtDeviceRecordBase
            {
                DbName = item.DbName,
                ProjectName = item.ProjectName,
                Count = item.Count,
                Bypass = item.Bypass,
                IsBypass = item.IsBypass
            };
            // The Any check keeps First from throwing on an empty group, and the null-conditional
            // keeps a device without an image from reaching ToImageSource.
            if (item.HtDevices.Any())
            {
                record.Image = item.HtDevices.First().PropertyGridImage?.ToImageSource();
            }

            return  record;
        }

        /// <summary>
        /// Полноценный экземпляр, не возвращает текст
        /// </summary>
        public static HtDeviceRecordBase GetRecord(IHtRadiatorNodeItem item)
        {
            // Builds an HtRadiatorRecord, which carries the per-stub texts and flags in addition
            // to the base fields.
            var record = new HtRadiatorRecord
            {
                DbName = item.DbName,
                ProjectName = item.ProjectName,
                Count = item.Count,
                Bypass = item.Bypass,
                IsBypass = item.IsBypass,
                FirstBottomChoke = item.FirstBottomChoke,
                FirstLeftChoke = item.FirstLeftChoke,
                FirstRightChoke = item.FirstRightChoke,
                SecondBottomChoke = item.SecondBottomChoke,
                SecondLeftChoke = item.SecondLeftChoke,
                SecondRightChoke = item.SecondRightChoke,
                IsFirstBottomChoke = item.IsFirstBottomChoke,
                IsFirstLeftChoke = item.IsFirstLeftChoke,
                IsFirstRightChoke = item.IsFirstRightChoke,
                IsSecondBottomChoke = item.IsSecondBottomChoke,
                IsSecondLeftChoke = item.IsSecondLeftChoke,
                IsSecondRightChoke = item.IsSecondRightChoke,
                PipeName = item.PipeName,
                RadiatorName = item.RadiatorName
            };
            // This follows the same first-device image rule as the base overload, so both record
            // kinds show one picture per group.
            if (item.HtDevices.Any())
            {
                record.Image = item.HtDevices.First().PropertyGridImage?.ToImageSource();
            }

            return record;
        }
    }
}
