/*
 * Exposes the shared identity fields of a generic-model element as strings, plus a cost figure.
 * Every getter goes through GetParameter, which looks on the instance first and then on its type
 * element. GetString turns a parameter that was not found into null.
 */
namespace Prisarix.RPlatform.Realization.Types.Common
{
	using Autodesk.Revit.DB;
	using RBim.RPlatform.Types.Common;
	using General;

	#region Class GenericModel

	/// <summary>
	/// Generic model wrapper. Each getter reads the built-in parameter from the element, or from
	/// its type when the element does not carry it.
	/// </summary>
	internal sealed class GenericModel : RevitElement, IGenericModel
	{
		#region Constructors

		public GenericModel(Element element)
		    : base(element)
		{}
#endregion Constructors
#region IGenericModel Members

		public string KeyMark
		{
			get { return GetString(BuiltInParameter.ALL_MODEL_MARK); }
		}
		public string Manufacturer
		{
			get { return GetString(BuiltInParameter.ALL_MODEL_MANUFACTURER); }
		}
		public string Comment
		{
			get { return GetString(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS); }
		}
		public string Url
		{
			get { return GetString(BuiltInParameter.ALL_MODEL_URL); }
		}
		public string Description
		{
			get { return GetString(BuiltInParameter.ALL_MODEL_DESCRIPTION); }
		}
		public double Cost
		{
			// Unlike the string getters, there is no null fallback here, so if neither the
			// instance nor its type carries the cost parameter, calling AsDouble throws
			// NullReferenceException.
			get { return GetParameter(BuiltInParameter.ALL_MODEL_COST).AsDouble(); }
		}

		#endregion IGenericModel Members

		/// <summary>
		/// Instance values take priority. The type element is consulted only when the instance has
		/// no such parameter, and null comes back when no type element is found or the type lacks
		/// it too.
		/// </summary>
		private Parameter GetParameter(BuiltInParameter id)
		{
			Parameter parameter = Element.get_Parameter(id);
			if (parameter == null)
			{
				Element type = Element.Document.GetElement(Element.GetTypeId());
				if (type != null)
					parameter = type.get_Parameter(id);
			}
			return parameter;
		}

		private string GetString(BuiltInParameter id)
		{
			Parameter parameter = GetParameter(id);
			// A missing parameter yields null rather than an empty string, so callers must handle
			// null.
			return parameter == null ? null : parameter.AsString();
		}
	}

	#endregion Class GenericModel
}
