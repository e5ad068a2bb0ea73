/*
 * Imports luminaires from IES files under a folder tree the user picks into the active database.
 * The entry method first caches existing lamps, lightings and the first KI table, then builds a
 * folder-item tree from disk and saved per-folder settings and shows it for editing. On
 * confirmation it walks the tree under a progress dialog. Each valid file whose luminaire name is
 * not yet known becomes a new DbElLighting, linked to a found or newly made ElLamp, with defaults
 * taken from the folder being processed. All cached state lives in fields and is reset by Clear at
 * the end of every run.
 */
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.PM;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.ProgressBar;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;

namespace Prisarix.ObjectLib.ESN.Db.LightingsFromIes
{
    public sealed class ElLightingsFromIes
    {
        /// <summary>
        /// Feet to metres; FillLightingParams multiplies it by 1000 so feet end up in millimetres.
        /// </summary>
        private readonly double _metersInFoot = 0.3048;
        /// <summary>
        /// Name-keyed caches of existing and newly created objects, so a name already present, or
        /// imported earlier in the same run, is not created again.
        /// </summary>
        private readonly Dictionary<string, ElLamp> _dbElLamps = new Dictionary<string, ElLamp>();
        private readonly Dictionary<string, DbElLighting> _dbElLightings = new Dictionary<string, DbElLighting>();
        /// <summary>
        /// Null when the active source has no such type; a null lighting source stops every file in
        /// ProcessIesFile, and a null lamp source leaves Lamp unset.
        /// </summary>
        private IDataTypedSource _dbElLightingDataTypedSource;
        private IDataTypedSource _dbLampDataTypedSource;
        /// <summary>
        /// Not reset by Clear, so the next run's dialog opens at the previously chosen folder.
        /// </summary>
        private string _lastSelectedPath;
        /// <summary>
        /// First KI table in the active source; assigned to every new lighting when present.
        /// </summary>
        private DbLtKiTable _defaultKi;
        /// <summary>
        /// Denominator of the progress percentage, counted once across all subfolders before
        /// processing starts.
        /// </summary>
        private int _totalFilesCount;
        private int _processedFilesCount;
        /// <summary>
        /// Folder whose files are being read; FillLightingParams and GetLamp take series, category,
        /// type, lamp construction and voltage from it, so ProcessFolder must set it before reading
        /// files.
        /// </summary>
        private LightingsFromIesFolderItem _currentFolder;

        /// <summary>
        /// Any exit (cancel in either dialog or an exception) still passes through finally, so the
        /// caches never carry over into the next run.
        /// </summary>
        public void SelectFolderAndImportLightings()
        {
            try
            {
                // Caching happens before the folder dialog, so a run the user cancels still reads
                // the database.
                InitDb();
                using var folderDlg = new FolderBrowserDialog();
                folderDlg.ShowNewFolderButton = false;
                folderDlg.Description = ElsLocalizationDictionary.ВыберитеПапкуСФайламиIes.GetLocalizedString();

                if (!string.IsNullOrEmpty(_lastSelectedPath))
                {
                    folderDlg.SelectedPath = _lastSelectedPath;
                }

                if (folderDlg.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) != DialogResult.OK)
                    return;
                _lastSelectedPath = folderDlg.SelectedPath;
                var rootFolder = GetFolderTree(folderDlg.SelectedPath);
                var window = new LightingsFromIesFolderTree();
                window.SetData(rootFolder);
                // A null result from the tree window counts as cancel, as does false.
                if (!window.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()).GetValueOrDefault())
                {
                    return;
                }

                // Counts .ies files in all nested folders, matching the files ProcessFolder will
                // visit.
                _totalFilesCount = System.IO.Directory.GetFiles(folderDlg.SelectedPath, "*.ies", SearchOption.AllDirectories).Length;

                // Maximum 100 because ProgressValue is set as a whole percentage.
                var progressShower = ProgressShowerCreator.CreateInstance(ElsLocalizationDictionary.ИмпортДанныхИзIesФайлов.GetLocalizedString(), 100);
                // Begin and end bracket all additions to each source as one batch; the null checks
                // skip a source InitDb did not find.
                _dbElLightingDataTypedSource?.DataObjects.BeginUpdate();
                _dbLampDataTypedSource?.DataObjects.BeginUpdate();

                using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Prisarix.Utils.Cursors.WaitCursor))
                {
                    progressShower.Start(
                        state =>
                        {
                            state.ProgressHeaderText = ElsLocalizationDictionary.ИмпортДанныхИзIesФайлов.GetLocalizedString();

                            ProcessFolder(rootFolder, state);
                            foreach (var child in rootFolder.Children)
                            {
                                ProcessFolder(child as LightingsFromIesFolderItem, state);
                            }
                        }                         
                        );
                }

                _dbElLightingDataTypedSource?.DataObjects.EndUpdate();
                _dbLampDataTypedSource?.DataObjects.EndUpdate();
            }
            finally
            {
                Clear();
            }

        }

        /// <summary>
        /// Resets every per-run field except _lastSelectedPath.
        /// </summary>
        private void Clear()
        {
            _currentFolder = null;
            _dbElLightingDataTypedSource = null;
            _dbLampDataTypedSource = null;
            _dbElLamps.Clear();
            _dbElLightings.Clear();
            _defaultKi = null;
            _totalFilesCount = 0;
            _processedFilesCount = 0;
        }

        /// <summary>
        /// Returns early with all sources left null when there is no database or active source,
        /// which makes later file processing add nothing.
        /// </summary>
        private void InitDb()
        {
            //Кэширование данных в истоник для активного сета
            var cachingDataBase = AddIn.DataBase;
            if (cachingDataBase == null)
                return;

            var dataSource = AddIn.GetActiveSource(typeof(DbElLighting).Assembly);
            if (dataSource == null)
                return;

            IDataTypedSource kiTypedSource = null;
            // Picks the typed sources for the three data types; the loop stops early once all
            // three are found.
            foreach (var typedSource in dataSource.DataTypedSources)
            {
                if (typedSource.DataType.Type == typeof(DbLtKiTable))
                {
                    kiTypedSource = typedSource;
                    if (_dbElLightingDataTypedSource != null && _dbLampDataTypedSource != null)
                        break;
                }
                if (typedSource.DataType.Type == typeof(DbElLighting))
                {
                    _dbElLightingDataTypedSource = typedSource;
                    if (_dbLampDataTypedSource != null && kiTypedSource != null)
                        break;
                }
                if (typedSource.DataType.Type == typeof(ElLamp))
                {
                    _dbLampDataTypedSource = typedSource;
                    if (_dbElLightingDataTypedSource != null && kiTypedSource != null)
                        break;

                }
            }

            if (_dbLampDataTypedSource != null)
            {
                foreach (var dbObject in _dbLampDataTypedSource.DataObjects)
                {
                    var lamp = dbObject.Object as ElLamp;
                    if (lamp == null)
                        continue;

                    // When several objects share a DbName, the first one met is the one kept.
                    if (!_dbElLamps.ContainsKey(lamp.DbName))
                        _dbElLamps[lamp.DbName] = lamp;
                }
            }

            if (_dbElLightingDataTypedSource != null)
            {
                foreach (var dbObject in _dbElLightingDataTypedSource.DataObjects)
                {
                    var lighting = dbObject.Object as DbElLighting;
                    if (lighting == null)
                        continue;

                    if (!_dbElLightings.ContainsKey(lighting.DbName))
                        _dbElLightings[lighting.DbName] = lighting;
                }
            }

            if (kiTypedSource != null)
            {
                var lightDataObject = kiTypedSource.DataObjects;
                // The pattern checks for null and a positive Count before index 0 is read.
                if (lightDataObject is { Count: > 0 })
                {
                    _defaultKi = kiTypedSource.DataObjects[0].Object as DbLtKiTable;
                }
            }
        }

        /// <summary>
        /// Depth-first walk: settings are saved before import, so edits made in the tree window
        /// persist even if files fail, and each folder's files are read with that folder set as
        /// current.
        /// </summary>
        private void ProcessFolder(LightingsFromIesFolderItem folder, IProgressState state)
        {
            if (folder == null)
                return;

            folder.Save();

            _currentFolder = folder;
            ReadIesFilesFromFolder(state);

            foreach (var child in folder.Children)
            {
                ProcessFolder(child as LightingsFromIesFolderItem, state);
            }
        }

        /// <summary>
        /// Returns null for a missing path. A saved config is reused, with Path overwritten by the
        /// real location and Children cleared, because children are always rebuilt from
        /// subdirectories on disk. A config that cannot be loaded is logged and replaced by a fresh
        /// item.
        /// </summary>
        private LightingsFromIesFolderItem GetFolderTree(string folderName)
        {
            if (!Directory.Exists(folderName))
                return null;

            LightingsFromIesFolderItem folderItem;
            string configPath = LightingsFromIesFolderItem.GetConfigPath(folderName);
            if (File.Exists(configPath))
            {
                try
                {
                    folderItem = ItemSerializer.Serializer.Load(configPath) as LightingsFromIesFolderItem;
                    if (folderItem == null)
                    {
                        folderItem = new LightingsFromIesFolderItem(folderName);
                    }
                    else
                    {
                        folderItem.Path = folderName;
                    }

                    folderItem.Children.Clear();
                }
                catch (Exception ex)
                {
                    folderItem = new LightingsFromIesFolderItem(folderName);
                    ExceptionLogger.Log(ex);
                }
            }
            else
            {
                folderItem = new LightingsFromIesFolderItem(folderName);
            }

            foreach (var dir in Directory.EnumerateDirectories(folderName))
            {
                folderItem.Children.Add(GetFolderTree(dir));
            }

            return folderItem;
        }

        /// <summary>
        /// Reads only the current folder's top level, since subfolders come through ProcessFolder's
        /// recursion.
        /// </summary>
        private void ReadIesFilesFromFolder(IProgressState state)
        {
            var folderName = _currentFolder.Path;
            if (!Directory.Exists(folderName))
                return;

            foreach (var file in Directory.EnumerateFiles(folderName, "*.ies"))
            {
                try
                {
                    ProcessIesFile(file);
                }
                catch (Exception ex)
                {
                    // A failing file is logged and skipped so the remaining files still import.
                    ExceptionLogger.Log(ex);
                }
                finally
                {
                    // Runs in finally so failed files also advance progress; the guard keeps the
                    // count from passing the total. Example: 3 of 8 files gives (int)(3/8*100) =
                    // 37.
                    if (_processedFilesCount < _totalFilesCount)
                    {
                        _processedFilesCount++;
                        state.ProgressText = string.Format(ElsLocalizationDictionary.Обработано_0_ФайловИз_1_.GetLocalizedString(),
                            _processedFilesCount, _totalFilesCount);
                        state.ProgressValue = (int)((double)_processedFilesCount / (double)_totalFilesCount * 100.0);
                    }
                }
            }
        }

        /// <summary>
        /// Files vanished since enumeration are skipped, and nothing is parsed when there is no
        /// lighting source to add to.
        /// </summary>
        private void ProcessIesFile(string iesFile)
        {
            if (!File.Exists(iesFile))
                return;

            //Проверка добавления в папку
            if (_dbElLightingDataTypedSource == null)
                return;

            // Read with the system default encoding; the full text is later stored on the lighting
            // as CurvePmContent.
            var text = File.ReadAllText(iesFile, System.Text.Encoding.Default);
            var dir = new IesLoader().Parse(text) as IesResult;
            if (dir == null)
                return;

            if (dir.IsValid())
            {
                CreateDbLighting(iesFile, text, dir);
            }
        }

        /// <summary>
        /// The name comes from LUMCAT, or from LUMINAIRE when LUMCAT is blank. LUMINAIRE is looked
        /// up either way, so its value always becomes the description. With neither key the file is
        /// skipped, and a name already cached is skipped without updating the stored object.
        /// </summary>
        private void CreateDbLighting(string iesFile, string curvePmContent, IesResult iesResult)
        {
            iesResult.Info.TryGetValue("LUMCAT", out var lightName);

            if (iesResult.Info.TryGetValue("LUMINAIRE", out var utilityName) &&
                string.IsNullOrWhiteSpace(lightName))
            {
                lightName = utilityName;
            }

            if (lightName == null)
                return;

            var dbElLighting = GetLightingSameNameFromDb(lightName);
            if (dbElLighting != null)
                return;

            dbElLighting = _dbElLightingDataTypedSource.AddNewDataObject().Object as DbElLighting;
            if (dbElLighting == null)
                return;

            // Registered before filling, so later files with the same name in this run are
            // skipped.
            _dbElLightings[lightName] = dbElLighting;

            dbElLighting.DbName = lightName;
            dbElLighting.DbDescription = utilityName;

            FillLightingParams(iesResult, dbElLighting, iesFile, curvePmContent);

            _dbElLightingDataTypedSource.SaveObject(dbElLighting, dbElLighting.DbId, true);
        }

        /// <summary>
        /// OTHER is appended to the description with no separator.
        /// </summary>
        private void FillLightingParams(IesResult iesResult, DbElLighting dbElLighting, string iesFile, string curvePmContent)
        {
            if (iesResult.Info.TryGetValue("MANUFAC", out var manufacturer))
            {
                dbElLighting.Manufacturer = manufacturer;
            }

            if (iesResult.Info.TryGetValue("OTHER", out var other))
            {
                dbElLighting.DbDescription += other;
            }

            dbElLighting.Lamp = GetLamp(iesResult);
            dbElLighting.LampCount = iesResult.Parameters.LampsNumber;
            // Total flux: with 0 lamps the rated lumens are used as is; 2 lamps of 1000 lm give
            // 2000.
            dbElLighting.LightFlux =
                iesResult.Parameters.LampsNumber == 0
                    ? iesResult.Parameters.InitialRatedLumens
                    : iesResult.Parameters.InitialRatedLumens * iesResult.Parameters.LampsNumber;

            dbElLighting.DbNominalPower = iesResult.Parameters.Power;

            // Dimensions become millimetres: 2 ft gives 2 * 304.8 = 609.6, and 0.6 m gives 600.
            var multiplier = iesResult.Parameters.UnitType == UnitType.Feet ? _metersInFoot * 1000 : 1000;

            if (iesResult.Parameters.Width > 0)
            {
                dbElLighting.Width = iesResult.Parameters.Width * multiplier;
                dbElLighting.Height = iesResult.Parameters.Height * multiplier;
                dbElLighting.LightLength = iesResult.Parameters.Length * multiplier;
            }
            else
            {
                // When width is zero or negative, its absolute value becomes both Width and
                // LightLength, and height is taken as an absolute value.
                dbElLighting.Width = -iesResult.Parameters.Width * multiplier;
                dbElLighting.Height = Math.Abs(iesResult.Parameters.Height) * multiplier;
                dbElLighting.LightLength = -iesResult.Parameters.Width * multiplier;
            }

            // Keeps the source file path alongside its full text.
            dbElLighting.KccFileName = iesFile;

            dbElLighting.CurvePmContent = curvePmContent;

            if (_defaultKi != null)
            {
                dbElLighting.KiTable = _defaultKi;
            }

            dbElLighting.DbSeries = _currentFolder.LightingSerie;
            dbElLighting.UserCategory = _currentFolder.LightingCategory;
            dbElLighting.DbLighting = _currentFolder.LightingType;
            dbElLighting.LampExistance = _currentFolder.LampExistance;
            dbElLighting.Voltage = _currentFolder.NominalVoltage;
        }

        /// <summary>
        /// Returns null without a lamp source. The name comes from LAMPCAT, or from LAMP when
        /// LAMPCAT is blank, and a cached lamp with that name is reused. Otherwise a new lamp is
        /// created; an unnamed one is not cached, so each file without a lamp name creates a
        /// separate lamp.
        /// </summary>
        private ElLamp GetLamp(IesResult iesResult)
        {
            if (_dbLampDataTypedSource == null)
                return null;

            iesResult.Info.TryGetValue("LAMPCAT", out var name);
            
            if (iesResult.Info.TryGetValue("LAMP", out var lamp) && string.IsNullOrWhiteSpace(name))
            {
                name = lamp;
            }

            ElLamp elLamp = null;

            if(!string.IsNullOrWhiteSpace(name))
            {
                elLamp = GetLampSameNameFromDb(name);
            }

            if (elLamp != null)
                return elLamp;

            elLamp = _dbLampDataTypedSource.AddNewDataObject().Object as ElLamp;
            if (elLamp == null)
                return null;

            if (!string.IsNullOrWhiteSpace(name))
            {
                _dbElLamps[name] = elLamp;
                elLamp.DbName = name;
            }

            if (lamp != null)
            {
                elLamp.DbDescription = lamp;
            }

            elLamp.LampsType = _currentFolder.LightingType;
            elLamp.Voltage = _currentFolder.NominalVoltage;

            // Per-lamp values need a positive lamp count: 37 W over 3 lamps gives
            // Math.Round(12.333, 2) = 12.33.
            if (iesResult.Parameters.LampsNumber > 0)
            {
                elLamp.LightFlux = iesResult.Parameters.InitialRatedLumens;
                elLamp.Power = Math.Round(iesResult.Parameters.Power / iesResult.Parameters.LampsNumber, 2);
            }

            _dbLampDataTypedSource.SaveObject(elLamp, elLamp.DbId, true);
            return elLamp;
        }

        /// <summary>
        /// Returns null when the name is not cached.
        /// </summary>
        private ElLamp GetLampSameNameFromDb(string lampName)
        {
            _dbElLamps.TryGetValue(lampName, out var elLamp);
            return elLamp;
        }

        /// <summary>
        /// Returns null when the name is not cached.
        /// </summary>
        private DbElLighting GetLightingSameNameFromDb(string lightingName)
        {
            _dbElLightings.TryGetValue(lightingName, out var dbElLighting);
            return dbElLighting;
        }
    }
}
