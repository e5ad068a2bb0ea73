/*
 * Lays workplace cables onto the plints of workplace telephone crosses. For each profile variant,
 * the profiles are emptied and the workplace ports sorted. Each port's cord then takes consecutive
 * plint pairs that record its port, room, cable and cord number. A cursor of current profile,
 * plint and pair moves forward as pairs are taken; CurPlint and NextPlintPair add plints on
 * demand, and CanAttachWpCord decides when to change profile. The static entry points create a new
 * instance per call, and a separate static pass fills port-to names and saves each cross.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Studio;
using System.Collections.Generic;
using System;

namespace Prisarix.SCS
{
    public sealed class ScsCrossWpFillerService
    {
        /// <summary>
        /// Plints added to the current profile; 0 means none yet. It is the plint part of
        /// MasterPort.
        /// </summary>
        private int _curProfileIndex;
        private int _curPlintIndex;
        /// <summary>
        /// Plints added across all profiles of the variant, so plint names continue from one
        /// profile to the next.
        /// </summary>
        private int _globalPlintIndex;

        private List<ScsPhoneProfile> _profiles;

        private ScsPlint _curPlint;
        /// <summary>
        /// 0-based index of the last pair taken on the current plint.
        /// </summary>
        private int _curPlintPair;
        private int _globalCordNumber;

        public static void FillCrossWpPortToName(List<ScsPhoneCrossWp> wpCrossList)
        {
            foreach (ScsPhoneCrossWp cross in wpCrossList)
            {
                SetCrossWpName(cross);
            }
        }

        private static void SetCrossWpName(ScsPhoneCrossWp cross)
        {
            foreach (ScsPhoneProfile profile in cross.ProfileList)
            {
                profile.SetPlintPairsPortToName();
            }

            cross.Save();
        }

        public static void FillCrossWp(List<ScsPhoneCrossWp> wpCrossList)
        {
            var service = new ScsCrossWpFillerService();
            service.FillCrossWpInternal(wpCrossList);
        }

        private void FillCrossWpInternal(List<ScsPhoneCrossWp> wpCrossList)
        {
            foreach (ScsPhoneCrossWp cross in wpCrossList)
            {
                FillCrossWpInternal(cross, false);
                cross.Save();
            }
        }

        /// <summary>
        /// Unlike the list overload, this does not save the cross.
        /// </summary>
        public static void FillCrossWp(ScsPhoneCrossWp cross, bool doRedistribute)
        {
            var service = new ScsCrossWpFillerService();
            service.FillCrossWpInternal(cross, doRedistribute);
        }

        private void FillCrossWpInternal(ScsPhoneCrossWp cross, bool doRedistribute)
        {
            foreach (ScsProfileVariant variant in cross.ProfileVariants)
            {
                FillCrossWp(cross, variant, doRedistribute);
            }
        }

        private void FillCrossWp(ScsPhoneCrossWp cross, ScsProfileVariant variant, bool doRedistribute)
        {
            var profiles = cross.GetVariantProfiles(variant);

            foreach (ScsPhoneProfile profile in profiles)
            {
                profile.ClearProfile();
            }

            // Each variant starts at its first profile, with plint and cord numbering from
            // scratch.
            SetProfiles(profiles);
            var ports = cross.GetWpPorts(variant);
            ports.InsertionSort(new ScsPortComparer());

            if (doRedistribute)
            {
                foreach (ScsPhoneProfile profile in profiles)
                {
                    // With redistribution, each port is then re-added as a slave of the profile
                    // holding its first pair.
                    profile.RemoveAll();
                }
            }

            // Nothing to fill when the variant has no profiles, because CurProfile is then null.
            if (CurProfile == null)
                return;
            // Plint capacity is read once, from the first profile's module.
            int maxCont = CurProfile.UsingModule.Db.PortNum;

            foreach (ScsPort port in ports)
            {
                RoomContour roomContour = port.Room;
                if (CurProfile != null)
                {
                    ScsCord cord = port.UsingCord;
                    // Counted for every port, cord or not, so cord numbers follow port order.
                    _globalCordNumber++;

                    if (cord != null)
                    {
                        if (!CanAttachWpCord(cord))
                        {
                            // SetNextProfile does nothing on the last profile, so cords that do
                            // not fit still land there.
                            SetNextProfile();
                        }

                        // With maxCont 10 and _curPlintPair 5, four pairs remain (indices 6-9), so
                        // a 5-pair cord starts a new plint. Setting -1 makes the first
                        // NextPlintPair land on index 0.
                        if (cord.Db.ConductorsPairNumber > maxCont - _curPlintPair - 1)
                        {
                            AddPlint();
                            _curPlintPair = -1;
                        }

                        port.MasterShellName = cross.Label;
                        port.MasterPanelName = cross.Label;
                        port.MasterShellId = cross.ShellIndex;
                        port.MasterPanelId = _curProfileIndex + 1;

                        var slaveObjects = new List<IAcadMasterSlaveObject>();

                        for (int pairIndex = 0; pairIndex < cord.Db.ConductorsPairNumber; pairIndex++)
                        {
                            ScsPlintPair plintPair = NextPlintPair;

                            // Read after the first NextPlintPair, so MasterPort names the plint
                            // and 1-based pair where the cord really begins.
                            if (pairIndex == 0)
                            {
                                port.MasterPort = ScsPlint.DoubleFormatPort(_curPlintIndex) + "/" +
                                                  ScsPlint.DoubleFormatPort(_curPlintPair + 1);
                                if (doRedistribute)
                                {
                                    slaveObjects.Clear();
                                    slaveObjects.Add(port);
                                    ((IPort)CurProfile).AddSlave(slaveObjects);
                                }
                            }

                            plintPair.PairScsPort = port;
                            plintPair.PairPort = _curPlintPair + 1;
                            plintPair.PortNameTo = port.PortName;
                            if (roomContour != null)
                            {
                                plintPair.RoomTo = roomContour.RoomName;
                            }
                            else
                            {
                                plintPair.RoomTo = "-";
                            }

                            plintPair.CabelLength = port.SafeCabelLength;
                            plintPair.UsingPair = pairIndex + 1;
                            plintPair.UsingCordType = cord.Db.ShortName;
                            plintPair.UsingCord = cross.CabelLabel + "-" + port.PortName;
                            plintPair.CordNumber = _globalCordNumber;
                            plintPair.IsConnected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the profile has no plint yet, when the cord fits in the pairs left on the
        /// current plint, or when the overflow fits in the plints the profile can still add.
        /// Example: maxCont 10 and _curPlintPair 7 leave 2. A 25-pair cord overflows by 23 and
        /// needs 3 plints, so with MaxModules 8 and 6 plints used the result is false.
        /// </summary>
        private bool CanAttachWpCord(ScsCord curCord)
        {
            if (_curPlintIndex == 0)
                return true;

            int maxCont = CurProfile.UsingModule.Db.PortNum;
            // A non-positive PortNum would keep the plint-count loop from ending, so 10 is written
            // into the module data itself.
            if (maxCont <= 0)
            {
                CurProfile.UsingModule.Db.PortNum = 10;
                maxCont = 10;
            }

            if (curCord.Db.ConductorsPairNumber <= maxCont - _curPlintPair - 1)
                return true;

            int curCont = curCord.Db.ConductorsPairNumber - (maxCont - _curPlintPair - 1);

            int sPortCount = 0;
            int plintsCountNeeded = 0;

            do
            {
                plintsCountNeeded++;
                sPortCount += maxCont;
            }
            while (sPortCount < curCont);

            if (CurProfile.MaxModules - _curPlintIndex >= plintsCountNeeded)
                return true;

            return false;
        }

        private void AddPlint()
        {
            // Resetting here puts the first pair of a lazily created plint at index 0, although
            // NextPlintPair already incremented the cursor.
            _curPlint = CurProfile.AddPlint();
            _curPlintPair = 0;
            _curPlintIndex++;
            _globalPlintIndex++;
            _curPlint.PlintIndex = _globalPlintIndex;
            _curPlint.PlintName = ScsPlint.DoubleFormatPort(_globalPlintIndex);
        }

        private ScsPlint CurPlint
        {
            get
            {
                if (_curPlint == null)
                {
                    AddPlint();
                }

                return _curPlint;
            }
        }

        private ScsPlintPair NextPlintPair
        {
            get
            {
                _curPlintPair++;
                ScsPlint curPlint = CurPlint;
                // Past the plint's end a new plint starts, so a cord longer than one plint
                // continues on the next.
                if (_curPlintPair >= curPlint.PairCount)
                {
                    AddPlint();
                }

                return CurPlint.PlintPairList[_curPlintPair];
            }
        }

        private ScsPhoneProfile CurProfile
        {
            get
            {
                // Null only for an empty profile list, since SetNextProfile never passes the last
                // profile.
                if (_curProfileIndex >= _profiles.Count)
                {
                    return null;
                }

                return _profiles[_curProfileIndex];
            }
        }

        private void SetNextProfile()
        {
            if (_curProfileIndex < _profiles.Count - 1)
            {
                _curProfileIndex++;
                _curPlintIndex = 0;
                _curPlint = null;
            }
        }

        private void SetProfiles(List<ScsPhoneProfile> profiles)
        {
            _curProfileIndex = 0;
            _curPlintIndex = 0;
            _globalPlintIndex = 0;
            _profiles = profiles;
            _curPlint = null;
            _globalCordNumber = 0;
        }
    }
}
