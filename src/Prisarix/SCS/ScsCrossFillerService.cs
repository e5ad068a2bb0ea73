/*
 * Fills the connection tables of telephone crosses. For each profile variant, the cross's group
 * ports are sorted and every cable routed to them gets a run of free plint pairs. Those pairs are
 * stamped with where the cable goes. ClearCrosses must run first: it empties the profiles, records
 * each profile's plint-numbering offset and resets the cord number, and GetPairsToConnect throws
 * for a profile it did not register. Pairs that ConnectPairs marks as connected are what
 * GetPairsToConnect later scans for when it reuses a partly filled plint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.SCS.Sorts;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.Studio;

namespace Prisarix.SCS
{
    internal class ScsCrossFillerService
    {
        /// <summary>
        /// Running cord number shared by every cross filled after ClearCrosses. It starts at 1 and
        /// rises once per cable that actually got pairs.
        /// </summary>
        private int _globalCordNumber;
        /// <summary>
        /// Offset of each profile within its cross, the sum of MaxModules of the profiles before
        /// it: profiles of 8 and 10 modules get 0 and 8. New plints are named from it.
        /// </summary>
        private readonly Dictionary<ScsPhoneProfile, int> _profileStartIndexes = new Dictionary<ScsPhoneProfile, int>();

        public void FillCross(ScsPhoneCross cross)
        {
            foreach (ScsProfileVariant variant in cross.ProfileVariants)
            {
                FillCross(cross, variant);
            }
        }

        private void FillCross(ScsPhoneCross cross, ScsProfileVariant variant)
        {
            var ports = cross.GetPorts(variant);
            // Pairs are handed out in ScsGroupPortSorter order. A port whose parent is neither a
            // switch panel nor a phone profile is skipped.
            ports.InsertionSort(new ScsGroupPortSorter());

            foreach (ScsGroupPort port in ports)
            {
                if (port.ParentObject is ScsSwitchPanel)
                {
                    FillPanelPort(port, cross, variant);
                }

                if (port.ParentObject is ScsPhoneProfile)
                {
                    FillProfilePort(port, cross, variant);
                }
            }
        }

        public void ClearCrosses(List<ScsPhoneCross> phCrosses)
        {
            // Add throws on a profile seen twice, so the map is emptied first. Offsets restart at
            // 0 for each cross.
            _profileStartIndexes.Clear();
            foreach (ScsPhoneCross cross in phCrosses)
            {
                int portIndex = 0;
                foreach (ScsPhoneProfile profile in cross.ProfileList)
                {
                    profile.ClearProfile();
                    _profileStartIndexes.Add(profile, portIndex);
                    portIndex += profile.MaxModules;
                }
            }

            _globalCordNumber = 1;
        }

        private void FillPanelPort(ScsGroupPort port, ScsPhoneCross phoneCross, ScsProfileVariant variant)
        {
            var swPanel = port.ParentObject as ScsSwitchPanel;
            var shell = swPanel?.ParentObject as ScsShellDistr;
            // Only switch panels inside a distribution shell are filled.
            if (shell == null)
            {
                return;
            }

            foreach (CabelRecord record in port.UsingCords)
            {
                var cord = record.UsingCord as ScsCord;
                // Counts panel pair slots across all cables of one record, so a second cable
                // continues on the panel ports where the first stopped.
                int usingPair = 0;

                for (int cabIdx = 0; cabIdx < record.CabelCount; cabIdx++)
                {
                    var pairsToConnect = GetPairsToConnect(cord, phoneCross, variant, port.StartNewPlintByCableThere);
                    // No profile had room: the cable is skipped and takes no cord number.
                    if (pairsToConnect.Count == 0)
                        continue;
                    int pairIndex = 0;
                    // The panel port is usingPair / UsingPairs + StartPort: with UsingPairs 4 and
                    // StartPort 1, slots 0-3 go to port 1 and 4-7 to port 2. The loop stops when
                    // the cable's pairs or the UsingPorts * UsingPairs slots run out.
                    for (; usingPair < port.UsingPorts * port.UsingPairs; usingPair++)
                    {
                        if (pairIndex >= pairsToConnect.Count) break;
                        var currentPair = pairsToConnect.Keys.ToArray()[pairIndex];
                        ConnectPairs(currentPair, usingPair / port.UsingPairs + port.StartPort, port,
                            swPanel.MainAcadNodeOwner?.GetContour<RoomContour>(),
                            shell.Label, record, pairIndex + 1, swPanel.PanelMarking);
                        currentPair.ShellToId = shell.AcId;
                        pairIndex++;
                    }

                    _globalCordNumber++;
                }
            }

            phoneCross.Save();
        }

        private void FillProfilePort(ScsGroupPort port, ScsPhoneCross phoneCross, ScsProfileVariant variant)
        {
            var profile = port.ParentObject as ScsPhoneProfile;
            // The profile's own cross is the second side of each link.
            var cross = profile?.ParentObject as ScsPhoneCross;
            if (cross == null)
            {
                return;
            }

            foreach (CabelRecord record in port.UsingCords)
            {
                for (int i = 0; i < record.CabelCount; i++)
                {
                    var cord = record.UsingCord as ScsCord;

                    var pairsToPhoneCross = GetPairsToConnect(cord, phoneCross, variant, port.StartNewPlintByCableThere);
                    // Each cross uses its own start-new-plint flag. If either side lacks room, the
                    // cable is skipped.
                    var pairsToCross = GetPairsToConnect(cord, cross, variant, port.StartNewPlintByCableThis);

                    if (pairsToPhoneCross.Count == 0 || pairsToCross.Count == 0)
                        continue;

                    // The i-th pair on each cross is linked to the i-th on the other, each taking
                    // the partner's pair port, room, label and plint name.
                    for (var pairIndex = 0; pairIndex < pairsToPhoneCross.Count; pairIndex++)
                    {
                        var thisPair = pairsToCross.Keys.ToArray()[pairIndex];
                        var phonePair = pairsToPhoneCross.Keys.ToArray()[pairIndex];

                        ConnectPairs(phonePair, thisPair.PairPort, port,
                            cross.GetContour<RoomContour>(),
                            cross.Label, record, pairIndex + 1, pairsToCross[thisPair].PlintName);
                        ConnectPairs(thisPair, phonePair.PairPort, port,
                            phoneCross.GetContour<RoomContour>(),
                            phoneCross.Label, record, pairIndex + 1, pairsToPhoneCross[phonePair].PlintName);
                    }

                    _globalCordNumber++;
                }
            }

            phoneCross.Save();
            cross.Save();
        }

        /// <summary>
        /// Writes the far end of one pair: room is "-" when there is none, n is the 1-based pair
        /// number in the cable, and the mark is empty when missing. IsConnected makes
        /// GetPairsToConnect treat the pair as used.
        /// </summary>
        private void ConnectPairs(ScsPlintPair pair, int pairPort, ScsGroupPort port, RoomContour destRoom,
            string shellToLabel, CabelRecord cabelRecord, int n, string panelToName)
        {
            var cord = cabelRecord.UsingCord as ScsCord;

            pair.PortTo = pairPort;
            pair.PanelTo = panelToName;
            pair.ShellTo = shellToLabel;
            if (destRoom != null)
            {
                pair.RoomTo = destRoom.RoomName;
            }
            else
            {
                pair.RoomTo = "-";
            }

            pair.CabelLength = port.SafeCabelLength;
            pair.UsingPair = n;
            pair.UsingCordType = cord.Db.ShortName;
            pair.UsingCord = cabelRecord.UsingCordMark ?? "";
            pair.CordNumber = _globalCordNumber;
            pair.IsConnected = true;
        }

        /// <summary>
        /// Takes pairs from the first variant profile with room for the cord's conductor pairs,
        /// keyed to their plint in the order taken; the result is empty if none fits. Room is
        /// unadded plints times PortNum, plus the pairs after the last connected one on the last
        /// plint unless startNewPlint is set. Example: MaxModules 10, 3 plints and PortNum 10 give
        /// 70; with pairs 0-3 of a 10-pair last plint connected, startOnPlint becomes 4, adding 6.
        /// </summary>
        private Dictionary<ScsPlintPair, ScsPlint> GetPairsToConnect(ScsCord cord, ScsPhoneCross phoneCross,
            ScsProfileVariant variant, bool startNewPlint)
        {
            var result = new Dictionary<ScsPlintPair, ScsPlint>();

            int pairsCount = cord.Db.ConductorsPairNumber;

            foreach (ScsPhoneProfile profile in phoneCross.GetVariantProfiles(variant))
            {
                int freeConectors = (profile.MaxModules - profile.PlintList.Count) * profile.UsingModule.Db.PortNum;
                int startOnPlint = 0;
                if (!startNewPlint && profile.PlintList.Count > 0)
                {
                    ScsPlint lastPlint = profile.PlintList.Last();
                    startOnPlint = lastPlint.PlintPairList.Count - 1;
                    // If no pair is connected the scan ends at -1, so the whole last plint counts
                    // as free.
                    for (; startOnPlint >= 0; startOnPlint--)
                    {
                        if (lastPlint.PlintPairList[startOnPlint]
                            .IsConnected)
                            break;
                    }
                   
                    startOnPlint++;
                    freeConectors += lastPlint.PlintPairList.Count - startOnPlint;
                }

                if (freeConectors >= pairsCount)
                {
                    if (!startNewPlint && profile.PlintList.Count > 0)
                    {
                        ScsPlint lastPlint = profile.PlintList.Last();
                        for (int i = startOnPlint; i < lastPlint.PlintPairList.Count; i++)
                        {
                            result.Add(lastPlint.PlintPairList[i], lastPlint);
                            if (result.Count >= pairsCount)
                                break;
                        }
                    }

                    // Each new plint is named from the profile offset plus the plint count after
                    // adding: the third plint at offset 8 gets 11.
                    if (result.Count < pairsCount)
                    do
                    {
                        ScsPlint newPlint = profile.AddPlint();
                        newPlint.PlintName = ScsPlint.DoubleFormatPort(
                            _profileStartIndexes[profile] + profile.PlintList.Count);
                        for (int i = 0; i < newPlint.PlintPairList.Count; i++)
                        {
                            result.Add(newPlint.PlintPairList[i], newPlint);
                            if (result.Count >= pairsCount)
                                break;
                        }
                    }
                    while (result.Count < pairsCount);

                    break;
                }
            }

            return result;
        }
    }
}
