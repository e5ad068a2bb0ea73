using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Prisarix.CAE;
using Prisarix.CAE.Report;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Utils;
namespace Prisarix.ASU.AddIn.Reports.CableJournals;

/// <summary>Описывает конфигурацию вывода кабельного журнала проекта АСУ-2</summary>
public abstract class AsuCableJournalReport : ReportDocument
{
	/// <summary>Наименование схемы кабельных журналов проекта АСУ-2</summary>
	public const string SchemaName = @"AsuCableJournalPattern";

	/// <summary>Полный путь файла конфигурации кабельного журнала проекта АСУ-2</summary>
	public static string ConfigPath
	{
		// Empty until the installer sets it; TemplateFolder is then empty as well.
		get => _configPath;
		set
		{
			// Null is rejected, so the path is never null, only possibly empty.
			value.ThrowIf().IsNull();

			_configPath = value;
		}
	}

	/// <summary>Полный путь папки шаблонов кабельного журнала проекта АСУ-2</summary>
	public static string TemplateFolder => Path.GetDirectoryName(ConfigPath) ?? string.Empty;

	/// <inheritdoc/>
	public override string GetBaseFolder() => TemplateFolder;

	/// <inheritdoc/>
	public override string GetSchemaName() => SchemaName;

	/// <inheritdoc/>
	public override string GetConfigName() => ConfigPath;

	/// <summary>Создаёт схему вывода кабельного журнала проекта АСУ-2</summary>
	/// <param name="assemblies">Сборки с объектами для формирования схемы АСУ-2</param>
	public static DocSchema CreateSchema(List<Assembly> assemblies)
	{
		assemblies.ThrowIf().IsNull();

		DocSchema schema = DocSchema.Create(SchemaName);
		schema.Assemblies.AddRange(assemblies);
		schema.TableAttributes.Add(typeof(AsuCableJournalTableAttribute));
		schema.FieldAttributes.Add(typeof(AsuCableJournalFieldAttribute));
		schema.DocumentItemType = typeof(AsuCableJournalDocumentItem);
		// Attributes, assemblies and the item type must all be registered before BuildSchema,
		// which builds the schema from them.
		schema.BuildSchema();

		return schema;
	}

	/// <summary>Полный путь файла конфигурации кабельного журнала проекта АСУ-2</summary>
	private static string _configPath = string.Empty;
}
