/*
 * Converts tray-channel knot kits that still have no stand into the stand-and-level form, then
 * saves each one. The first pass over the kits collects every distinct non-empty series name.
 * FillBoltingSeria then sets each name to the bolting type found for it among the
 * DbScsGutterBolting records. The second pass handles only kits whose Stand is null. For each, it
 * recreates the kit, moves its units under the new stand, and derives the stand type, length,
 * structure and install type from the units that are stand parts. It then derives the level type
 * from the series map, clears Seria and saves the kit.
 */
using Prisarix.Data;
using Prisarix.Reflection;
using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.CAE.Db.DbMaterialSet;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot
{
    /// <summary>
    /// Конвертация узла лотковго канала.
    /// </summary>
    public sealed class DbGcKnotConverter : IDbConverter
    {
        /// <summary>
        /// Запуск конвертера в работу.
        /// </summary>
        /// <param name="dataTypedSource">Источник данных.</param>
        public void Convert(IDataTypedSource dataTypedSource)
        {
            // Maps a series name to its bolting type. OTHER stays in place for any series that
            // FillBoltingSeria finds no bolting record for.
            var apDicGutter = new Dictionary<string, ScsGutterBoltingTypeEnum>();
            
            foreach (IDataObject dataObject in dataTypedSource.DataObjects)
            {
                DbScsGutterUtilitySet dbKit = dataObject.Object as DbScsGutterUtilitySet;
                // Null or empty series are skipped, and a series shared by several kits is added
                // once.
                if (!string.IsNullOrEmpty(dbKit.Seria) && !apDicGutter.ContainsKey(dbKit.Seria))
                {
                    apDicGutter.Add(dbKit.Seria, ScsGutterBoltingTypeEnum.OTHER);
                }
            }

            // The bolting table is read only when at least one kit carries a series.
            if (apDicGutter.Count != 0)
            {
                FillBoltingSeria(apDicGutter, dataTypedSource.DataSource);
            }

            foreach (IDataObject dataObject in dataTypedSource.DataObjects)
            {
                DbScsGutterUtilitySet dbKit = dataObject.Object as DbScsGutterUtilitySet;

                // Kits that already have a stand are neither changed nor saved, so running the
                // converter again does not redo them.
                if (dbKit.Stand == null)
                {
                    // The units are captured before Children is cleared, so they can be put back
                    // under the new stand.
                    List<DbUtilityUnit> lst = dbKit.GetChildren<DbUtilityUnit>();

                    dbKit.Children.Clear();

                    // The guard below requires OnCreateInDb to leave a non-null Stand, because
                    // every later step writes through dbKit.Stand. The three defaults are only
                    // overwritten when a stand part or a known series type is found.
                    dbKit.OnCreateInDb();
                    dbKit.StandType = DbGcKnotStandType.NO;
                    dbKit.LevelType = DbGcKnotLevelType.NO;
                    dbKit.InstallType = DbGcKnotInstallType.CEIL;

                    Guard.ThrowIf.Variable.IsNull(dbKit.Stand, nameof(dbKit.Stand));

                    // отбираем детали для стоек и соединительных деталей
                    List<DbUtilityUnit> lstPosET = new List<DbUtilityUnit>();
                    // Stand parts are units whose UtilityObject is a DbScsGutterBolting of type
                    // POST, STUD, SUPPORT or PROFILE. Units with any other object stay in lst.
                    foreach (DbUtilityUnit dbut in lst)
                    {
                        DbScsGutterBolting dbsgb = dbut.UtilityObject as DbScsGutterBolting;
                        if (dbsgb != null)
                        {
                            switch (dbsgb.СanalBoltingType)
                            {
                                case ScsGutterBoltingTypeEnum.POST:
                                case ScsGutterBoltingTypeEnum.STUD:
                                case ScsGutterBoltingTypeEnum.SUPPORT:
                                case ScsGutterBoltingTypeEnum.PROFILE:
                                    { lstPosET.Add(dbut); break; }
                            }
                        }
                    }

                    // убираем из основной коллекции
                    foreach (DbUtilityUnit dbut in lstPosET)
                    {
                        // Stand parts are not re-added as children. Of them, only the first one's
                        // bolting survives, through Stand.Bolting.
                        lst.Remove(dbut);
                    }

                    // добавляем в стойку
                    foreach (DbUtilityUnit dbut in lst)
                    {
                        dbKit.Stand.Children.Add(dbut);
                    }

                    // The first stand part alone decides the stand type. For example, a STUD or
                    // PROFILE part sets Stand.Length to 300, while POST and SUPPORT leave the
                    // length as it is. The default branch cannot be reached, because lstPosET
                    // holds only these four types.
                    if (lstPosET.Count > 0)
                    {
                        DbScsGutterBolting dbs = lstPosET[0].UtilityObject as DbScsGutterBolting;
                        switch (dbs.СanalBoltingType)
                        {
                            case ScsGutterBoltingTypeEnum.POST:
                                {
                                    dbKit.StandType = DbGcKnotStandType.POST;
                                    break;
                                }
                            case ScsGutterBoltingTypeEnum.STUD:
                                {
                                    dbKit.StandType = DbGcKnotStandType.STUD;
                                    dbKit.Stand.Length = 300;
                                    break;
                                }
                            case ScsGutterBoltingTypeEnum.SUPPORT:
                                {
                                    dbKit.StandType = DbGcKnotStandType.SUPPORT;
                                    break;
                                }
                            case ScsGutterBoltingTypeEnum.PROFILE:
                                {
                                    dbKit.StandType = DbGcKnotStandType.PROFILE;
                                    dbKit.Stand.Length = 300;
                                    break;
                                }
                            default:
                                {
                                    throw new Exception("Invelid stand type on gutter knot conversion");
                                }
                        }

                        dbKit.Stand.Bolting = dbs;

                        // количественный вид опоры
                        dbKit.StructureType = DbGcKnotStandStructureType.ONE;
                        // Structure is ONE unless the stand is a stud. With two or more stand
                        // parts it is TWO. With one part, a SpecCount of 1.0 gives ONE and 2.0
                        // gives TWO.
                        if (dbKit.StandType == DbGcKnotStandType.STUD)
                        {
                            if (lstPosET.Count > 1)
                            {
                                dbKit.StructureType = DbGcKnotStandStructureType.TWO;
                            }
                            else
                            {
                                dbKit.StructureType =
                                    lstPosET[0].SpecCount <= 1.0 ? DbGcKnotStandStructureType.ONE : DbGcKnotStandStructureType.TWO;
                            }
                        }
                    }

                    // для опор тип установки всегда на полку
                    if (dbKit.StandType == DbGcKnotStandType.SUPPORT)
                    {
                        // This overrides the CEIL default, whichever level type follows.
                        dbKit.InstallType = DbGcKnotInstallType.GROUND;
                    }

                    // ссылка граней полки на уровне
                    ScsGutterBoltingTypeEnum sgbt;
                    // Series types that are not CROSSBAR, CONSOLE, CRAMP or PROFILE (such as OTHER
                    // or POST) leave LevelType at NO. Such kits still get level heights set, but
                    // their plains get no series.
                    if (dbKit.Seria != null && apDicGutter.TryGetValue(dbKit.Seria, out sgbt))
                    {
                        switch (sgbt)
                        {
                            case ScsGutterBoltingTypeEnum.CROSSBAR:
                                {
                                    dbKit.LevelType = DbGcKnotLevelType.CROSSBAR;
                                    break;
                                }
                            case ScsGutterBoltingTypeEnum.CONSOLE:
                                {
                                    dbKit.LevelType = DbGcKnotLevelType.CONSOLE;
                                    break;
                                }
                            case ScsGutterBoltingTypeEnum.CRAMP:
                                {
                                    dbKit.LevelType = DbGcKnotLevelType.CRAMP;
                                    break;
                                }
                            case ScsGutterBoltingTypeEnum.PROFILE:
                                {
                                    dbKit.LevelType = DbGcKnotLevelType.PROFILE;
                                    break;
                                }
                        } // switch (sgbt)

                        // Every level of the stand gets height 50, but only when the kit's series
                        // was found in the map.
                        foreach (DbGcKnotLevel level in dbKit.Stand.Levels)
                        {
                            foreach (DbGcKnotPlain plain in level.Plains)
                            {
                                if (dbKit.LevelType != DbGcKnotLevelType.NO)
                                {
                                    plain.Seria = dbKit.Seria;
                                }
                            }
                            level.Height = 50;
                        }
                    }

                    // The series now lives on the plains (when LevelType is set), so the kit's own
                    // Seria is cleared before saving.
                    dbKit.Seria = string.Empty;
                    dataObject.SaveObject(dbKit);
                }
            }
        }

        /// <summary>
        /// Заполнение справочника серии элементов крепления. 
        /// </summary>
        /// <param name="dicList">Словарь.</param>
        /// <param name="dataSource">Источник данных.</param>
        private void FillBoltingSeria(IDictionary<string, ScsGutterBoltingTypeEnum> dicList, IDataSource dataSource)
        {
            // Reads every bolting record of the data source, not only those linked to the kits
            // being converted.
            IDataTypedSource tds = dataSource.DataTypedSources[typeof(DbScsGutterBolting)];

            // Tracks the series already met, so the first bolting record of each series sets its
            // type and later records with the same series are ignored.
            List<string> apList = new List<string>();

            foreach (IDataObject dbo in tds.DataObjects)
            {
                DbScsGutterBolting sgb = dbo.Object as DbScsGutterBolting;

                if ((sgb != null) && (!apList.Contains(sgb.DbSeries)))
                {
                    apList.Add(sgb.DbSeries);

                    if (dicList.ContainsKey(sgb.DbSeries))
                    {
                        // Only series already collected from kits are filled, so the map never
                        // grows here.
                        dicList[sgb.DbSeries] = sgb.СanalBoltingType;
                    }
                }
            }
        }

        /// <summary>
        /// Приоритетность
        /// </summary>
        public int PriorityLevel
        {
            get
            {
                return 0;
            }
        }
    }
}
