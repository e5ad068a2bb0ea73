/*
 * Wraps a Revit parameter behind the IRevitElementParameter interface and passes every read, write
 * and metadata query through to it. The constructor rejects null and the field is never replaced,
 * so every member acts on that same Revit parameter.
 */
using System;
using Autodesk.Revit.DB;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Extensions;
using Parameter = Autodesk.Revit.DB.Parameter;
using StorageType = Prisarix.RBim.RPlatform.General.StorageType;

namespace Prisarix.RPlatform.Realization.General
{
	internal sealed class RevitElementParameter : IRevitElementParameter
	{
		private readonly Parameter _parameter;

		public RevitElementParameter(Parameter parameter)
		{
			Guard.ThrowIf.Argument.IsNull(parameter, "parameter");

			_parameter = parameter;
		}

		public bool IsShared => _parameter.IsShared;
		/// <summary>
		/// A new RevitDefinition wrapper is built on every access.
		/// </summary>
		public IRevitDefinition Definition => new RevitDefinition(_parameter.Definition);

		public string Name => _parameter.Definition.Name;
		/// <summary>
		/// The cast converts by underlying numeric value, so the two StorageType enums must keep
		/// matching member values.
		/// </summary>
		public StorageType StorageType => (StorageType) _parameter.StorageType;

		public RevitElementId AsElementId()
		{
			return new RevitElementId(_parameter.AsElementId().IntegerValue);
		}

		public int AsInt()
		{
			return _parameter.AsInteger();
		}

		public bool AsBool()
		{
			// Any stored integer other than 1, such as 0 or 2, reads as false.
			return _parameter.AsInteger() == 1;
		}

		public double AsDouble()
		{
			return _parameter.AsDouble();
		}

		public string AsString()
		{
			return _parameter.AsString();
		}

		public void Set(RevitElementId elementId)
		{
			_parameter.Set(elementId.ToRevitId());
		}

		public void Set(int value)
		{
			_parameter.Set(value);
		}

		public void Set(double value)
		{
			_parameter.Set(value);
		}

		public void Set(string value)
		{
			_parameter.Set(value);
		}

		public void Set(bool value)
		{
			// Booleans are stored as the integers 1 and 0, matching how AsBool reads them back.
			_parameter.Set(value ? 1 : 0);
		}

		public Guid Guid => _parameter.GUID;

		public bool IsReadOnly => _parameter.IsReadOnly;

		public bool HasValue => _parameter.HasValue;
	}
}
