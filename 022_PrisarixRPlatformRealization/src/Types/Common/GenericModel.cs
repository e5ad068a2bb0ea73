namespace Prisarix.RPlatform.Realization.Types.Common
{
	using Autodesk.Revit.DB;
	using RBim.RPlatform.Types.Common;
	using General;

	#region Class GenericModel

	/// <summary>
	/// Generic model wrapper. Each getter assumes the element carries the built-in parameter it
	/// reads.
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
			get { return Element.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString(); }
		}
		public string Manufacturer
		{
			get { return Element.get_Parameter(BuiltInParameter.ALL_MODEL_MANUFACTURER).AsString(); }
		}
		public string Comment
		{
			get { return Element.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS).AsString(); }
		}
		public string Url
		{
			get { return Element.get_Parameter(BuiltInParameter.ALL_MODEL_URL).AsString(); }
		}
		public string Description
		{
			get { return Element.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION).AsString(); }
		}
		public double Cost
		{
			// The cost is returned as a raw double, with no unit conversion.
			get { return Element.get_Parameter(BuiltInParameter.ALL_MODEL_COST).AsDouble(); }
		}

		#endregion IGenericModel Members
	}

	#endregion Class GenericModel
}
