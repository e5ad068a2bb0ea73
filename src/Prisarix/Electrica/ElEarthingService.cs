/*
 * Chooses the earth conductors a line needs from an object's earthing mode, resolving the project
 * mode against a project-wide setting. The two public methods differ only in whether TN-S includes
 * an N conductor.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.SCS;
using Prisarix.Utils;

#endregion

namespace Prisarix.Electrica
{
    [Component]
    public sealed class ElEarthingService : IElEarthingService
    {
        public List<ThreadLabel> GetThreadEarth(int phaseCount, EarthingObjectMode objMode, bool isConsumer)
        {
            return GetThreadEarth(phaseCount, objMode, isConsumer, true);
        }

        public List<ThreadLabel> GetThreadEarthWithoutN(int phaseCount, EarthingObjectMode objMode, bool isConsumer)
        {
            return GetThreadEarth(phaseCount, objMode, isConsumer, false);
        }

        private List<ThreadLabel> GetThreadEarth(int phaseCount, EarthingObjectMode objMode, bool isConsumer, bool isNReq)
        {
            List<ThreadLabel> rezVal = new List<ThreadLabel>();

            // Starts at TN_S, which is what an unlisted object mode leaves in place.
            EarthingModeEnum curObjMode = EarthingModeEnum.TN_S;
            switch (objMode)
            {
                case EarthingObjectMode.PROJECT_MODE:
                    // In a TN_CS project, consumers get the TN_S form and everything else the TN_C
                    // form.
                    if (ProjectModeEarth == EarthingModeEnum.TN_CS)
                    {
                        if (isConsumer)
                        {
                            curObjMode = EarthingModeEnum.TN_S;
                        }
                        else
                        {
                            curObjMode = EarthingModeEnum.TN_C;
                        }
                    }
                    else
                    {
                        curObjMode = ProjectModeEarth;
                    }
                    break;
                case EarthingObjectMode.TN_C:
                    curObjMode = EarthingModeEnum.TN_C;
                    break;
                case EarthingObjectMode.TN_S:
                    curObjMode = EarthingModeEnum.TN_S;
                    break;
                case EarthingObjectMode.TT:
                    curObjMode = EarthingModeEnum.TT;
                    break;
            }
            // Example: TN_S with N required gives N then PE; TN_C gives PEN alone.
            switch (curObjMode)
            {
                case EarthingModeEnum.TN_C:
                    rezVal.Add(ThreadLabel.PEN);
                    break;
                case EarthingModeEnum.TN_S:
                    if (isNReq) rezVal.Add(ThreadLabel.N);
                    rezVal.Add(ThreadLabel.PE);
                    break;
                case EarthingModeEnum.TT:
                    // TT adds N only below three phases, so a three-phase TT line gets an empty
                    // list.
                    if (phaseCount < 3) rezVal.Add(ThreadLabel.N);
                    break;
                default:
                    // Reached when ProjectModeEarth holds a value other than TN_C, TN_S, TT or
                    // TN_CS.
                    throw new Exception("Unknown earth mode");
            }
            return rezVal;
        }

        /// <summary>
        /// Project-wide mode, TN_S until set; FiderCreator copies it into each new fider.
        /// </summary>
        public EarthingModeEnum ProjectModeEarth { get; set; } = EarthingModeEnum.TN_S;
    }
}
