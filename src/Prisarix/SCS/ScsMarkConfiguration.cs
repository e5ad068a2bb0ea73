using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace Prisarix.SCS
{
	/// <summary>
	/// Конфигурация маркировки
	/// </summary>
	[Serializable]
	public class ScsMarkConfiguration
	{
		#region Поля

		/// <summary>
		/// Обработчик события изменение записи
		/// </summary>
		[XmlIgnore]
		private readonly System.EventHandler recChangedHandler;

		/// <summary>
		/// Список записей
		/// </summary>
		protected List<ScsMarkRec> _markRecList = new List<ScsMarkRec>();

		#endregion

		#region Конструктор

		/// <summary>
		/// Конструктор
		/// </summary>
		public ScsMarkConfiguration()
		{
			// One handler instance is kept so that Detach removes exactly what Attach added.
			recChangedHandler = new EventHandler(OnRecCnahged);
		}

		#endregion

		#region Виртуальные методы

		/// <summary>
		/// Наполняет данными абстрактную комбинацию
		/// </summary>
		protected virtual void FillData()
		{
			
		}

		#endregion

		#region Событие - изменение маркировки

		/// <summary>
		/// Событие - маркировка изменена
		/// </summary>
		[field: NonSerialized, XmlIgnore]
		public event System.EventHandler MarkChanged;

		/// <summary>
		/// Генерирует событие - маркировка изменена
		/// </summary>
		private void OnMarkChanged()
		{
			// Copying the delegate first would stop a handler removed in between from causing a
			// NullReferenceException.
			if (MarkChanged != null)
			{
				MarkChanged(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Обработка событий записей

		/// <summary>
		/// Подключает события записей
		/// </summary>
		public void AttachRecEvents()
		{
			// Iterates the raw field without filling defaults, so records added later by FillData
			// are not subscribed.
			foreach (ScsMarkRec markRec in _markRecList)
			{
				// Calling Attach twice subscribes twice, and each change then fires MarkChanged
				// twice.
				markRec.RecChanged += recChangedHandler;
			}
		}

		/// <summary>
		/// Отключает события записей
		/// </summary>
		public void DetachRecEvents()
		{
			foreach (ScsMarkRec markRec in _markRecList)
			{
				markRec.RecChanged -= recChangedHandler;
			}
		}

		#endregion

		#region Обработчики событий

		/// <summary>
		/// Обработчик изменения записи
		/// </summary>
		private void OnRecCnahged(object sender, System.EventArgs arg)
		{
			OnMarkChanged();
		}

		#endregion

		#region Методы

		/// <summary>
		/// Получает абстрактное имя конфигурации маркировки (с точками)
		/// </summary>
		[XmlIgnore]
		public string MarkAbstractName
		{
			get
			{
				// Records are joined in order with dots, each as prefix, short name and suffix.
				// Prefix "A", name "R", no suffix, followed by "P" gives "AR.P". No used records
				// gives an empty string.
				StringBuilder sb = new StringBuilder();
				List<ScsMarkRec> markData = MarkData;
				for (int b = 0; b < markData.Count; b++)
				{
					if (b != 0)
					{
						sb.Append(".");
					}
					sb.Append(markData[b].Prefix);
					sb.Append(markData[b].ShortName);
					sb.Append(markData[b].Suffix);
				}

				return sb.ToString();
			}
		}		

		/// <summary>
		/// Получает список записей маркировки по порядку
		/// </summary>
		[XmlIgnore]
		public List<ScsMarkRec> MarkData
		{
			get
			{
				// Only records marked as used are kept; the list is rebuilt on each call.
				List<ScsMarkRec> returnRecList = new List<ScsMarkRec>();
				foreach (ScsMarkRec markRec in MarkRecList)
				{
					if (markRec.IsUsing == true)
					{
						returnRecList.Add(markRec);
					}
				}
				// Insertion sort is stable, so records with the same ordinal number keep their
				// list order.
				Prisarix.Studio.CollectionUtills.InsertionSort(returnRecList, ScsMarkRecComparison);
				return returnRecList;
			}
		}

		/// <summary>
		/// Компоратор записей конфигурации
		/// </summary>
		/// <param name="markRec1">Запись 1</param>
		/// <param name="markRec2">Запись 2</param>
		/// <returns>Результат компоратора</returns>
		private int ScsMarkRecComparison(ScsMarkRec markRec1, ScsMarkRec markRec2)
		{
			// A plain subtraction, so ordinal numbers must stay small enough not to overflow int.
			return markRec1.OrdinalNumber - markRec2.OrdinalNumber;
		}

		/// <summary>
		/// Получает/задает список записей
		/// </summary>
		[XmlIgnore]
		public List<ScsMarkRec> MarkRecList
		{
			get
			{
				// Defaults are filled lazily the first time the list is empty. An empty list that
				// is set later is filled again on the next read.
				if (_markRecList.Count == 0)
				{
					FillData();
				}
				return _markRecList;
			}
			// The list is taken as it is, without attaching events; call AttachRecEvents again
			// after a set.
			set { _markRecList = value; }
		}

		/// <summary>
		/// Возможность сериализации листа записей маркировки портов
		/// </summary>
		[XmlArray]
		public List<ScsMarkRec> MarkRecListXmlSerializer
		{
			// The XML path reads the raw field, so defaults from FillData are not serialized
			// unless they were filled before.
			get { return _markRecList; }
			set { _markRecList = value; }
		}

		/// <summary>
		/// Преобразует данные в строку
		/// </summary>
		/// <returns>Строка</returns>
		public override string ToString()
		{
			return MarkAbstractName;
		}

		/// <summary>
		/// Получение массива
		/// </summary>
		/// <returns></returns>
		public List<int> GetArray()
		{
			// Returns the port mark codes of the used records in ordinal order.
			List<int> tempMassive = new List<int>();
			foreach (ScsMarkRec item in MarkData)
			{
				tempMassive.Add((int)item.PortMark);
			}
			return tempMassive;
		}

		/// <summary>
		/// Заполнение объекта из массива
		/// </summary>
		/// <param name="list"></param>
		public void SetFromArray(List<ScsMarkRec> list)
		{

			// Only records already in this configuration are updated. Entries in the list with
			// unknown marks are ignored, and records not found in it are left unchanged.
			foreach (ScsMarkRec item in MarkRecList)
			{
				// When the same mark appears more than once, the first entry wins.
				ScsMarkRec temp = GetMarkRec(list, item.PortMark);
				if (temp != null)
				{
					item.Prefix = temp.Prefix;
					item.Suffix = temp.Suffix;
					item.IsUsing = temp.IsUsing;
					item.OrdinalNumber = temp.OrdinalNumber;
				}

			}
		}

		/// <summary>
		/// Получение записи по маркировке порта
		/// </summary>
		/// <param name="list"></param>
		/// <param name="markType"></param>
		private ScsMarkRec GetMarkRec(List<ScsMarkRec> list, ScsPortMarkEnum markType)
		{
			foreach (ScsMarkRec item in list)
			{
				if (item.PortMark == markType)
				{
					return item;
				}
			}
			return null;
		}

		#endregion
	}
}
