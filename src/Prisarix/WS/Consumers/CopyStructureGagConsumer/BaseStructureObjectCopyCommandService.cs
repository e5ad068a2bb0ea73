/*
 * Copies data from one structure object onto one or more others, and highlights the objects
 * involved. TryCopyData pairs each source with a free destination through the private
 * CopyDataCommand. That method turns down tube systems whose SystemId differs. Otherwise it clears
 * the destination's children and runs CopyAcadObject.Do, then puts back the destination's own
 * title, trunk name and marking flag. It then rebuilds the structure, aligns fixture rotations
 * with the owners' UGO directions, updates the view and saves. Subclasses supply the public entry
 * point that starts from a GlobalId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Guard.ThrowIf;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.Ugo;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Equipment;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.WS.Consumers.CopyStructureGagConsumer
{
    public abstract class BaseStructureObjectCopyCommandService
    {
        protected readonly IAcadHighlightManager _acadHighlightManager;
        protected readonly IScaledSelectionService _scaledSelectionService;
        protected readonly IAcadNetFactory _netFactory;
        /// <summary>
        /// Used only by HighlightObject, to read the highlight colours.
        /// </summary>
        private readonly ISettingsService _settingsService;

        protected BaseStructureObjectCopyCommandService(
            ISettingsService settingsService,
            IAcadHighlightManager acadHighlightManager,
            IScaledSelectionService scaledSelectionService,
            IAcadNetFactory netFactory)
        {
            // Each dependency is checked before any field is assigned.
            Argument.IsNull(netFactory, nameof(netFactory));
            Argument.IsNull(settingsService, nameof(settingsService));
            Argument.IsNull(acadHighlightManager, nameof(acadHighlightManager));
            Argument.IsNull(scaledSelectionService, nameof(scaledSelectionService));

            _settingsService = settingsService;
            _acadHighlightManager = acadHighlightManager;
            _scaledSelectionService = scaledSelectionService;
            _netFactory = netFactory;
        }

        /// <summary>
        /// Each source is copied into the first still unused destination that accepts it. Returns true when at
        /// least one copy succeeded; an empty list on either side returns false.
        /// </summary>
        protected bool TryCopyData(
            List<IAcadObject> srcList,
            List<IAcadObject> dstList,
            bool copyOwnerData)
        {
            bool result = false;
            // This is a working copy, so removing used destinations leaves the caller's dstList
            // unchanged. Example: with sources [A, B] and destinations [X, Y], suppose X rejects A
            // and Y accepts it. Y is then removed, and B is tried only against X.
            var freeDstList = new List<IAcadObject>(dstList);

            foreach (var src in srcList)
            {
                foreach (var dst in freeDstList)
                {
                    if (CopyDataCommand(src, dst, copyOwnerData))
                    {
                        result = true;
                        // Stops at the first destination that accepts this source, and that
                        // destination is not used for later sources.
                        freeDstList.Remove(dst);
                        // The break is also needed because freeDstList was just changed inside its
                        // own foreach, and going on with that List enumerator would throw
                        // InvalidOperationException.
                        break;
                    }
                }
            }

            return result;
        }

        protected Type GetObjectType(IReadOnlyList<IAcadObject> objects)
        {
            // Only the runtime type of the first element is returned, and the others are not
            // checked. First() throws on an empty list.
            return objects.First().GetType();
        }

        protected void HighlightObject(GlobalId id, bool isMain)
        {
            CwColor color;

            // Main objects use the orange setting and others the green one. When the setting
            // yields CwColor.None, the fixed fallback yellow or green is used.
            if (isMain)
            {
                color = _settingsService.GetColor(ColorTypes.MainOrange);
                if (color == CwColor.None)
                {
                    color = CwColors.Yellow;
                }
            }
            else
            {
                color = _settingsService.GetColor(ColorTypes.MainGreen);
                if (color == CwColor.None)
                {
                    color = CwColors.Green;
                }
            }

            // Main objects go through HighlightObjects and the others through
            // HighlightObjectsWithOlds, so the two kinds are highlighted by different manager
            // calls.
            if (isMain)
            {
                _acadHighlightManager.HighlightObjects(new[] { id }, color.R, color.G, color.B);
            }
            else
            {
                _acadHighlightManager.HighlightObjectsWithOlds(new[] { id }, color.R, color.G, color.B);
            }
        }

        private bool CopyDataCommand(
            IAcadObject src,
            IAcadObject dst,
            bool copyOwnerData)
        {
            // The check applies only when both objects are tube systems. A mismatch returns false
            // before dst is touched, so TryCopyData moves on to the next free destination.
            if (src is ITubeSystem sourceTube &&
                dst is ITubeSystem dstTube &&
                sourceTube.SystemId != dstTube.SystemId)
            {
                return false;
            }

            // These values are read before RemoveAllChildren and the copy, which would overwrite
            // them. Restoring them afterwards keeps the destination's own title, trunk name and
            // marking flag.
            var dstTitle = dst.TitleName;
            var dstName = GetTrunkName(dst);
            var dstDoMarking = GetDoMarking(dst);

            dst.RemoveAllChildren();

            CopyAcadObject.Do(src, dst, copyOwnerData);

            dst.TitleName = dstTitle;

            SetTrunkName(dst, dstName);
            SetDoMarking(dst, dstDoMarking);

            (dst as IAcadVerticalCanalTrace)?.UpdateStructure();

            // Fixture rotation is aligned only when both main owners are vertical trace objects.
            if (src.MainAcadNodeOwner is ITraceVerticalObject srcStructure &&
                dst.MainAcadNodeOwner is ITraceVerticalObject dstStructure)
            {
                RotateFixturesByUgoDirection(srcStructure, dstStructure, dst);
            }

            (dst as IObjectView)?.UpdateView(false);

            // Once the tube check passes, the method always saves and reports success.
            dst.Save();

            return true;
        }

        private void RotateFixturesByUgoDirection(IAcadNode srcCadNode, IAcadNode dstCadNode, IAcadObject dst)
        {
            // Codirectional UGO rotations, or an angle that is near zero, mean there is nothing to
            // turn.
            var srcUgoRotation = srcCadNode.GetUgoRotation();
            var dstUgoRotation = dstCadNode.GetUgoRotation();

            if (MathUtils.IsCodirectional(srcUgoRotation, dstUgoRotation))
            {
                return;
            }

            var angleRotation = dstUgoRotation.AngleTo(srcUgoRotation);

            if (angleRotation.EqualsWithEpsilon(0))
            {
                return;
            }

            // The angle is added in degrees to every vertical fixture under dst, and one 360 is
            // subtracted when the sum passes 360. Example: 350 + 90 = 440 becomes 80.
            foreach (var fixture in dst.GetChildrenRecursively<TbVerticalPipeFixtureBase>())
            {
                fixture.MainAxeRotation += angleRotation.ToDegrees();

                if (fixture.MainAxeRotation > 360)
                {
                    fixture.MainAxeRotation -= 360;
                }
            }
        }

        private static string GetTrunkName(IAcadObject dst)
        {
            // Только для ТБ
            return (dst as Piping.Common.Pipes.ITbStandPipe)?.TrunkName;
        }

        private static void SetTrunkName(IAcadObject dst, string trunkName)
        {
            // Только для ТБ
            if (dst is Piping.Common.Pipes.ITbStandPipe tbStandPipe)
            {
                tbStandPipe.TrunkName = trunkName;
            }
        }

        private static bool GetDoMarking(IAcadObject dst)
        {
            // Gives false for objects that are not ILabeledObject, and SetDoMarking then skips
            // them.
            return dst is CAE.ILabeledObject element && element.IsDoMarking;
        }

        private static void SetDoMarking(IAcadObject dst, bool doMarking)
        {
            if (dst is CAE.ILabeledObject element)
            {
                element.IsDoMarking = doMarking;
            }
        }

        /// <summary>
        /// Entry point for subclasses, which resolve the object from its id.
        /// </summary>
        public abstract void CopyDataCommand(GlobalId id, bool copyOwnerData);
    }
}
