using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE
{
	/// <summary>
	/// Представляет собой результат проверки проекта.
	/// </summary>
	public sealed class CaeCheckErrorObj : INotifyPropertyChanged
	{
		/// <summary>
		/// Физически в проекте отсутствует объект, 
		/// который описывается проверкой, 
		/// но нужно проверить запись в БД.
		/// Идентификатор записи.
		/// </summary>
		public int DataBaseErrorObjectId { get; set; } = -1;

		/// <summary>
		/// Объекты, к которым относится данная ошибка,
		/// возможно будут пустым при проверках на базу.
		/// </summary>
		public List<IAcadObject> ErrorObject = new List<IAcadObject>();

		/// <summary>
		/// Сообщение, описывающее ошибку.
		/// </summary>
		[ColumnInfo(Name = "ErrorMsg", Text = PlatformLocalizationDictionary.Текст, Width = 80, WordWrap = true,
			ReadOnly = true, ColumnNumber = 1)]
		public string ErrorMsg { get; } = string.Empty;
		
		/// <summary>
		/// Инициализирует экземпляр класса <see cref="CaeCheckErrorObj"/>.
		/// </summary>
		public CaeCheckErrorObj()
		{
		}

		/// <summary>
		/// Инициализирует экземпляр класса <see cref="CaeCheckErrorObj"/> с указанным сообщением об ошибке.
		/// </summary>
		/// <param name="errorMsg">Сообщение, описывающее ошибку.</param>
		public CaeCheckErrorObj(string errorMsg)
		{
			ErrorMsg = errorMsg;
		}

		/// <summary>
		/// A new error starts unrepaired; GetRepairObject sets this to false.
		/// </summary>
		private bool _isNotRepaired = true;

		/// <summary>
		/// Указывает, была ли исправлена ошибка.
		/// Если равно true, то ошибка не была исправлена, иначе исправлена.
		/// </summary>
		public bool IsNotRepaired
		{
			get => _isNotRepaired;
			set
			{
				_isNotRepaired = value;
				InvokePropertyChanged(new PropertyChangedEventArgs("IsNotRepaired"));
			}
		}

		/// <summary>
		/// Указывает, является ли данная ошибка проверкой CAD.
		/// Если <c>true</c>, то данная ошибка является проверкой CAD,
		/// если <c>false</c>, то данная ошибка не является проверкой CAD.
		/// </summary>
		public bool IsCadCheck => ErrorObject.Count > 0;

		/// <summary>
		/// Указывает, является ли данная ошибка проверкой базы.
		/// Если <c>true</c>, то данная ошибка является проверкой базы,
		/// если <c>false</c>, то данная ошибка не является проверкой базы.
		/// </summary>
		public bool IsDbCheck => DataBaseErrorObjectId > 0;
		
		/// <summary>
		/// Тип данных, с которыми связанна ошибка.
		/// </summary>
		public Type DataObjType { get; set; }

		private readonly HashSet<string> _plans = new HashSet<string>();

		/// <summary>
		/// Формат отображаемых объектов
		/// </summary>
		[ColumnInfo(Name = "Plan", Text = CadToolwareLocalizationDictionary.Формат, Width = 20, ReadOnly = true, ColumnNumber = 2)]
		public string Plan =>
			_plans.Aggregate(string.Empty, (current, p) => current + p + Environment.NewLine).
				   TrimEnd(Environment.NewLine.ToCharArray());

		/// <summary>
		/// добавить объект ошибки
		/// </summary>
		/// <param name="obj"></param>
		public void AddErrorObj(IAcadObject obj)
		{
			if (obj == null)
			{
				return;
			}

			// Only nodes are stored: a plain object is replaced by its MainOwner when that is a
			// node, and is ignored otherwise.
			IAcadNode node = null;
			if (obj is IAcadNode)
			{
				node = (IAcadNode)obj;
			}
			else if (obj.MainOwner is IAcadNode)
			{
				node = (IAcadNode)obj.MainOwner;
			}

			// Each node is stored once, and the HashSet keeps sheet names distinct, so repeat
			// calls add nothing.
			if (node != null && !ErrorObject.Contains(node))
			{
				ErrorObject.Add(node);
			}

			if (node != null)
			{
				_plans.Add(node.GetPaperName());
			}
		}

		/// <summary>
		/// Возвращает строковое представление текущего экземпляра CaeCheckErrorObj.
		/// </summary>
		/// <returns> Строковое представление текущего экземпляра CaeCheckErrorObj.
		/// </returns>
		public override string ToString()
		{
			return ErrorMsg;
		}

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Insure all subscribers of the PropertyChanged event are notified.
		/// </summary>
		/// <param name="e">PropertyChangedEventArgs.</param>
		public void InvokePropertyChanged(PropertyChangedEventArgs e)
		{
			PropertyChanged?.Invoke(this, e);
		}
	}

	/// <summary>
	/// Предоставляет методы расширения для проверок.
	/// </summary>
	public static class CheckExtensions
	{
		/// <summary>
		/// Получает объект для ремонта из объекта ошибки.
		/// </summary>
		/// <typeparam name="T">Тип объекта для получения.</typeparam>
		/// <param name="check">Проверка.</param>
		/// <param name="checkObj">Объект ошибки.</param>
		/// <returns>Объект ремонта или null, если объект не найден.</returns>
		public static T GetRepairObject<T>(this IAutoRepairCheck check, CaeCheckErrorObj checkObj)
			where T : class
		{
			if (checkObj == null)
			{
				return null;
			}

			// Taking the repair object removes the error from the list and marks it repaired, even
			// when no object comes back.
			check.ErrorList.Remove(checkObj);
			checkObj.IsNotRepaired = false;
			// Only the first linked object is returned; null when there are none or its type is
			// not T.
			return checkObj.ErrorObject.Count == 0 ? null : checkObj.ErrorObject[0] as T;
		}

		/// <summary>
		/// Обновляет изображение и количество ошибок проверки.
		/// </summary>
		/// <param name="check">Проверка для обновления.</param>
		public static void UpdateImage(this ICheck check)
		{

			// ErrorCount is reset from the list size, replacing any count built up while checks
			// ran.
			check.ErrorCount = check.ErrorList.Count;
			if (check.ErrorCount == 0)
			{
				check.Image = Images.Good;
				return;
			}

			check.Image = Images.fault;
			// A failing child check also marks its parent composite check as faulted; a passing
			// one leaves the parent unchanged.
			var checkComp = check.Parent as ChecksLib.CaeBaseCheck;
			if (checkComp is not null)
			{
				checkComp.Image = Images.fault;
			}
		}
	}
}
