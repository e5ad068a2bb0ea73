/*
 * Builds a specification report from a set of candidate objects. Build checks the template path
 * and keeps only the root objects whose type fits a table of the root schema. It then adds
 * whatever the optional collector returns and the explicit add list, and passes the combined set
 * to DocBuilder with the document filter given to the constructor. IsRootObject caches its answer
 * for each type in two lists, and Build clears both lists at the start of every call.
 */
#region using

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.Kit;
using Prisarix.Kit.Doc_Core;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Studio.DocCore;
using Prisarix.CAE.Localization;
using Prisarix.Studio.Localization;

#endregion

namespace Prisarix.CAE;

public sealed class SpecTableBuilder
{
    #region поля

    private DocSchema? _docSchema;
    private readonly IDocumentObjectsFilter _documentObjectsFilter;
    private readonly IMarkersFiltersInfo _filtersInfo;

    /// <summary>
    /// Caches of types already judged to be root or non-root, so each type is matched against the
    /// schema tables only once per Build.
    /// </summary>
    private List<Type> _trueTypes = new List<Type>();
    private List<Type> _falseTypes = new List<Type>();

    #endregion

    #region конструктор

    public SpecTableBuilder(IDocumentObjectsFilter documentObjectsFilter, IMarkersFiltersInfo filtersInfo)
    {
        Guard.ThrowIf.Argument.IsNull(filtersInfo, nameof(filtersInfo));
        Guard.ThrowIf.Argument.IsNull(documentObjectsFilter, nameof(documentObjectsFilter));
        _documentObjectsFilter = documentObjectsFilter;
        _filtersInfo = filtersInfo;
    }

    #endregion

    #region методы

    public DocReport Build(IAcadNet net,
        HashSet<IDbSpecificationObject> rootObjects,
        IReadOnlyList<IDbSpecificationObject> addList,
        IExtraObjectCollector? collector,
        string specPattern,
        string documentType)
    {
        // A null or empty path gets its own ArgumentException. A non-empty path that does not
        // exist gets FileNotFoundException instead.
        if (string.IsNullOrEmpty(specPattern))
        {
            throw new ArgumentException(StudioKitLocalizationDictionary.ПутьКФайлуТаблицыНеОпределен.GetLocalizedString());
        }

        if (!File.Exists(specPattern))
        {
            throw new FileNotFoundException(string.Format(
                CaeProjectLocalizationDictionary.НеНайденШаблон___0__.GetLocalizedString(), specPattern));
        }

        // The caches are cleared here because the root schema is fetched again below, and an
        // answer cached against an earlier schema must not be reused.
        _trueTypes = new List<Type>();
        _falseTypes = new List<Type>();

        HashSet<IDbSpecificationObject> resultObjects = new HashSet<IDbSpecificationObject>();
        // This is the root schema that Specification.CreateSchema builds with the caller's root
        // attribute type, looked up by its shared name.
        _docSchema = DocSchema.GetSchema(Specification.SpecSchemaRootName); // для спецификации

        _docSchema.ChildProvider = new DbSpecificationChildProvider(_filtersInfo);
        // The set removes duplicates, so an object that is both a root and in addList or the
        // collector result appears once.
        resultObjects.UnionWith(rootObjects.Where(r => IsRootObject(r.GetType())));

        if (collector is not null)
        {
            // The collector gets both the unfiltered roots and the already filtered set, and its
            // result is merged in without a type check.
            HashSet<IDbSpecificationObject> extraObjects = collector.CollectObjects(net, rootObjects, resultObjects, _filtersInfo);
            resultObjects.UnionWith(extraObjects);
        }

        // Objects from addList bypass the root-type check entirely.
        resultObjects.UnionWith(addList);

        DocBuilder builder = new DocBuilder(_documentObjectsFilter);
        DocPattern? pattern = DocPattern.Load(specPattern);
        if (pattern?.DocSchema is not null)
        {
            pattern.DocSchema.ChildProvider = new DbSpecificationChildProvider(_filtersInfo);
        }

        // The set is copied into a list, so the object order follows HashSet enumeration and not
        // the order of the inputs.
        return builder.BuildDocument(new List<IDbSpecificationObject>(resultObjects), specPattern, documentType);
    }

    /// <summary>
    /// A type counts as root when some table type of the schema is assignable from it, so
    /// subclasses of a table type match too. When no schema is set it returns false and caches
    /// nothing.
    /// </summary>
    private bool IsRootObject(Type type)
    {
        if (_trueTypes.Contains(type))
        {
            return true;
        }

        if (_falseTypes.Contains(type))
        {
            return false;
        }

        if (_docSchema is not null)
        {
            foreach (DocSchemaTable schemaTable in _docSchema.SchemaTables)
            {
                if (schemaTable.TableType.IsAssignableFrom(type))
                {
                    _trueTypes.Add(type);
                    return true;
                }
            }

            // A type is cached as non-root only after every table has been checked without a
            // match.
            _falseTypes.Add(type);
        }

        return false;
    }
    #endregion
}
