/*
 * Turns a repository's local uncommitted VCS transactions into a report of readable operations.
 * Process opens a VCS read connection and a plain read connection and builds case-insensitive
 * lookups from type names to localized names and from property ids to property names. It then
 * converts each transaction's operations into DTOs. Each DTO gets a reflection dump of the
 * operation's public properties, and EnrichOperationDto fills the property name, target name and
 * target id, first from the typed operation and then from the dumped strings. The report is added
 * to the log list, which becomes the returned result.
 */
using Evos.Api.CollaborationRepository.Extensibility;
using Evos.Api.Model.Output;
using Evos.Collaboration.Core.Operations;
using Evos.Collaboration.VCS;
using Evos.ModelsRepository;
using Evos.ModelsRepository.BasicData;
using Evos.ModelsRepository.Connection;
using Evos.ModelsRepository.DataProvider;
using Evos.ModelsRepository.Families;
using Evos.ModelsRepository.ObjectsProperties;
using Evos.ModelsRepository.PredefinedFamilies;
using Evos.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CAE.Evos.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prisarix.CAE.Http.InProcessClient;

public sealed class UncommittedChangesProcessor: IUncommittedChangesProcessor
{
	/// <summary>
	/// Builds a report of the repository's local uncommitted changes.
	/// </summary>
	/// <param name="repository">The source concurrent VCS repository.</param>
	/// <returns>The operation result carrying the report of uncommitted changes.</returns>
	public OperationResult<Unit> Process(IConcurrentRepository repository)
	{
		var logs = new List<OperationOutputEntry>();
		var report = new UncommittedChangesReportDto();

		// The cast requires the repository to also implement IConcurrentVCSRepository, otherwise
		// InvalidCastException; both connections are disposed when Process returns.
		using var vcsReadAccess = ((IConcurrentVCSRepository)repository).VCSReadConnection();
		using var readAccess    = repository.ReadConnection(true);

		var typeIdInfo      = readAccess.GetTypeDefinitions();

		var typeNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		foreach (var typeDefinition in typeIdInfo)
		{
			// Both the short and the full type name map to the localized name so either spelling
			// resolves; on a name clash the later definition wins.
			typeNames[typeDefinition.ValueType.Name] = typeDefinition.LocalizedName;
			if (typeDefinition.ValueType.FullName != null)
			{
				typeNames[typeDefinition.ValueType.FullName] = typeDefinition.LocalizedName;
			}
		}

		var propertyNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		// Custom families are read after built-in ones, so a custom property with the same id
		// overwrites the name.
		foreach (var familyDescription in readAccess.FamilyDescriptions.Concat(readAccess.CustomFamilyDescriptions))
		{
			foreach (var property in familyDescription.Properties)
			{
				var key = property.PropertyId.ToString();
				if (!string.IsNullOrEmpty(key))
				{
					propertyNames[key] = property.Name;
				}
			}
		}

		var transactions = vcsReadAccess.LocalUncommittedChanges();
		foreach (var t in transactions.ToList())
		{
			var tDto = new TransactionDto
			{
				Id          = t.Id.ToString(),
				Description = t.Description.ToString()
			};

			foreach (var op in t.Operations)
			{
				var opDto = new OperationDto
				{
					OperationType = op.GetType().GetCSharpTypeName(),
					Summary       = op.ToString() ?? string.Empty,
					Details       = ExtractOperationDetails(op)
				};

				EnrichOperationDto(opDto, op, readAccess, typeNames, propertyNames);

				tDto.Operations.Add(opDto);
				// TotalCount counts operations across all transactions, not transactions.
				report.TotalCount++;
			}

			report.Transactions.Add(tDto);
		}

		logs.Report(report);
		return logs.ToOperationResult();
	}

	private void EnrichOperationDto(
		OperationDto                dto,
		Operation op,
		IRepositoryReadAccess       readAccess,
		IReadOnlyDictionary<string, string> typeNames,
		IReadOnlyDictionary<string, string> propertyNames)
	{
		// 1. FIELD RESOLUTION
		string? rawFieldId = null;
		// Only these five operation kinds yield a field id; for any other kind PropertyName stays
		// empty until the string fallback below, and an id missing from the lookup is shown as the
		// raw id.
		switch (op)
		{
			case InstanceValueOperation ivo:
				rawFieldId = ivo.FieldId.DataFieldId.ToString(); break;
			case SetValueOperation sv:
				rawFieldId = sv.FieldId.ToString(); break;
			case CollectionElementOperation ce:
				rawFieldId = ce.CollectionFieldId.ToString(); break;
			case DictionaryElementOperation de:
				rawFieldId = de.FieldId.ToString(); break;
			case SetReferenceIdOperation sri:
				rawFieldId = sri.FieldId.ToString(); break;
		}

		if (!string.IsNullOrEmpty(rawFieldId))
			dto.PropertyName = propertyNames.GetValueOrDefault(rawFieldId, rawFieldId);

		// 2. TARGET RESOLUTION
		switch (op)
		{
			// A new instance takes the localized name of its data type, or the raw type string if
			// unknown, and needs no repository lookup.
			case NewInstanceOperation no:
				var rawType = no.DataType.ToString();
				dto.TargetName = typeNames.GetValueOrDefault(rawType, rawType);
				dto.TargetId = no.RepositoryObjectId.ModelId.ToString();
				break;

			case SetReferenceIdOperation sr:
				ResolveTargetInfo(dto, sr.ObjectId, readAccess);
				break;

			case SetValueOperation sv:
				ResolveTargetInfo(dto, sv.ObjectId, readAccess);
				break;
			case CollectionElementOperation coll:
				ResolveTargetInfo(dto, coll.CollectionOwnerId, readAccess);
				break;

			case DictionaryElementOperation dict:
				ResolveTargetInfo(dto, dict.DictionaryOwnerId, readAccess);
				break;

			// Instance value operations use the top object of the field's family as the target.
			case InstanceValueOperation iv:
				// FallBack
				ResolveTargetInfo(dto, iv.FieldId.FamilyId.TopObjectId, readAccess);
				break;
			case SetRootObjectInModelOperation r:
				ResolveTargetInfo(dto, r.RootObject, readAccess);
				break;
		}

		// 3. STRING FALLBACK CLEANUP
		if (string.IsNullOrEmpty(dto.PropertyName) && dto.Details.TryGetValue("FieldId", out var fieldVal))
		{
			// The reflected FieldId text is cleaned first, so "(12 : Field)" becomes "12" before
			// the lookup.
			var fieldIdVal = CleanIdString(fieldVal.Value);
			dto.PropertyName = propertyNames.GetValueOrDefault(fieldIdVal, fieldIdVal);
		}

		// The target name falls back to the reflected DataType, through the type lookup, then to
		// the cleaned ObjectId.
		if (string.IsNullOrEmpty(dto.TargetName))
		{
			if (dto.Details.TryGetValue("DataType", out var dtVal))
			{
				dto.TargetName = typeNames.TryGetValue(dtVal.Value, out var val) ? val : dtVal.Value;
			}
			else if (dto.Details.TryGetValue("ObjectId", out var objVal))
			{
				dto.TargetName = CleanIdString(objVal.Value);
			}
		}

		// The target id tries ObjectId, CollectionOwnerId and DictionaryOwnerId in that order; the
		// first one present wins.
		if (string.IsNullOrEmpty(dto.TargetId))
		{
			if (dto.Details.TryGetValue("ObjectId", out var objVal))
			{
				dto.TargetId = CleanIdString(objVal.Value);
			}
			else if (dto.Details.TryGetValue("CollectionOwnerId", out var collVal))
			{
				dto.TargetId = CleanIdString(collVal.Value);
			}
			else if (dto.Details.TryGetValue("DictionaryOwnerId", out var dictVal))
			{
				dto.TargetId = CleanIdString(dictVal.Value);
			}
		}
	}

	/// <summary>
	/// Resolution order: a product with a non-blank name, then "Product (id)" for an unnamed
	/// product, then "Family: " plus a named family description, then the cleaned id string. A null
	/// id gives fixed placeholder text and an empty TargetId.
	/// </summary>
	private void ResolveTargetInfo(OperationDto dto, RepositoryObjectId objectId, IRepositoryReadAccess readAccess)
	{
		if (objectId == null)
		{
			dto.TargetName = "[Не указано]";
			dto.TargetId = string.Empty;
			return;
		}

		dto.TargetId = objectId.ModelId.ToString();

		if (readAccess.TryGetProduct(objectId.ModelId, out var product))
		{
			var nameFamily = product.GetPredefinedFamilies<IProductName>().FirstOrDefault();
			if (nameFamily.IsValid && !string.IsNullOrWhiteSpace(nameFamily.Facade()?.Name))
			{
				dto.TargetName = nameFamily.Facade().Name;
				return;
			}
			dto.TargetName = $"Product ({objectId.ModelId})";
			return;
		}

		// An id that is not a product is read again as a family id.
		var baseFamilyId = new FamilyId(objectId);
		if (readAccess.TryGetFamily(baseFamilyId, out var family))
		{
			if (!string.IsNullOrWhiteSpace(family.FamilyDescription?.Name))
			{
				dto.TargetName = "Family: " + family.FamilyDescription.Name;
				return;
			}
		}

		dto.TargetName = CleanIdString(objectId.ToString());
	}

	/// <summary>
	/// Keeps the text before the first colon of strings that start with "(", trimming spaces and
	/// opening parentheses, so "(12 : Field)" gives "12"; other strings, null and empty come back
	/// unchanged.
	/// </summary>
	private string CleanIdString(string? raw)
	{
		if (string.IsNullOrEmpty(raw)) return raw;
		if (raw.StartsWith("(", StringComparison.Ordinal) && raw.Contains(":"))
		{
			return raw.Split(':')[0].Trim(' ', '(');
		}
		return raw;
	}

	/// <summary>
	/// Extracts field name-value pairs from the operation using C# reflection for debugging.
	/// </summary>
	private Dictionary<string, TypedValueDto> ExtractOperationDetails(Operation op)
	{
		var details = new Dictionary<string, TypedValueDto>();

		var props = op.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

		foreach (var prop in props)
		{
			// Indexers are skipped because GetValue without index arguments would throw for them.
			if (prop.GetIndexParameters().Length > 0)
				continue;

			object? val;
			try
			{
				// A throwing getter records its error text instead of aborting the whole report.
				val = prop.GetValue(op);
			}
			catch (Exception ex)
			{
				val = $"[Error reading property: {ex.Message}]";
			}

			// A null value is stored as the text "null".
			details[prop.Name] = new TypedValueDto
			{
				Type  = prop.PropertyType.GetCSharpTypeName(),
				Value = val?.ToString() ?? "null"
			};
		}

		return details;
	}
}
