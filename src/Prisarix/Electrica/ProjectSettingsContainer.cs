/*
 * Holds project-wide settings. The voltage properties keep no state of their own and read or write
 * VoltageData, so the phase voltages follow the selected schema. The class also holds the maximum
 * permissible voltage drop, the flag for exploding blocks during generation, and a
 * ProjectSettingsMode that is created lazily. SetDefaultValues restores all of these, and OnLoad
 * passes the load step on to the mode object.
 */
using System;
using System.Drawing.Design;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica
{
	#region Структура - "Настройки проекта"

	/// <summary>
	/// Структура - "Настройки проекта"
	/// </summary>
	[Serializable()]
	public class ProjectSettingsContainer
	{
		private double _permissibleFallVoltageEnergy = 5;

		#region Для секции "Характеристики напряжения сетей"

		/// <summary>
		/// Block explosion on generation is on by default, and SetDefaultValues does not reset it.
		/// </summary>
		private bool _doBlockExplodeOfSchema = true;


		#endregion

		[PropertyOrder(1)]
		[Property(Text = Calc.Localization.ElectricaCalcLocalizationDictionary.НоминальноеНапряжениеСети,
		          Category = Calc.Localization.ElectricaCalcLocalizationDictionary.Хар_киНапряженияСетей)]
		public VoltageSchema VoltageSchema
		{
			// Assigning the schema through this property changes the shared VoltageData, so
			// OnePhaseVoltage and ThreePhaseVoltage read their new values from there.
			get => VoltageData.VoltageSchema;
			set => VoltageData.VoltageSchema = value;
		}

		[PropertyOrder(2)]
		[Property(Text = Calc.Localization.ElectricaCalcLocalizationDictionary.Напр_1_фСети,
		          Category = Calc.Localization.ElectricaCalcLocalizationDictionary.Хар_киНапряженияСетей,
		          ReadOnly = true)]
		public double OnePhaseVoltage => VoltageData.OnePhaseVoltage;

		[PropertyOrder(3)]
		[Property(Text = Calc.Localization.ElectricaCalcLocalizationDictionary.Напр_3_фСети,
		          Category = Calc.Localization.ElectricaCalcLocalizationDictionary.Хар_киНапряженияСетей,
		          ReadOnly = true)]
		public double ThreePhaseVoltage => VoltageData.ThreePhaseVoltage;

		#region Для секции Допустимая потеря напряжения в кабельных сетях

		[Property(Text = Calc.Localization.ElectricaCalcLocalizationDictionary.Макс_Доп_ПадениеНапр__,
		          Category = Calc.Localization.ElectricaCalcLocalizationDictionary.Доп_Падение_Напряжения)]
		public double MaxDeltaU
		{
			// The drop limit starts at 5 and rejects negatives by ignoring them, while 0 is
			// accepted.
			get => _permissibleFallVoltageEnergy;
			set
			{
				if (value < 0)
				{
					return;
				}
				_permissibleFallVoltageEnergy = value;
			}
		}

		#endregion

		[Property(Text = Calc.Localization.ElectricaCalcLocalizationDictionary.ВзрыватьБлокиПриГенерации,
			Category = WireCommonLocalizationDictionary.Разное)]
		public bool DoBlockExplodeOfSchema
		{
			get => _doBlockExplodeOfSchema;
			set => _doBlockExplodeOfSchema = value;
		}

		private ProjectSettingsMode _projectMode;
		public ProjectSettingsMode ProjectMode
		{
			// Never returns null: if the field is null, for example after a setter call with null,
			// a new instance is created and cached on first read.
			get => _projectMode ??= new ProjectSettingsMode();
			set => _projectMode = value;
		}
		
		public void SetDefaultValues()
		{
			// VoltageData is reset first. MaxDeltaU then goes back to 5, and the mode is replaced
			// with a new instance, discarding any earlier mode state.
			VoltageData.SetDefault();

			MaxDeltaU = 5;
			ProjectMode = new ProjectSettingsMode();

		}

		internal void OnLoad()
		{
			// Reading through the property means that a missing mode is created before its OnLoad
			// runs.
			ProjectMode.OnLoad();
		}
	}

	#endregion
}
