/*
 * Imports a model into a Revit document and keeps repeated imports in step through a stored map
 * from model global ids to Revit element ids. Execute loads the link record and picks this model's
 * sub-map. It then dissolves the previous group, suffixes family names with the version, makes
 * sure families exist and makes global ids unique. Next it runs the element and connector
 * creators, groups what they produced, deletes mapped elements not produced this run and saves the
 * map. Each stage has its own transaction, and later stages rely on names, ids and the sub-map
 * filled by earlier ones. Elements whose family could not be built collect in _failedElements and
 * are reported at the end.
 */
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Extensions;
using Prisarix.IdConformity;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RbimExchange.Import.FamilyFactory;
using Prisarix.RbimExchange.Import.ProgressWindow;
using Prisarix.RbimExchange.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Prisarix.RbimExchange.Import
{
    public sealed class ImportService
    {
        /// <summary>
        /// Если один из элементов не может быть создан, то мы продолжаем создавать остальные.
        /// Эти элементы следует записать, и вывести информацию о них пользователю в конце импорта
        /// </summary>
        private readonly List<Element> _failedElements = new List<Element>();
        private readonly ElementCreator _elementCreator;
        private readonly ConnectorCreator _connectorCreator;
        private readonly IPointBasedFamilyFactory _pointBasedFamilyFactory;
        private readonly ICurveBasedFamilyFactory _curveBasedFamilyFactory;
        /// <summary>
        /// Appended to every family and connector name, so lookups and .rfa file names are
        /// version-specific.
        /// </summary>
        private readonly string _revitVersion;

        public ImportService(ElementCreator elementCreator, ConnectorCreator connectorCreator,
                             IPointBasedFamilyFactory pointBasedFamilyFactory, ICurveBasedFamilyFactory curveBasedFamilyFactory,
                             string revitVersion)
        {
            Guard.ThrowIf.Argument.IsNull(elementCreator, nameof(elementCreator));
            Guard.ThrowIf.Argument.IsNull(connectorCreator, nameof(connectorCreator));
            Guard.ThrowIf.Argument.IsNull(pointBasedFamilyFactory, nameof(pointBasedFamilyFactory));
            Guard.ThrowIf.Argument.IsNull(curveBasedFamilyFactory, nameof(curveBasedFamilyFactory));
            Guard.ThrowIf.Argument.IsNull(revitVersion, nameof(revitVersion));

            _elementCreator = elementCreator;
            _connectorCreator = connectorCreator;
            _pointBasedFamilyFactory = pointBasedFamilyFactory;
            _curveBasedFamilyFactory = curveBasedFamilyFactory;
            _revitVersion = revitVersion;
        }

        /// <summary>
        /// The token only ends the family-creation loops early; Execute itself still runs every
        /// later stage and passes the token on to the creators.
        /// </summary>
        public void Execute(Model model, IRevitDocument document, ProgressWindowViewModel progressWindowViewModel,
                            CancellationToken token, string familiesPath)
        {
            Guard.ThrowIf.Argument.IsNull(model, nameof(model));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(progressWindowViewModel, nameof(progressWindowViewModel));
            Guard.ThrowIf.Argument.IsNull(familiesPath, nameof(familiesPath));

            var psLinkService = new PsLinkService();
            var psLink = psLinkService.Load(document);

            // Кэш словаря соответствий
            var idConformityCache = psLink.IdConformityCaches
                                    ?? new Dictionary<string,
                                        Dictionary<string, List<RevitElementId>>>();

            // The outer key is model.Id and the inner key is a global id string. A new sub-map is
            // added to the outer dictionary as the same object, so edits made later through
            // childIdConformityCache are part of what gets saved.
            Dictionary<string, List<RevitElementId>> childIdConformityCache;

            if (!idConformityCache.TryGetValue(model.Id, out childIdConformityCache))
            {
                childIdConformityCache = new Dictionary<string, List<RevitElementId>>();
                idConformityCache.Add(model.Id, childIdConformityCache);
            }

            // The earlier import's group is dissolved so its members can be reused or deleted one
            // by one and regrouped with this run's result; if the stored id no longer resolves to
            // a group, the null check skips the ungroup.
            if (psLink.GroupId != null)
            {
                var group = document.GetGroup(psLink.GroupId);

                using (var transaction = document.CreateTransaction(Strings.РазбитиеГруппы))
                {
                    transaction.Start();

                    group?.UngroupMembers();

                    transaction.Commit();
                }
            }

            // Must run before CreateFamilies, because families are looked up and loaded by the
            // suffixed name. For example, "Pump" with version "2020" becomes "Pump_2020", read
            // from Pump_2020.rfa. The passed model is changed in place.
            UpdateFamiliesNames(model);

            CreateFamilies(progressWindowViewModel, document, token, model, familiesPath);

            // Restarts the progress bar for the creation stage, with one step per element plus one
            // per connector.
            RefreshProgressWindowViewModel(progressWindowViewModel, Strings.ИмпортИзИнженерногоBim_а, (model.Elements.Count + model.Connectors.Count));

            // Global id strings key the sub-map, so duplicates have to be renumbered before any
            // creator writes entries.
            CreateUniqueIds(model);

            var fullIds = new List<string>();

            using (var transaction = document.CreateTransaction(Strings.СозданиеЭлемента))
            {
                transaction.AddDeleteWarningFailurePreprocesor(new[]
                {
                    document.Application.BuiltInFailures.InaccurateCurveBasedFamily,
                    document.Application.BuiltInFailures.InaccurateReferencePlane,
                    document.Application.BuiltInFailures.DuplicateInstances
                }, true);

                transaction.Start();

                // fullIds collects the global id strings returned by both creators; the grouping
                // step below requires each of them to be a key in childIdConformityCache, or the
                // indexer throws.
                fullIds.AddRange(_elementCreator.Create(document, model, progressWindowViewModel, token, familiesPath, childIdConformityCache));
                fullIds.AddRange(_connectorCreator.Create(document, model, progressWindowViewModel, token, familiesPath, childIdConformityCache));

                transaction.Commit();
            }

            using (var transaction = document.CreateTransaction(Strings.ПостроениеГруппы))
            {
                transaction.Start();

                var totalItemIds = new List<RevitElementId>();

                foreach (var fullId in fullIds)
                {
                    totalItemIds.AddRange(childIdConformityCache[fullId]);
                }

                // A group is only created when at least one Revit id was produced, and its id
                // replaces the stored GroupId.
                if (totalItemIds.Any())
                {
                    var group = document.Create.CreateGroup(totalItemIds);
                    psLink.GroupId = group.Id;
                }

                transaction.Commit();
            }

            // Runs after grouping and deletes every mapped entry whose id is not in fullIds. These
            // are elements from an earlier import of this model that are missing from the current
            // run.
            RemoveElements(document, fullIds, childIdConformityCache);

            using (var transaction = document.CreateTransaction(Strings.СохранениеСловаряСоответствийИдентификаторов))
            {
                transaction.Start();

                // RemoveElements already pruned the sub-map, and that sub-map lives inside
                // idConformityCache, so the saved map only holds entries for this run.
                psLink.IdConformityCaches = idConformityCache;
                psLinkService.Save(document, psLink);

                transaction.Commit();
            }

            // The list is cleared after the dialog so a later Execute on the same instance does
            // not report old failures again.
            if (!_failedElements.IsEmpty())
            {
                var errorMessageBuilder = GenerateErrorMessage();

                document.Application.ShowTaskDialog(Strings.Ошибка, errorMessageBuilder.ToString());

                _failedElements.Clear();
            }
        }

        /// <summary>
        /// Builds a header, then one line per failed element with its suffixed family name and
        /// position, then a closing hint about geometry complexity.
        /// </summary>
        private StringBuilder GenerateErrorMessage()
        {
            var sb = new StringBuilder();
            sb.AppendLine(Strings.НеБылиИмпортированыСледующиеЭлементы);
            sb.AppendLine();

            foreach (var element in _failedElements)
            {
                sb.AppendLine(string.Format(Strings.ИмяСемейства_0_ПозицияЭлемента_1, element.FamilyName, GetStringRepresentation(element.Position)));
            }

            sb.AppendLine();
            sb.AppendLine(Strings.ИмпортМогБытьНеВыполненИзЗаВысокойСложностиГеометрииЭлементаЛибоВRevitБылПереданНеПолныйМассивГранейЭлемента);

            return sb;
        }

        /// <summary>
        /// Converts each coordinate to millimetres with four decimals, e.g. "X: 1500.0000; Y:
        /// 0.0000; Z: 250.5000", using the current culture's decimal separator.
        /// </summary>
        private string GetStringRepresentation(Geometry.Objects.Position3D position)
            => $"X: {position.X.GetValueInMm().Value:F4}; Y: {position.Y.GetValueInMm().Value:F4}; Z: {position.Z.GetValueInMm().Value:F4}";

        /// <summary>
        /// Deletes entries by set difference. For example, cache keys {A, B, C} and fullIds {A, C}
        /// leave {B}, so B's Revit elements are deleted and B is removed from the map, all in one
        /// transaction.
        /// </summary>
        private static void RemoveElements(IRevitDocument document, IEnumerable<string> fullIds,
                                           Dictionary<string, List<RevitElementId>> idConformityCache)
        {
            var ids = new HashSet<string>();

            foreach (var id in idConformityCache.Keys)
            {
                ids.Add(id);
            }

            fullIds.ForEach(id => ids.Remove(id));

            using (var transaction = document.CreateTransaction(Strings.УдалениеОбъектов))
            {
                transaction.Start();

                foreach (var id in ids)
                {
                    if (idConformityCache.TryGetValue(id, out var elementIds))
                    {
                        elementIds.ForEach(document.Delete);
                        idConformityCache.Remove(id);
                    }
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Makes sure one family exists per distinct name, using the first member of each name
        /// group as the template. For elements, a failed point-based build is recorded; connector
        /// families go to the curve-based factory without a result check.
        /// </summary>
        private void CreateFamilies(
            ProgressWindowViewModel progressWindowViewModel,
            IRevitDocument revitDocument,
            CancellationToken token,
            Model model, string familiesPath)
        {
            var elementsGroupsByFamilyName = model.Elements.GroupBy(element => element.FamilyName).ToList();
            var connectorsGroupsByFamilyName = model.Connectors.GroupBy(element => element.Name).ToList();

            RefreshProgressWindowViewModel(progressWindowViewModel, Strings.СозданиеСемейств, (elementsGroupsByFamilyName.Count + connectorsGroupsByFamilyName.Count));

            foreach (var elementGroup in elementsGroupsByFamilyName)
            {
                // Breaking here also ends the connector loop, whose own check returns at its first
                // group.
                if (token.IsCancellationRequested)
                {
                    break;
                }

                var element = elementGroup.First();
                // The indices point into model.GraphicObjects; the sequence is only enumerated if
                // the factory is called.
                var graphicObjects = element.GraphicIndices.Select(index => model.GraphicObjects[index]);

                var orLoadFamily = GetOrLoadFamily(element.FamilyName, revitDocument, familiesPath);

                // Short-circuit: the point-based factory runs only when the family is neither in
                // the document nor in a .rfa file.
                if (orLoadFamily == null
                    && !_pointBasedFamilyFactory.TryCreateFamily(revitDocument,
                                                                 graphicObjects.ToList(),
                                                                 element,
                                                                 element.FamilyName,
                                                                 familiesPath,
                                                                 out _))
                {
                    // Only the group's first element is recorded, so the report shows one position
                    // per failed family.
                    _failedElements.Add(element);
                }

                progressWindowViewModel.Value++;
            }

            foreach (var connectorGroup in connectorsGroupsByFamilyName)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                var element = connectorGroup.First();
                var graphicObjects = element.ProfileIndices.Select(index => model.ProfileObjects[index]);

                if (GetOrLoadFamily(element.Name, revitDocument, familiesPath) == null)
                {
                    _curveBasedFamilyFactory.CreateFamily(revitDocument,
                                                          graphicObjects.ToList(),
                                                          element,
                                                          element.Name, familiesPath);
                }

                progressWindowViewModel.Value++;
            }
        }

        /// <summary>
        /// Checks the document first and then familyPath combined with familyName plus ".rfa". It
        /// returns null when neither exists and does not create anything itself.
        /// </summary>
        private static IRevitFamily GetOrLoadFamily(string familyName, IRevitDocument document, string familyPath)
        {
            var path = OS.PathCombiner.Combine(familyPath, familyName + ".rfa");

            var family = document.GetFamily(familyName);

            if (family == null && File.Exists(path))
            {
                family = document.LoadFamily(path);
            }

            return family;
        }

        /// <summary>
        /// Called at the start of each stage so the bar restarts from zero with a determinate
        /// range.
        /// </summary>
        private static void RefreshProgressWindowViewModel(ProgressWindowViewModel progressWindowViewModel,
                                                    string message,
                                                    int maxValue)
        {
            progressWindowViewModel.Message = message;
            progressWindowViewModel.MinValue = 0;
            progressWindowViewModel.MaxValue = maxValue;
            progressWindowViewModel.Value = 0;
            progressWindowViewModel.IsIndeterminate = false;
        }

        private void UpdateFamiliesNames(Model model)
        {
            model.Elements.ForEach(element => element.FamilyName = element.FamilyName + "_" + _revitVersion);
            model.Connectors.ForEach(connector => connector.Name = connector.Name + "_" + _revitVersion);
        }

        /// Вместо того чтобы останавливать программу, если идентификаторы одинаковые,
        /// присваивается бандл-номер.
        private static void CreateUniqueIds(Model model)
        {
            // Connectors and elements share one counter per original id, and connectors are
            // visited first. The first holder keeps its id, and each later one gets an id built
            // from the original and its counter. For example, three objects with id G end up as G,
            // (G, 1) and (G, 2). The keys stay the original ids, because the lookup happens before
            // GlobalId is replaced.
            var ids = new Dictionary<EBimGlobalId, int>();

            foreach (var connector in model.Connectors)
            {
                if (ids.TryGetValue(connector.GlobalId, out var value))
                {
                    value++;
                    ids[connector.GlobalId] = value;
                    connector.GlobalId = new EBimGlobalId(connector.GlobalId, value);
                }
                else
                {
                    ids.Add(connector.GlobalId, 0);
                }
            }

            foreach (var element in model.Elements)
            {
                if (ids.TryGetValue(element.GlobalId, out var value))
                {
                    value++;
                    ids[element.GlobalId] = value;
                    element.GlobalId = new EBimGlobalId(element.GlobalId, value);
                }
                else
                {
                    ids.Add(element.GlobalId, 0);
                }
            }
        }
    }
}
