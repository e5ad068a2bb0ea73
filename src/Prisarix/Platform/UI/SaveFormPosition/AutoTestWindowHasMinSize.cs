#region

using System;
using System.Windows;
using Prisarix.Extensions;
using Prisarix.Platform.AutoTest;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Localization;
using Prisarix.Studio.AutoTest;
using System.Linq;
using System.Reflection;
using Prisarix.Utils;
using ResizeMode = System.Windows.ResizeMode;

#endregion

namespace Prisarix.Platform.UI.SaveFormPosition
{
	/// <summary>Проверка, что у окон задан минимальный размер</summary>
	// file.exclude-from-coverage-analysis
	[CwTestClass]
	internal sealed class AutoTestWindowHasMinSize
	{
		/// <summary>Проверяем что минимальный размер у всех контролов задан</summary>
		[CwTest]
		[CwDispatcherInvoke]
		public void CheckMinSize()
		{
			// One failing window must not stop the scan, so results are OR-ed and asserted once at
			// the end.
			bool hasProblems = false;
			foreach (var assembly in PrisarixTypesProvider.GetPrisarixAssemblies())
			{
				foreach (var type in assembly.GetTypes())
				{
					// Abstract classes and interfaces cannot be instantiated, so there is nothing
					// to check.
					if (type.IsInterface || type.IsAbstract)
					{
						continue;
					}
					
					bool isWpfWindow = typeof(Window).IsAssignableFrom(type);
					// A type cannot be both; WPF is tested first and WinForms only otherwise.
					bool isWinFormsWindow = !isWpfWindow && typeof(System.Windows.Forms.Form).IsAssignableFrom(type);

					if (isWpfWindow || isWinFormsWindow)
					{
						var closedType = type;
						
						// Closed-type: Type<double>
						// Open-type: Type<T>
						// Type<T[*]>
						if (type.IsGenericTypeDefinition)
						{
							// An open definition is closed with substitute arguments so it can be
							// constructed; null means the constraints rejected them.
							closedType = CloseGenericType(type);
						}
						// Type<T[*]>
						else if (type.ContainsGenericParameters)
						{
							// Nested or partially open types cannot be closed here and are
							// skipped.
							continue;
						}

						// Обобщённый тип не получилось сделать конкретным (закрытым)
						if (closedType is null)
						{
							continue;
						}

						hasProblems |= isWpfWindow ? CheckWpfWindowMinSize(closedType) : CheckWinFormsWindowMinSize(closedType);
					}
				}
			}

			Assert.False(hasProblems, PlatformUILocalizationDictionary.ПроверкаЧтоМинимальныйРазмерУОконЗаданНеПрошла.GetLocalizedString());
		}
		
		private static bool CheckWpfWindowMinSize(Type type)
		{
			Window? window;
			try
			{
				// A parameterless constructor is preferred; otherwise the container builds the
				// window.
				var defaultConstructor = type.GetConstructors().FirstOrDefault(ctor => ctor.GetParameters().IsEmpty());
				if (defaultConstructor is not null)
				{
					window = defaultConstructor.Invoke(null) as Window;
				}
				else
				{
					window = CwPlatform.Resolve(type) as Window;
				}
			}
			catch (Exception ex)
			{
				// A window that cannot be created counts as a failure, with the exception
				// attached.
				Assert.Message(new TestMessage(type+":"+Environment.NewLine+ex, TestMessageType.Warning));
				return true;
			}

			if (window != null)
			{
				// Минимальный размер для фиксированных окон не проверяем
				if (window.ResizeMode == ResizeMode.NoResize)
				{
					// Only resizable windows need a minimum size.
					return false;
				}
				// Zero is the unset value, so both dimensions must be positive.
				if (window.MinHeight <= 0 || window.MinWidth <= 0)
				{
					Assert.Message(new TestMessage("Fail: " + type.FullName, TestMessageType.Warning));
					
					return true;
				}
			}

			return false;
		}

		private static bool CheckWinFormsWindowMinSize(Type type)
		{
			System.Windows.Forms.Form? form;
			try
			{
				var defaultConstructor = type.GetConstructors().FirstOrDefault(ctor => ctor.GetParameters().IsEmpty());
				form = defaultConstructor != null
					? defaultConstructor.Invoke(null) as System.Windows.Forms.Form
					: CwPlatform.Resolve(type) as System.Windows.Forms.Form;
			}
			catch (Exception ex)
			{
				Assert.Message(new TestMessage(type+":"+Environment.NewLine+ex, TestMessageType.Warning));
				return true;
			}
			
			if (form is null)
			{
				return false;
			}
			
			// The form is disposed whatever the outcome, because the scan creates one per type.
			using (form)
			{
				// Минимальный размер для фиксированных окон не проверяем
				if (form.FormBorderStyle is not (System.Windows.Forms.FormBorderStyle.Sizable or System.Windows.Forms.FormBorderStyle.SizableToolWindow))
				{
					return false;
				}
				
				if (form.MinimumSize.Height <= 0 || form.MinimumSize.Width <= 0)
				{
					Assert.Message(new TestMessage("Fail: " + type.FullName, TestMessageType.Warning));
					
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Creates a closed constructed type from a generic type definition.
		/// </summary>
		/// <param name="genericTypeDefinition">Type object for the generic type definition.</param>
		/// <returns>Type object representing the constructed type formed by substituting <see cref="GetGenericParameterSubstitute"/>
		/// for each type parameter.</returns>
		private static Type? CloseGenericType(Type genericTypeDefinition)
		{
			var typeArguments = genericTypeDefinition.GetGenericArguments().Select(GetGenericParameterSubstitute).ToArray();

			try
			{
				return genericTypeDefinition.MakeGenericType(typeArguments);
			}
			// MakeGenericType выбросит ArgumentException, если подставить в качестве обобщённого параметра int, так как он нарушит ограничения
#pragma warning disable S108
#pragma warning disable MA0015
			catch (ArgumentException)
#pragma warning restore MA0015
#pragma warning restore S108
			{
				return null;
			}
		}

		/// <summary>
		/// Returns a type that is an acceptable substitute for a generic type parameter, e.g. for T[*] returns
		/// System.Object and for T where T: struct returns System.Int32.
		/// </summary>
		/// <param name="genericParameter">Type object for the generic type parameter.</param>
		/// <returns>Acceptable substitute for a given generic type parameter.</returns>
		private static Type GetGenericParameterSubstitute(Type genericParameter)
		{
			// A struct constraint cannot take a class, so int is substituted; other constraints
			// like this one are not handled and fail in MakeGenericType.
			if ((genericParameter.GenericParameterAttributes & GenericParameterAttributes.NotNullableValueTypeConstraint) != 0)
			{
				return typeof(int);
			}

			// The first class constraint is used as the argument; with only interface constraints
			// object is used and may be rejected.
			return genericParameter.GetGenericParameterConstraints().FirstOrDefault(c => !c.IsInterface) ?? typeof(object);
		}
	}
}
