/*
 * Filter providers that work out Visible on read from an extension passed to their constructor.
 * Three of them AND together flags of an IHeatingRegulationFixtureModelExtension, always including
 * AutoSelect and IsVisible, and adding RegulationFixture or HasDbPressureRegulation.
 * ExtensionIsVisible simply forwards IsVisible and is the filter used by the heating-device DWG
 * view extension.
 */
using static Guard.ThrowIf;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Kit.Reflection;
using SReflection = System.Reflection;

namespace Prisarix.Heating.Nets.Calc.Extensions.PropertyVisible
{
	public class PropertyVisible
	{
		#region HeatingRegulationFixtureModelExtension

		/// <summary>
		/// Visible only when the extension is set to auto-select, is a regulation fixture and is
		/// visible; it also returns false for a null extension.
		/// </summary>
		public sealed class HeatingRegulationFixtureModelExtensionIsRegulationFixtureAndIsVisible
			: IFilterPropertyProvider
		{
			private readonly IHeatingRegulationFixtureModelExtension _extension;

			public HeatingRegulationFixtureModelExtensionIsRegulationFixtureAndIsVisible(
				IHeatingRegulationFixtureModelExtension extension )
			{
				Argument.IsNull( extension, nameof(extension) );

				_extension = extension;
			}

			/// <summary>
			/// The &amp;&amp; operators short-circuit from left to right, so no later flag is read
			/// once one of them is false.
			/// </summary>
			public bool Visible =>
				_extension is object &&
				_extension.AutoSelect &&
				_extension.RegulationFixture &&
				_extension.IsVisible;
		}

		public sealed class HeatingRegulationFixtureModelExtensionIsAutoSelectAndIsVisible
			: IFilterPropertyProvider
		{
			private readonly IHeatingRegulationFixtureModelExtension _extension;

			public HeatingRegulationFixtureModelExtensionIsAutoSelectAndIsVisible(
				IHeatingRegulationFixtureModelExtension extension )
			{
				Argument.IsNull( extension, nameof(extension) );

				_extension = extension;
			}

			/// <summary>
			/// This is the fixture check without RegulationFixture, so it is true in every case
			/// where that check is true and in some more.
			/// </summary>
			public bool Visible =>
				_extension is object &&
				_extension.AutoSelect &&
				_extension.IsVisible;
		}

		public sealed class HeatingRegulationFixtureModelExtensionTechnicalDataIsVisible
			: IFilterPropertyProvider
		{
			private readonly IHeatingRegulationFixtureModelExtension _extension;

			public HeatingRegulationFixtureModelExtensionTechnicalDataIsVisible(
				IHeatingRegulationFixtureModelExtension extension )
			{
				Argument.IsNull( extension, nameof(extension) );

				_extension = extension;
			}

			/// <summary>
			/// HasDbPressureRegulation is tested first, before AutoSelect and IsVisible.
			/// </summary>
			public bool Visible =>
				_extension is object &&
				_extension.HasDbPressureRegulation &&
				_extension.AutoSelect &&
				_extension.IsVisible;
		}

		#endregion

		#region ExtensionIsVisible

		public sealed class ExtensionIsVisible : IFilterPropertyProvider
		{
			private readonly IExtensionVisibilityProvider _extension;

			public ExtensionIsVisible( IExtensionVisibilityProvider extension )
			{
				Argument.IsNull( extension, nameof(extension) );

				_extension = extension;
			}

			/// <summary>
			/// Unlike the fixture filters there is no object check here; the constructor's guard is
			/// what keeps the field from being null.
			/// </summary>
			public bool Visible => _extension.IsVisible;
		}

		#endregion
	}
}
