/*
 * Builds one context-menu item per schema of a single selected T object, each pointing to the same
 * command with the schema's position as its argument, and reports support only for such a
 * selection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix;

namespace Prisarix.Acad.CadContextMenu.Commands.SchemaOnPlan
{
	/// <summary>
	/// Команда создания и вставки схемы На план
	/// </summary>
	public abstract class SchemaOnPlanCommandBuilder<T> : ICommandBuilder
		where T : class, IDwgSchemaListObject
	{
		private readonly ISchemaOnPlanCadCommand _cadCommand;

		protected SchemaOnPlanCommandBuilder(ISchemaOnPlanCadCommand cadCommand)
		{
			Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
			_cadCommand = cadCommand;
		}

		protected abstract string LocalizationKey { get; }

		/// <inheritdoc/>
		public abstract string Name { get; }


		/// <inheritdoc cref="ICommandBuilder.GetContextMenuCommands"/>
		public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
		{
			Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

			var schemaObject = objects.FirstOrDefault() as T;
			var dbDwgSchemaObject = schemaObject?.DbDwgSchemaObject;
			if (dbDwgSchemaObject == null)
			{
				return Enumerable.Empty<MenuCommand>();
			}

			// Labels fall back to a single space when Text is null or empty, and i is the position
			// in DbDwgSchemaList, so the third schema gets "2"; the sequence is deferred and reads
			// the list when enumerated.
			var menuCommands = dbDwgSchemaObject.DbDwgSchemaList
			.Select(schema => string.IsNullOrEmpty(schema.Text) ? " " : schema.Text)
			.Select((label, i) => new MenuCommand(_cadCommand, label, LocalizationKey, new[] { i.ToString() }));
			return menuCommands;
		}

		/// <inheritdoc/>
		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

			var schemaObject = objects.FirstOrDefault() as T;
			// Needs exactly one selected object of type T with a schema object; an empty schema
			// list still passes and then yields no items.
			var isSupport = objects.Count == 1 && schemaObject?.DbDwgSchemaObject != null;
			return isSupport;
		}
	}
}
