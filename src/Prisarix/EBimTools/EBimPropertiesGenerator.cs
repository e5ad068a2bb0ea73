/*
 * Turns an object's string properties into EBim properties. Properties whose display name starts
 * with "DEBUG" are left out, and forbidden characters in names are replaced by spaces. A property
 * is marked fixed when its category does not start with the localized project prefix.
 */
using Prisarix.Acad.ObjectsStuff.PropertiesGenerator;
using Prisarix.EBimSerializer.Serialize;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Acad.ObjectsStuff;

namespace Prisarix.EBimTools;

[Component]
public sealed class EBimPropertiesGenerator : IEBimPropertyGenerator
{
    private readonly IAcadObjectStringPropertiesGenerator _propertiesGenerator;

    public EBimPropertiesGenerator(IAcadObjectStringPropertiesGenerator propertiesGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(propertiesGenerator, nameof(propertiesGenerator));
        _propertiesGenerator = propertiesGenerator;
    }

    public IReadOnlyList<PropertyInfo> CreateEBimProperties(object obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
        IReadOnlyList<StringPropertyData> stringProperties = _propertiesGenerator.GetProperties<StringPropertyData>(obj);

        // The localized prefix is read once per call and passed to every conversion.
        string dbPrefix = DataBaseLocalizationDictionary.PROJECT.GetLocalizedString();

        return stringProperties.Where(property => !property.DisplayName.StartsWith("DEBUG")).Select(property => ConvertToEBimProperty(property, dbPrefix)).ToList();
    }

    private static PropertyInfo ConvertToEBimProperty(StringPropertyData propertyData, string prefix)
    {
        // A category beginning with the project prefix gives false; any other category gives true.
        bool fix = !propertyData.Category.StartsWith(prefix);
        string parameterName = propertyData.DisplayName;
        // Each forbidden entry in a name becomes a space, so two names that differ only in
        // forbidden characters can end up equal.
        EBimConstants.ForbiddenChars.ForEach(c => parameterName = parameterName.Replace(c, " "));
        return new PropertyInfo(parameterName, fix, propertyData.Value);
    }
}
