/*
 * Picks and attaches the tube fitting at a canal junction: AttachTubeFitting counts the tube arms,
 * then places a bend for two arms, a tee for three or a cross for four. Tees and crosses are
 * matched against the mount system's catalog by the widest and narrowest arm, while a bend takes
 * the system's single bend. An existing child fitting is reused when there is one, and any left
 * unused are deleted at the end. GetFittingDbObjects later turns a placed fitting into
 * specification objects, one per requested unit, using the same catalog lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Guard;
using Prisarix.ObjectLib.WireCommon.Canals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.CAE.Model.BoM;
using Prisarix.Utils;
using Prisarix.Acad;
using Prisarix.CAE.Db;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.SCS
{
    /// <summary>
    /// Представляет класс, вычисляющий трубные тройники и кресты на базе информации о соединяемых его канальных путях.
    /// </summary>
    [Utils.Component]
    public sealed class TbAutoLinker : ITbAutoLinker
    {
        /// <summary>
        /// Создает экземпляр класса, вычисляющего трубные тройники и кресты на базе информации о соединяемых его канальных путях.
        /// </summary>
        /// <param name="applicationInformation">Информация о типе текущего приложения.</param>
        public TbAutoLinker(IApplicationInformation applicationInformation)
        {
            // A null application information throws here, so SetFittingsCount can read the
            // application type without a null check.
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
            _applicationInformation = applicationInformation;
        }

        #region Реализация ITbAutoLinker

        /// <inheritdoc />
        [CanBeNull]
        public DbScsTubeFitting GetTriple(FittingArmSizes sizes, [CanBeNull] DbTbMountSystem ms)
        {
            // Sizes are checked before the mount system, so a null sizes throws even when no mount
            // system is given.
            Guard.ThrowIf.Argument.IsNull(sizes, nameof(sizes));

            // Covers both a missing mount system and one with no fittings data; in either case no
            // tee can be found.
            if (ms?.CanalFittings == null)
                return null;

            // The first catalog tee whose diameters match is returned, so catalog order decides
            // between duplicates.
            foreach (DbScsTubeFitting triple in ms.CanalFittings.DbTriples)
            {
                // The main branch is compared with the widest arm and the out branch with the
                // narrowest, within a tolerance. Example: arms 25, 25 and 20 give MaxW 25 and MinW
                // 20, so a tee listed as 25/20 matches.
                if (triple.DiameterMainBranch.EqualsWithEpsilon(sizes.MaxW)
                    && triple.DiameterOutBranch.EqualsWithEpsilon(sizes.MinW))
                {
                    return triple;
                }
            }

            return null;
        }

        /// <inheritdoc />
        [CanBeNull]
        public DbScsTubeFitting GetCross(FittingArmSizes sizes, [CanBeNull] DbTbMountSystem ms)
        {
            Guard.ThrowIf.Argument.IsNull(sizes, nameof(sizes));

            // A null mount system returns null before any catalog is read.
            if (ms == null)
                return null;

            foreach (DbScsTubeFitting cross in ms.CanalFittings.DbCrosses)
            {
                // Diameter1Branch is compared with the widest arm and Diameter2Branch with the
                // narrowest, so a cross is matched by two sizes even though it has four arms.
                if (cross.Diameter1Branch.EqualsWithEpsilon(sizes.MaxW)
                    && cross.Diameter2Branch.EqualsWithEpsilon(sizes.MinW))
                {
                    return cross;
                }
            }

            return null;
        }

        /// <inheritdoc />
        public void AttachTubeFitting(FittingData fData)
        {
            // Existing tube fittings under the junction are collected before anything changes; one
            // of them may be reused, and whatever is still in this list is deleted in the finally
            // block.
            List<ScsTubeFitting> oldFittings = fData.Fitting.GetChildren<ScsTubeFitting>();

            try
            {
                var arms = fData.GetArms(ScsCanalTypeEnum.TUBE_CANAL);
                // Zero or one tube arm needs no fitting; returning here still runs the finally
                // block, so all old fittings are removed. Counts above four also place nothing and
                // remove them the same way.
                if (arms.Count <= 1)
                    return;

                if (arms.Count == 2)
                    InstallTubeAngle(fData, arms, oldFittings);
                if (arms.Count == 3)
                    InstallTubeTriple(fData, arms, oldFittings);
                if (arms.Count == 4)
                    InstallTubeCross(fData, arms, oldFittings);
            }
            finally
            {
                // Runs even when an install method returns early or throws, so a junction whose
                // shape changed keeps no stale fittings; the one taken by GetFitting is no longer
                // in the list and survives.
                RemoveOldFittings(oldFittings);
            }
        }

        /// <summary>
        /// Установить крестовину.
        /// </summary>
        /// <param name="fData">Данные для формирования соединения канальных путей из "четырёх пальцев".</param>
        /// <param name="arms">Перечисление участков.</param>
        /// <param name="oldFittings">Перечисление старых соединений трубных путей, удаляемых после создания нового соединения.</param>
        private void InstallTubeCross(FittingData fData, IEnumerable<FittingData.FittingArmData> arms, IList<ScsTubeFitting> oldFittings)
        {
            FittingArmSizes sizes = new FittingArmSizes();
            List<IScsCanal> canals = arms.Select(arm => arm.Canal).ToList();

            // When sizes cannot be filled from the canals, no cross is placed and every old
            // fitting stays in the list to be deleted.
            if (!sizes.FillSizes(canals, ScsCanalTypeEnum.TUBE_CANAL))
                return;

            DbTbMountSystem ms = null;

            // The mount system comes from the first tube canal whose own system lists a cross of
            // these sizes; canals of other types are skipped.
            foreach (IScsCanal canal in canals)
            {
                if (canal is ScsTubeCanal tubeCanal)
                {
                    if (GetCross(sizes, tubeCanal.Db) != null)
                    {
                        ms = tubeCanal.Db;
                        break;
                    }
                }
            }

            // Comes after the size check because taking a fitting removes it from oldFittings or
            // creates a new child; doing it earlier would leave a fitting on a junction that gets
            // none.
            ScsTubeFitting fitting = GetFitting(fData.Fitting, oldFittings);

            SetFittingsCount(canals, fitting);
            fitting.ArmsSizes = sizes;
            fitting.FittingType = ScsTubeFittingTypeEnum.CROSS;

            // -1 marks that no arm's mount system offers a matching cross.
            if (ms == null)
                fitting.DbMsId = -1;
            else
                fitting.DbMsId = ms.DbId;

            // With ms null, GetCross returns null and the error title below is set.
            var cross = GetCross(sizes, ms);
            if (cross != null)
            {
                fitting.TitleName = string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.CanalAutoLinkTubeCanalCross), cross.DbName);
                fitting.DbId = cross.DbId;
            }
            else
            {
                // The fitting is kept with its type and sizes but an error title, so the missing
                // cross size stays visible on the drawing.
                fitting.TitleName = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.CanalAutoLinkTubeCanalCrossSizesError);
            }

            // Both the junction and its fitting are marked modified, whereas InstallTubeAngle
            // marks only the fitting.
            fData.Fitting.Modify();
            fitting.Modify();
        }

        /// <summary>
        /// Установить тройник.
        /// </summary>
        /// <param name="fData">Данные для формирования соединения канальных путей.</param>
        /// <param name="arms">Перечисление участков.</param>
        /// <param name="oldFittings">Перечисление старых соединений трубных путей, удаляемых после создания нового соединения.</param>
        private void InstallTubeTriple(FittingData fData, IEnumerable<FittingData.FittingArmData> arms, IList<ScsTubeFitting> oldFittings)
        {
            FittingArmSizes sizes = new FittingArmSizes();
            List<IScsCanal> canals = arms.Select(arm => arm.Canal).ToList();

            if (!sizes.FillSizes(canals, ScsCanalTypeEnum.TUBE_CANAL))
                return;

            DbTbMountSystem ms = null;

            // Same selection as for the cross: the first tube canal whose mount system holds a tee
            // with these MaxW and MinW supplies the system.
            foreach (IScsCanal canal in canals)
            {
                if (canal is ScsTubeCanal tubeCanal)
                {
                    if (GetTriple(sizes, tubeCanal.Db) != null)
                    {
                        ms = tubeCanal.Db;
                        break;
                    }
                }
            }

            ScsTubeFitting fitting = GetFitting(fData.Fitting, oldFittings);

            SetFittingsCount(canals, fitting);
            fitting.ArmsSizes = sizes;
            fitting.FittingType = ScsTubeFittingTypeEnum.TRIPLE;

            // As with the cross, -1 means no arm's system has a matching tee, and the lookup below
            // then yields the sizes-error title.
            if (ms == null)
                fitting.DbMsId = -1;
            else
                fitting.DbMsId = ms.DbId;

            var triple = GetTriple(sizes, ms);
            if (triple != null)
            {
                fitting.TitleName = string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.CanalAutoLinkTubeCanalTriple), triple.DbName);
                fitting.DbId = triple.DbId;
            }
            else
            {
                fitting.TitleName = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.CanalAutoLinkTubeCanalTripleSizesError);
            }

            fData.Fitting.Modify();
            fitting.Modify();
        }

        /// <summary>
        /// Установить угол.
        /// </summary>
        /// <param name="fData">Данные для формирования соединения канальных путей.</param>
        /// <param name="arms">Список участков.</param>
        /// <param name="oldFittings">Перечисление старых соединений трубных путей, удаляемых после создания нового соединения.</param>
        private void InstallTubeAngle(FittingData fData, IReadOnlyList<FittingData.FittingArmData> arms, IList<ScsTubeFitting> oldFittings)
        {
            var arm1 = arms[0];
            var arm2 = arms[1];

            // A zero-length direction gives no defined angle, so no bend is placed and the old
            // fittings are deleted.
            if (arm1.Direction.Length().EqualsWithEpsilon(0))
                return;
            if (arm2.Direction.Length().EqualsWithEpsilon(0))
                return;

            // The bend's mount system comes from the first arm only; a Db that is not a
            // DbTbMountSystem gives null, and DbMsId is then left untouched.
            DbTbMountSystem ms = arm1.Canal.Db as DbTbMountSystem;

            double angle = MathUtils.AngleBetweenVectors(arm1.Direction, arm2.Direction);

            // Arms at 0 or π radians lie on one line, such as a straight run split at the
            // junction, so no bend is needed; IsAngleEqual supplies the tolerance.
            if (ScsCanalAutoLink.IsAngleEqual(angle, 0))
                return;
            if (ScsCanalAutoLink.IsAngleEqual(angle, Math.PI))
                return;

            ScsTubeFitting fitting = GetFitting(fData.Fitting, oldFittings);
            SetFittingsCount(arms.Select(x => x.Canal).ToList(), fitting);

            fitting.TitleName = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.CanalAutoLinkTubeCanalBend);
            fitting.FittingType = ScsTubeFittingTypeEnum.ANGLE;

            // Without a mount system the fitting keeps the generic bend title set above and gets
            // no catalog id.
            if (ms != null)
            {   
                fitting.DbMsId = ms.DbId;

                // When the system has no bend, the generic title stays; otherwise it is replaced
                // by one naming the catalog bend.
                var bend = ms.CanalFittings?.DbBend;
                if (bend != null)
                {
                    fitting.TitleName = string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.CanalAutoLinkTubeCanalBends), bend.DbName);
                    fitting.DbId = bend.DbId;
                }
            }

            fitting.Modify();
        }

        /// <inheritdoc />
        public List<IDbSpecificationObject> GetFittingDbObjects(ScsTubeFitting fitting, [CanBeNull] DbTbMountSystem ms, int objCount)
        {
            Guard.ThrowIf.Argument.IsNull(fitting, nameof(fitting));

            List<IDbSpecificationObject> result = new List<IDbSpecificationObject>();

            // Each pass builds a separate object, so objCount 3 gives up to three equal entries;
            // objCount zero or less gives an empty list, and null results are dropped.
            for (int i = 0; i < objCount; i++)
            {
                IDbSpecificationObject obj = GetFittingDbObjectsInner(fitting, ms);
                if (obj != null)
                {
                    result.Add(obj);
                }
            }
            return result;
        }

        /// <summary>
        /// Получает объект БД, представляющий соединение канальных путей трубного типа.
        /// </summary>
        /// <param name="fitting">Элемент чертежа, представляющий соединение для трубного пути.</param>
        /// <param name="ms">Крепежная система, для которой следует получить объект БД.</param>
        /// <returns>Объект, соответствующий <paramref name="fitting"/>, или значение null,
        /// если для этого типа соединения не предусмотрен объект БД.</returns>
        [CanBeNull]
        private IDbSpecificationObject GetFittingDbObjectsInner(ScsTubeFitting fitting, [CanBeNull] DbTbMountSystem ms)
        {
            // A null mount system gives no specification object.
            if (ms == null)
                return null;

            // У канала в конфигурации не установлена никакая крепежная система. ничего добавлять в спецификацию не нужно.
            if (ms.DbId <= 0)
                return null;

            // У канала не определена информация о креплении.
            if (ms.CanalFittings == null)
                return null;

            // A fresh fitting is built instead of returning the drawing one, starting from its
            // stored id and type.
            ScsTubeFitting dbFitting = new ScsTubeFitting(fitting.Net)
            {
                DbId = fitting.DbId,
                FittingType = fitting.FittingType
            };

            // Under a parent ScsFitting of type CUSTOM the stored id is kept; under any other
            // parent, including one that is not an ScsFitting, the id is looked up again by type.
            if (!((fitting.ParentObject as ScsFitting)?.FittingType == ScsFittingTypeEnum.CUSTOM))
            {
                switch (fitting.FittingType)
                {
                    case ScsTubeFittingTypeEnum.UNDEFINED:
                        break;

                    case ScsTubeFittingTypeEnum.ANGLE:
                        var bend = ms.CanalFittings.DbBend;

                        // A bend id of zero is accepted here, while tee and cross ids below must
                        // be above zero; a null bend keeps the copied id.
                        if (bend?.DbId >= 0)
                        {
                            dbFitting.DbId = bend.DbId;
                        }
                        break;

                    case ScsTubeFittingTypeEnum.TRIPLE:
                        DbScsTubeFitting triple = GetTriple(fitting.ArmsSizes, ms);
                        // If the system has no matching tee, the id copied from the drawing
                        // fitting stays.
                        if (triple != null && triple.DbId > 0)
                        {
                            dbFitting.DbId = triple.DbId;
                        }
                        break;

                    case ScsTubeFittingTypeEnum.CROSS:
                        DbScsTubeFitting cross = GetCross(fitting.ArmsSizes, ms);
                        if (cross != null && cross.DbId > 0)
                        {
                            dbFitting.DbId = cross.DbId;
                        }
                        break;

                    default:
                        // A type value outside the four listed ones throws.
                        throw new ArgumentOutOfRangeException("fittingType");
                }
            }

            // Whether the copied or looked-up id names a valid database object decides between
            // returning the fitting and null.
            if (dbFitting.IsValidDbRef())
                return dbFitting;
            return null;
        }

        #endregion

        #region Вспомогательные

        /// <summary>
        /// Получает соединение.
        /// </summary>
        /// <param name="scsFitting">Соединение.</param>
        /// <param name="oldFittings">Старые соединения.</param>
        /// <returns>Старое или новое соединение.</returns>
        private ScsTubeFitting GetFitting(IAcadObject scsFitting, IList<ScsTubeFitting> oldFittings)
        {
            // With nothing to reuse, a new fitting is created under the junction object.
            if (oldFittings.Count <= 0)
                return ScsCanalAutoLink.CreateNewFitting<ScsTubeFitting>(scsFitting);

            // Taking the first old fitting and removing it from the list keeps it away from
            // RemoveOldFittings, which deletes whatever remains.
            ScsTubeFitting result = oldFittings[0];
            oldFittings.RemoveAt(0);
            return result;
        }

        /// <summary>
        /// Удаление старых соединений.
        /// </summary>
        /// <param name="oldFittings">Старые соединения.</param>
        private void RemoveOldFittings(IEnumerable<ScsTubeFitting> oldFittings)
        {
            // Deletes each fitting left over after reuse; an empty list deletes nothing.
            foreach (var fitting in oldFittings)
            {
                fitting.Delete();
            }
        }

        /// <summary>
        /// Установить количество.
        /// </summary>
        /// <param name="canals">Список данных.</param>
        /// <param name="fitting">Скс трубного соединения.</param>
        private void SetFittingsCount(IReadOnlyList<IScsCanal> canals, ScsTubeFitting fitting)
        {
            // The arm with the fewest canals decides the count, with at least 1. Example: counts
            // 2, 3 and 4 give 2, and any 0 gives 1. The list must not be empty, since Min throws
            // on an empty sequence.
            int minfittingCount = canals.Min(x => x.CanalCount);
            fitting.FittingCount = Math.Max(1, minfittingCount);

            // Fire-proof fittings are counted only for the ETM application type; any other type
            // gets 0.
            if (_applicationInformation.ApplicationType == ApplicationTypeEnum.ETM)
            {
                int maxFireFittingCount = canals.Max(x => x.GetSpaceItemsWithFireProof().Count);
                // Uses the unclamped minimum, so it never exceeds the canal count. Example: counts
                // 3 and 5 with 1 and 4 fire-proof items give FittingCount 3 and FireFittingCount
                // min(3, 4) = 3.
                fitting.FireFittingCount = Math.Min(minfittingCount, maxFireFittingCount);
            }
            else
            {
                fitting.FireFittingCount = 0;
            }
        }

        #endregion

        /// <summary>Информация о типе текущего приложения.</summary>
        private readonly IApplicationInformation _applicationInformation;
    }
}
