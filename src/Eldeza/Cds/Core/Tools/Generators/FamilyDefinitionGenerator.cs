/*
 * Generates one C# source file per family description in a repository. Each file is a sealed class
 * deriving from FamilyDefinitionBase, built by filling [%...%] placeholders in a text template.
 * Every generated class is also registered as a property in one of two aggregator classes, one for
 * predefined families and one for custom ones. GenerateFamilyDefinitions drives the run: it
 * optionally records definition ids already compiled into loaded assemblies, refuses a non-empty
 * output directory, then hands each description to GenerateAndSaveOneDefinition. That method fills
 * the template, writes the file into a Predefined or Custom subfolder and registers the class with
 * the matching CommonFamiliesFile. Both aggregator files are written last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Cds;
using Evos.Api.Model.Output;
using Eldeza.Api.Model.Utils;
using Evos.CommonValueObjects;

using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;

using JetBrains.Annotations;
using Prisarix.Common.Extensions;

namespace Eldeza.Cds.Core.Tools.Generators;

[Localizable(false)]
public sealed class FamilyDefinitionGenerator : IFamilyDefinitionGenerator
{
    /// <summary>
    /// With these values, predefined families get the namespace
    /// Eldeza.Api.Common.Families.OutputCs.Predefined and the aggregator class
    /// CommonFamiliesPredefined, and custom families get the .Custom and CommonFamiliesCustom
    /// counterparts. SkipExistingDefinitionsByGuid is false, so no assemblies are scanned.
    /// </summary>
    private readonly FamilyDefinitionGeneratorConfig _config = new()
    {
        DefaultNamespace = "Eldeza.Api.Common.Families.OutputCs",

        CustomFamilyNamespaceSuffix = ".Custom",
        PredefinedFamilyNamespaceSuffix = ".Predefined",
        CustomFamiliesClassName = "CommonFamilies",

        UseTypeNamesForPredefinedFamilies = true,
        UseIdsAsNamesForPredefineFamilyProperties = true,

        SkipExistingDefinitionsByGuid = false,
    };

    /// <summary>
    /// Class names get the Definition suffix, which RemoveSuffix strips again to name the
    /// aggregator property.
    /// </summary>
    private readonly ValidNameGeneratorConfig _classNameGeneratorConfig = new()
    {
        RemoveI = true,
        Suffix = "Definition",

        ThrowExceptionOnDuplicates = false,
    };

    private readonly ValidNameGeneratorConfig _propertyNameGeneratorConfig = new()
    {
        RemoveI = false,
        Suffix = "",

        ThrowExceptionOnDuplicates = false,
    };

    /// <summary>
    /// Filled only by FindExistingFamilyDefinitions. Any family whose facade id is in this set is
    /// skipped. The set is not cleared between runs on the same instance.
    /// </summary>
    private readonly HashSet<CdsFamilyId> _existingDefinitionIds = [];

    /// <inheritdoc/>
    public void GenerateFamilyDefinitions(IResultOutput output, IConcurrentRepository repository, string outputDirectory, string? pathToCommonFamiliesCs, IEnumerable<string> additionalAssembliesToLoad)
    {
        Guard.ThrowIf.Argument.IsNull(outputDirectory, nameof(outputDirectory));
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(output, nameof(output));

        // This runs before the output check, so the count below is reported even when generation
        // then stops.
        FindExistingFamilyDefinitions(additionalAssembliesToLoad);

        Console.WriteLine($"found {_existingDefinitionIds.Count} existing definitions");

        // A non-empty directory throws rather than mixing new files with earlier output.
        if (Directory.Exists(outputDirectory) && Directory.EnumerateFileSystemEntries(outputDirectory).Any())
        {
            throw new Exception("Output directory is not empty");
        }

        using var readConnection = repository.ReadConnection();

        var familyDescriptions = readConnection.FamilyDescriptions.ToList();
        Directory.CreateDirectory(outputDirectory);

        // One class name generator serves every family in the run, while a new property name
        // generator is created for each family.
        var classNameGenerator = new ValidNameGenerator(_classNameGeneratorConfig);


        // Both aggregators start from the same optional source file. A null or missing path leaves
        // each one empty, with the namespace and class name given here.
        var commonFamiliesFilePredefined = new CommonFamiliesFile(pathToCommonFamiliesCs, GetNameSpace(true), GetCommonFamiliesClassName(true));
        var commonFamiliesFileCustom = new CommonFamiliesFile(pathToCommonFamiliesCs, GetNameSpace(false), GetCommonFamiliesClassName(false));

        foreach (var familyDescription in familyDescriptions)
        {
            GenerateAndSaveOneDefinition(familyDescription, outputDirectory, classNameGenerator, commonFamiliesFilePredefined, commonFamiliesFileCustom);
        }

        // These are saved after the loop, so each file holds every family registered during this
        // run.
        commonFamiliesFilePredefined.SaveAs(Path.Combine(outputDirectory, $"{GetCommonFamiliesClassName(true)}.cs"));
        commonFamiliesFileCustom.SaveAs(Path.Combine(outputDirectory, $"{GetCommonFamiliesClassName(false)}.cs"));
    }

    private void FindExistingFamilyDefinitions(IEnumerable<string> additionalAssemblyPaths)
    {
        // With the configuration above, this returns at once and the id set stays empty.
        if (!_config.SkipExistingDefinitionsByGuid)
        {
            return;
        }

        // Loading into the default context makes these assemblies appear in the AppDomain listing
        // scanned next.
        foreach (var assemblyPath in additionalAssemblyPaths)
            AssemblyLoadContext.Default.LoadFromAssemblyPath(assemblyPath);

        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type[] types;

            // An assembly whose types cannot be loaded is skipped instead of ending the scan.
            try
            {
                types = assembly.GetTypes(); // this might fail because of the Predefined Facades problem
            }
            catch (Exception)
            {
                continue;
            }

            foreach (var type in types)
            {
                if (Attribute.GetCustomAttribute(type, typeof(FamilyDefinitionIdAttribute))
                    is not FamilyDefinitionIdAttribute familyDefinitionIdAttribute)
                {
                    continue;
                }

                _existingDefinitionIds.Add(familyDefinitionIdAttribute.DefinitionId);

                Console.WriteLine($"Found {type.FullName} [{familyDefinitionIdAttribute.DefinitionId.ToGuid()}]");

                // Only the direct base type is compared. A class that derives from
                // FamilyDefinitionBase through an intermediate class therefore also gets the
                // warning, though its id is still recorded.
                if (type.BaseType != typeof(FamilyDefinitionBase))
                {
                    Console.WriteLine(
                            $"   WARNING: {nameof(FamilyDefinitionIdAttribute)} should not be used on classes that do not inherit from {typeof(FamilyDefinitionBase).FullName} but is used on a descendant of {type.BaseType?.FullName ?? "[unknown type]"}");
                }
            }
        }
    }

    /// <summary>
    /// Drops a leading "I" from the family type name when RemoveI is set, then appends the suffix,
    /// so "IWall" becomes "WallDefinition". Only the first character is checked before removal.
    /// </summary>
    private string GeneratePrefefinedFamilyClassName(string name)
    {
        if (_classNameGeneratorConfig.RemoveI &&
            name.StartsWith("I", StringComparison.InvariantCulture))
        {
            name = name[1..];
        }

        return name + _classNameGeneratorConfig.Suffix;
    }

    /// <summary>
    /// The suffix for the family kind, without its leading dot and any control characters, becomes
    /// a subfolder. For example, ".Predefined" with class WallDefinition gives
    /// outputDirectory/Predefined/WallDefinition.cs. An empty or whitespace suffix puts the file
    /// directly in outputDirectory.
    /// </summary>
    private string GenerateFilePath(string outputDirectory, string className, bool isPredefined)
    {
        var classSpecificNamespaceSuffix =
            isPredefined ? _config.PredefinedFamilyNamespaceSuffix : _config.CustomFamilyNamespaceSuffix;

        classSpecificNamespaceSuffix = classSpecificNamespaceSuffix.TrimStart('.');
        classSpecificNamespaceSuffix = new string(classSpecificNamespaceSuffix.Where(c => !char.IsControl(c)).ToArray());

        var fileName = className + ".cs";

        if (!string.IsNullOrWhiteSpace(classSpecificNamespaceSuffix))
        {
            return Path.Combine(outputDirectory, classSpecificNamespaceSuffix, $"{className}.cs");
        }
        else
        {
            return Path.Combine(outputDirectory, fileName);
        }
    }

    private string GenerateOnePropertyDefinition(bool isPredefinedFamily,
                                                 IPropertyDescription property, UsingsGenerator usings,
                                                 ValidNameGenerator propertyNameGenerator, int indent,
                                                 bool isFirstProperty)
    {
        #region Local Functions

        // Returns 4*n spaces plus the base indent. The first line of the first property gets no
        // base indent, because the class template already places 8 spaces before the
        // [%properties%] placeholder.
        string Indent(int n, bool isFirstLine = false) { return new string(' ', 4 * n + (isFirstProperty && isFirstLine ? 0 : indent)); }

        #endregion

        // The constructor arguments in this template use fixed CRLF line breaks and 16 spaces,
        // independent of the indent parameter.
        var sb = new StringBuilder(Indent(0, true) + $"public ICdsPropertyDescription<[%PropertyType%]> [%PropertyCSharpName%] {{ get; }} = new CdsPropertyDescription<[%PropertyType%]>(\r\n                \"[%PropertyId%]\",\r\n                \"[%PropertyHumanName%]\",\r\n                \"[%PropertyCategoryName%]\",\r\n                \"[%PropertyClarification%]\"[%rangevalidvalues%]);");

        var valueType = property.ValueType;

        // we will still check whether there already is a using clause, although now this should basically never be false
        usings.AddType(valueType);

        // With this flag set, predefined families name their properties from the property id and
        // custom families from the human name. Either text goes through the generator to become a
        // valid identifier, and the human name is still emitted, escaped, as the description text.
        string usedPropertyName = _config.UseIdsAsNamesForPredefineFamilyProperties && isPredefinedFamily
            ? property.PropertyId.ToString()!
            : property.Name;

        sb.Replace("[%PropertyCSharpName%]", propertyNameGenerator.GenerateValidName(usedPropertyName));
        sb.Replace("[%PropertyType%]", valueType.GetCSharpTypeName());
        sb.Replace("[%PropertyHumanName%]", property.Name.Escape());
        sb.Replace("[%PropertyId%]", property.PropertyId.ToString());
        sb.Replace("[%PropertyCategoryName%]", property.CategoryName.Escape());
        sb.Replace("[%PropertyClarification%]", property.Clarification.Escape());

        // Only custom enum properties get an extra argument listing their allowed values as
        // escaped string literals, one per line at Indent(4). For other types the placeholder is
        // removed, so the call ends after the clarification.
        if (property.ValueType == typeof(CustomEnumValue))
        {
            var rangeValidValues =
                $",\r\n{Indent(2)}new List<string> {{\r\n{Indent(4)}{string.Join(",\r\n" + Indent(4), property.RangeValidValues.Select(x => $"\"{x.Escape()}\""))} }}";
            sb.Replace("[%rangevalidvalues%]", rangeValidValues);
        }
        else
        {
            sb.Replace("[%rangevalidvalues%]", "");
        }

        return sb.ToString();
    }


    /// <summary>
    /// Removes the suffix only when it matches at the end under ordinal comparison. For example,
    /// "WallDefinition" with "Definition" gives "Wall", and a name without the suffix is returned
    /// unchanged.
    /// </summary>
    private string RemoveSuffix(string stringWithSuffix, string suffix)
    {
        if (stringWithSuffix.EndsWith(suffix, StringComparison.Ordinal))
        {
            return stringWithSuffix[..^suffix.Length];
        }

        return stringWithSuffix;
    }

    private string GetNameSpace(bool isPredefined)
    {
        var ns = _config.DefaultNamespace;

        if (isPredefined)
        {
            ns += _config.PredefinedFamilyNamespaceSuffix;
        }
        else
        {
            ns += _config.CustomFamilyNamespaceSuffix;
        }

        return ns;
    }

    /// <summary>
    /// Appends the suffix, without its dot, to the configured class name, giving
    /// CommonFamiliesPredefined or CommonFamiliesCustom with the configuration above.
    /// </summary>
    private string GetCommonFamiliesClassName(bool isPredefined)
    {
        if (!isPredefined)
        {
            return _config.CustomFamiliesClassName + _config.CustomFamilyNamespaceSuffix.TrimStart('.');
        }

        return _config.CustomFamiliesClassName + _config.PredefinedFamilyNamespaceSuffix.TrimStart('.');
    }

    private void GenerateAndSaveOneDefinition(IFamilyDescription familyDescription, string outputDirectory,
                                              ValidNameGenerator classNameGenerator, CommonFamiliesFile commonFamiliesFilePredefined, CommonFamiliesFile commonFamiliesFileCustom)
    {
        // The facade id's text is parsed as a Guid, which throws if the text is not in a Guid
        // format. A match with an already compiled definition skips both file generation and
        // aggregator registration.
        if (_existingDefinitionIds.Contains(new CdsFamilyId(new Guid(familyDescription.FacadeId.ToString()!))))
        {
            Console.WriteLine($"--- skipping --- {familyDescription.FamilyType.Name} ({familyDescription.Name}) [{familyDescription.FacadeId}]");
            return;
        }

        // Starts with the namespaces the fixed template needs. Property generation later adds the
        // namespace of each value type to this same instance.
        var usings = new UsingsGenerator();
        usings.AddType<PublicAPIAttribute>();
        usings.AddType<FamilyDefinitionBase>();
        usings.AddType<Guid>(); // this is probably not needed as the source generator always generates a serialized value textual constructor

        if (familyDescription.Properties.Any())
        {
            usings.AddType<ICdsPropertyDescription>();
        }

        // Every family type other than ICustomFamily counts as predefined. That choice decides the
        // class name source, namespace, subfolder, property naming and target aggregator.
        var isPredefinedUserDefinedFamily = familyDescription.FamilyType != typeof(ICustomFamily);
        var useTypeNameForClass = _config.UseTypeNamesForPredefinedFamilies && isPredefinedUserDefinedFamily;

        // the name should be the same as the name of the type if they are user-defined
        var className = useTypeNameForClass
            ? GeneratePrefefinedFamilyClassName(familyDescription.FamilyType.Name)
            : classNameGenerator.GenerateValidName(familyDescription.Name);

        var classFileContent = new StringBuilder(@"[%usings%]

namespace [%namespace%]
{
    [PublicAPI]
    [FamilyDefinitionId(""[%DefinitionId%]"")]
    public sealed class [%classname%] : FamilyDefinitionBase
    {
        public [%classname%]()
        {
            Initialize();
        }

        protected override string FamilyName => ""[%Name%]"";
        [%properties%]
    }
}");

        // The same namespace is passed to the aggregator so it can add a using for the generated
        // class.
        var namespaceName = GetNameSpace(isPredefinedUserDefinedFamily);

        classFileContent.Replace("[%namespace%]", namespaceName);
        classFileContent.Replace("[%classname%]", className);
        classFileContent.Replace("[%DefinitionId%]", familyDescription.FacadeId.ToString());
        classFileContent.Replace("[%Name%]", familyDescription.Name.Escape());

        var propertyDefinitions = new StringBuilder();
        var indent = FamilyDefinitionsGeneratorConstants.GetPropertiesIndent();
        var isFirstProperty = true;

        // A fresh generator per family keeps property names scoped to their own class.
        var propertyNameGenerator = new ValidNameGenerator(_propertyNameGeneratorConfig);

        foreach (var property in familyDescription.Properties)
        {
            propertyDefinitions.AppendLine(GenerateOnePropertyDefinition(isPredefinedUserDefinedFamily, property,
                usings, propertyNameGenerator, indent, isFirstProperty));

            isFirstProperty = false;
        }

        classFileContent.Replace("[%properties%]", propertyDefinitions.ToString());
        // Usings are substituted only after all properties are generated, because
        // GenerateOnePropertyDefinition adds to them. Substituting earlier would leave out the
        // value-type namespaces.
        classFileContent.Replace("[%usings%]", usings.GetUsings());

        // generate file

        var filePath = GenerateFilePath(outputDirectory, className, isPredefinedUserDefinedFamily);
        // Creates the Predefined or Custom subfolder on first use.
        Directory.CreateDirectory(Path.GetDirectoryName(filePath)!
                                  ?? throw new InvalidOperationException(
                                      $"Unable to extract directory path from {filePath}"));
        File.WriteAllText(filePath, classFileContent.ToString());

        Console.WriteLine("saved " + filePath);

        if (isPredefinedUserDefinedFamily)
        {
            // The aggregator property is the class name without its suffix, for example Wall for
            // WallDefinition. AddFamily ignores a name that is already present.
            commonFamiliesFilePredefined.AddFamily(className, namespaceName, RemoveSuffix(className, _classNameGeneratorConfig.Suffix));
        }
        else
        {
            commonFamiliesFileCustom.AddFamily(className, namespaceName, RemoveSuffix(className, _classNameGeneratorConfig.Suffix));
        }
    }
}

/// <summary>
/// Holds the generator's settings. The defaults here are overridden by the initializer in
/// FamilyDefinitionGenerator.
/// </summary>
public sealed class FamilyDefinitionGeneratorConfig
{
    public bool UseTypeNamesForPredefinedFamilies { get; set; } = true;
    public bool UseIdsAsNamesForPredefineFamilyProperties { get; set; }

    public bool SkipExistingDefinitionsByGuid { get; set; }

    public string DefaultNamespace { get; set; } = string.Empty;
    public string PredefinedFamilyNamespaceSuffix { get; set; } = string.Empty;
    public string CustomFamilyNamespaceSuffix { get; set; } = string.Empty;
    public string CustomFamiliesClassName { get; set; } = string.Empty;
}
