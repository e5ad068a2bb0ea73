/*
 * Model check that reports rooms sharing a name within the same building. Check groups all room
 * contours of the net by BuildingIndex. CheckBuilding then groups each building's rooms by
 * RoomName, updates the success and error counters, and adds one error entry per room in every
 * name group of two or more. Rooms with equal names in different buildings are never compared.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Module.Checks
{
    internal sealed class WcCheckRoomName : CaeBaseCheck
    {
        public WcCheckRoomName(IAcadNet net) : base(net)
        {
            Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.LOCALIZATION_DICTIONARY_TEXT_onwrlprotbumamjupcupoosmnfipcmhomcfkncuomhiakipkhjixpsgmaipnlixwkngxyjpymamjojveko);
            NameOfCheck = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.LOCALIZATION_DICTIONARY_TEXT_xecflqjtsayfrblrchioyszgwutzxfajxfagkopsmlcvyteig);
        }

        protected override void Check()
        {
            foreach (var item in CollectRooms())
                CheckBuilding(item.Key, item.Value);
        }

        private void CheckBuilding(int bIndex, List<RoomContour> list)
        {
            // The dictionary is keyed by RoomName with the default ordinal string comparer, so
            // names that differ only in case count as distinct. A null RoomName makes the lookup
            // throw.
            Dictionary<string, List<RoomContour>> dic = new Dictionary<string, List<RoomContour>>();
            foreach (var item in list)
            {
                bool isNewName = true;
                if (dic.TryGetValue(item.RoomName, out List<RoomContour> tmplist))
                {
                    tmplist.Add(item);
                    isNewName = false;
                }
                else
                {
                    tmplist = new List<RoomContour>() { item };
                    dic.Add(item.RoomName, tmplist);
                }

                // The first room of a name counts as a success and each later one as an error. For
                // example, three rooms named A give one success and two errors.
                if (isNewName)
                    CountSuccObject++;
                else
                    CountErrorObject++;
            }

            foreach (var item in dic)
            {
                if (item.Value.Count > 1)
                {
                    // The message is formatted with the building index and the duplicated name.
                    // Every room in the group, including the first, gets its own error entry, so
                    // the three rooms named A yield three entries.
                    string errText = string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.LOCALIZATION_DICTIONARY_TEXT_opmlvniiticexnflznjuyqysmjpqyqlmztoxrcpiqecacnkdkputkanspjhtiipmgocahraonxepsyzvt), bIndex, item.Key);
                    foreach (var obj in item.Value)
                    {
                        var er = new CaeCheckErrorObj(errText);
                        er.AddErrorObj(obj);
                        ErrorList.Add(er);
                    }
                }
            }

        }

        private IDictionary<int, List<RoomContour>> CollectRooms()
        {
            IDictionary<int, List<RoomContour>> dic = new Dictionary<int, List<RoomContour>>();
            foreach (var item in AcadNet.GetNodes<RoomContour>())
            {
                if (!dic.ContainsKey(item.BuildingIndex))
                    dic.Add(item.BuildingIndex, new List<RoomContour>());
                dic[item.BuildingIndex].Add(item);
            }
            return dic;
        }
    }
}
