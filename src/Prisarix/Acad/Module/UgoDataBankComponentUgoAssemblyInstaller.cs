/*
 * Scans an assembly for types marked with UgoTypeAttribute and builds a UgoTypeInfo for each one,
 * recursing into property types that carry the same attribute. InstallUgoAssembly drives the scan.
 * GetOrInstallUgoType checks the shared type table by attribute name, so each name is built only
 * once. InstallUgoType sorts each attributed property into either a simple data field with a
 * DF_Type code or a nested hierarchy type. It then creates a prototype instance on the given net,
 * stores the info in the table, registers its fields and, when the id is positive, adds the type
 * to the id registry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Prisarix.Acad.Emit;
using JetBrains.Annotations;
using Prisarix.Acad.Net;
using Prisarix.Utils;
using Prisarix.Common.Guard;
using Prisarix.Kit.Reflection;

namespace Prisarix.Acad.Module;

[Component(typeof(IUgoDataBankComponentUgoAssemblyInstaller))]
internal sealed class UgoDataBankComponentUgoAssemblyInstaller : IUgoDataBankComponentUgoAssemblyInstaller
{
	private readonly IUgoTypes _ugoTypes;
	private readonly IPropertySerializerFactory _propertySerializerFactory;
	private readonly IMngDataFieldRegisterService _registerService;
	private readonly IUgoTypeTable _typeTable;
	private readonly INetObjectInstanceFactory _instanceFactory;

    public UgoDataBankComponentUgoAssemblyInstaller([NotNull] IUgoTypes ugoTypes, [NotNull] IPropertySerializerFactory propertySerializerFactory, [NotNull] IMngDataFieldRegisterService registerService, [NotNull] IUgoTypeTable typeTable, [NotNull] INetObjectInstanceFactory instanceFactory)
    {
	    Guard.ThrowIf.Argument.IsNull(instanceFactory, nameof(instanceFactory));
	    Guard.ThrowIf.Argument.IsNull(typeTable, nameof(typeTable));
	    Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));
	    Guard.ThrowIf.Argument.IsNull(propertySerializerFactory, nameof(propertySerializerFactory));
	    Guard.ThrowIf.Argument.IsNull(registerService, nameof(registerService));
	    _ugoTypes = ugoTypes;
	    _propertySerializerFactory = propertySerializerFactory;
	    _registerService = registerService;
	    _typeTable = typeTable;
	    _instanceFactory = instanceFactory;
    }

    public void InstallUgoAssembly(IAcadNet prototypeNet, Assembly assembly)
    {
	    foreach (Type t in assembly.GetTypes())
	    {
		    // Passing false means only an attribute declared on the type itself counts, and only
		    // the first one is used.
		    UgoTypeAttribute[] attributes = (UgoTypeAttribute[])t.GetCustomAttributes(typeof(UgoTypeAttribute), false);
		    if (attributes.Length > 0)
		    {
			    GetOrInstallUgoType(prototypeNet, t, attributes[0]);
		    }
		    // This call runs for every type in the assembly, whether or not it carries
		    // UgoTypeAttribute.
		    TypeExtensionUtils.ExtensionTypesService.InstallExtensionType(t);
	    }
    }

    private UgoTypeInfo GetOrInstallUgoType(IAcadNet prototypeNet, Type type, UgoTypeAttribute attr)
    {
	    // An empty name is replaced by the CLR type name and written back into the attribute, so
	    // the table lookup below and the key used in InstallUgoType are the same string.
	    if (string.IsNullOrEmpty(attr.Name))
        {
            attr.Name = type.Name;
        }
        // When a type with this name is already in the table, its info is reused rather than
        // rebuilt.
        if (_typeTable.TryGetValue(attr.Name, out var ugoTypeInfo)) return ugoTypeInfo;
        return InstallUgoType(prototypeNet, type, attr);
    }

    private UgoTypeInfo InstallUgoType(IAcadNet prototypeNet, Type type, UgoTypeAttribute attr)
    {
	    // Both public and non-public instance properties are considered; only those carrying
	    // UgoPropertyAttribute, inherited ones included, are kept below.
	    PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.SetProperty);
	    List<PropertyInfo> esSimple = new List<PropertyInfo>();
	    List<UgoPropertyAttribute> esSimpleAttributes = new List<UgoPropertyAttribute>();
	    List<UgoTypeInfo> esHierarchy = new List<UgoTypeInfo>();
	    List<PropertyInfo> esHierarchyProps = new List<PropertyInfo>();
	    List<UgoPropertyAttribute> esHierarchyAttributes = new List<UgoPropertyAttribute>();
	    foreach (PropertyInfo prp in properties)
	    {
		    if (prp.GetCustomAttributes(typeof(UgoPropertyAttribute), true).FirstOrDefault() is not UgoPropertyAttribute attribute) continue;
		    // For Point properties, the element type comes from ItemType, or else from T when the
		    // property is a List<T>; the element type is kept only when it carries
		    // UgoTypeAttribute.
		    if (attribute.PrpType == PropertyType.Point)
		    {
			    var genericType = attribute.ItemType;
			    if (genericType == null && prp.PropertyType.IsGenericType && prp.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
				    genericType = prp.PropertyType.GetGenericArguments()[0];

			    UgoTypeAttribute[] attrs = (UgoTypeAttribute[])genericType.GetCustomAttributes(typeof(UgoTypeAttribute), true);
			    if (attrs.Length > 0)
			    {
				    UgoTypeInfo hierarchy = GetOrInstallUgoType(prototypeNet, genericType, attrs[0]);
				    esHierarchy.Add(hierarchy);
				    esHierarchyProps.Add(prp);
				    esHierarchyAttributes.Add(attribute);
			    }
		    }
		    else
		    {
            // The Type field is written into the attribute instance; Unknown means no simple field
            // code applies, so the property type itself is checked for UgoTypeAttribute, and if it
            // has none the property is dropped.
            attribute.Type = GetPropertyTypeCode(prp.PropertyType, attribute.PrpType);
            if (attribute.Type == DF_Type.Unknown)
            {
	            if (prp.PropertyType.GetCustomAttributes(typeof(UgoTypeAttribute), true).FirstOrDefault() is UgoTypeAttribute ugoTypeAttribute)
	            {
		            UgoTypeInfo pmqHierarchy = GetOrInstallUgoType(prototypeNet, prp.PropertyType, ugoTypeAttribute);
		            esHierarchy.Add(pmqHierarchy);
		            esHierarchyProps.Add(prp);
		            esHierarchyAttributes.Add(attribute);
	            }
            }
            else
            {
            	// The simple and hierarchy lists are kept in parallel, so index i of each list
            	// describes the same property.
            	esSimple.Add(prp);
				esSimpleAttributes.Add(attribute);
            }
		    }
	    }
	    // The prototype instance is created only after every nested type has been installed by the
	    // recursive calls above.
	    object target = _instanceFactory.CreateInstance(prototypeNet, type);
	    UgoTypeInfo info = new UgoTypeInfo(type, attr, esSimpleAttributes.ToArray(), esSimple.ToArray(), esHierarchy.ToArray(), esHierarchyAttributes.ToArray(), esHierarchyProps.ToArray(), _propertySerializerFactory, target);
		// Registration happens after the recursion, so nested types enter the table and field
		// registry before the type that contains them.
		_typeTable.Add(attr.Name,info);
		_registerService.RegisterData(attr.Name, info.Fields, attr.Version);
		// A type with Id 0 or below is still kept in the name table and field registry, but it
		// cannot be found by id.
		if (attr.Id > 0)
	    {
		    _ugoTypes.AddType(attr.Id, type);
		    Trace.WriteLine($"type N {attr.Id} \" {attr.Name}\" has been successfully installed.");
	    }
	    return info;
    }

    /// <summary>
    /// Only the Property kind inspects the CLR type; the other kinds map straight to a fixed code,
    /// and any other kind gives Unknown.
    /// </summary>
    private static DF_Type GetPropertyTypeCode(Type propertyType, PropertyType prpType)
    {
	    switch (prpType)
	    {
		    case PropertyType.Property:
			    return GetPropertyTypeCode(propertyType);
		    case PropertyType.Group:
			    return DF_Type.Gr;

		    case PropertyType.Ups:
			    return DF_Type.Ups;

		    case PropertyType.Vs:
			    return DF_Type.Vs;

		    case PropertyType.Tu:
			    return DF_Type.Tu;

		    default:
			    return DF_Type.Unknown;
	    }
    }

    /// <summary>
    /// Enums and string both map to NPE, array forms throw, and long maps to N30; any other type,
    /// for example float, gives Unknown and falls into the nested-type check in InstallUgoType.
    /// </summary>
    private static DF_Type GetPropertyTypeCode(Type type)
    {
        if (type.IsEnum) return DF_Type.NPE; //Item list

        if (type == typeof(int)) return DF_Type.N;
        if (type == typeof(int[])) throw new Exception("Data type deprecated");
        if (type == typeof(List<int>)) return DF_Type.ListN;

        if (type == typeof(double)) return DF_Type.LN;
        if (type == typeof(double[])) throw new Exception("Data type deprecated");
        if (type == typeof(List<double>)) return DF_Type.ListLn;

        if (type == typeof(string)) return DF_Type.NPE; //Item list
        if (type == typeof(string[])) throw new Exception("Data type deprecated");
        if (type == typeof(List<string>)) return DF_Type.ListNpe;

        if (type == typeof(GlobalId)) return DF_Type.IDOUI;
        if (type == typeof(GlobalId[])) throw new Exception("Data type deprecated");
        if (type == typeof(List<GlobalId>)) return DF_Type.ListIdoui;

        if (type == typeof(bool)) return DF_Type.N10; // Yes/No
        if (type == typeof(bool[])) throw new Exception("Data type deprecated");
        if (type == typeof(List<bool>)) return DF_Type.ListN10;

        if (type == typeof(long)) return DF_Type.N30;

        return DF_Type.Unknown;
    }
}
