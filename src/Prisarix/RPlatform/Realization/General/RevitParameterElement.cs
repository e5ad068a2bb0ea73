/*
 * Base wrapper for a Revit ParameterElement that only derived classes can create, because its
 * constructor is protected. It checks for null and stores the element.
 */
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization;

namespace Prisarix.RPlatform.Realization.General
{
	using Autodesk.Revit.DB;

	/// <summary>
	/// Параметры линии размера
	/// </summary>
	internal class RevitParameterElement : RevitElement, IRevitParameterElement
	{
		#region Constructors

		protected RevitParameterElement(ParameterElement parameterElement)
			:base(parameterElement)
		{
			Guard.ThrowIf.Argument.IsNull(parameterElement, nameof(parameterElement));
			ParameterElement = parameterElement;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Private, so derived classes cannot read this property.
		/// </summary>
		private ParameterElement ParameterElement { get; }

		#endregion
	}
}
