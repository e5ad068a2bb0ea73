using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Prisarix.Cad;

namespace Prisarix.Acad
{
	/// <summary>
	/// Base for objects in a master/slave hierarchy. The slave keeps a reference to its master and
	/// the master keeps a list of slave refs, and the private Set/Add/Remove methods keep both
	/// sides in step. IsMaster and IsSlave gate every change.
	/// </summary>
	[Serializable]
	public abstract class AcadMasterSlaveObject : AcadObject, IAcadMasterSlaveObject
	{
		// Дата последней модификации формата данных объекта.
		public const int Version = 3;

		/// <summary>
		/// Событие - о удалении слэйва из списка всех слэйвов.
		/// </summary>
		public event EventHandler<SlaveCollectionChangedEventArgs> OnRemoveSlave;

		/// <summary>
		/// Событие - о добавлении слэйва из списка всех слэйвов.
		/// </summary>
		public event EventHandler<SlaveCollectionChangedEventArgs> OnAppendSlave;

		/// <summary>
		/// Событие - об удалении порта из списка всех портов.
		/// </summary>
		public event EventHandler<SlaveCollectionChangedEventArgs> OnRemovePort;

		/// <summary>
		/// Событие - о добавлении порта в список всех портов.
		/// </summary>
		public event EventHandler<SlaveCollectionChangedEventArgs> OnAppendPort;

		/// <summary>
		///  Список объектов, зависимых от данного.
		/// </summary>
		private readonly List<AcadObjectRef> _slaveList = new List<AcadObjectRef>();

		private readonly AcadObjectRef _master;

		#region Конструктор

		protected AcadMasterSlaveObject(IAcadNet net)
			: base(net)
		{
			// The master ref is created with this object as owner and starts empty, with a null id
			// and no object, until SetMaster fills it.
			_master = new AcadObjectRef(this);
		}

		#endregion Конструктор

		#region Методы

		protected override void OnDelete()
		{
			// Deleting a master detaches every slave first, so no slave keeps a master id that
			// points at a deleted object.
			RemoveAll();
		}

		#endregion Методы

		#region Свойства

		protected bool IsMaster { get; set; }

		protected bool IsSlave { private get; set; }

		#region MasterObject

		/// <summary>
		/// Мастер в иерархической структуре объектов.
		/// </summary>
		public IAcadMasterSlaveObject Master
		{
			get
			{
				return _master.RefObject as IAcadMasterSlaveObject;
			}

			set
			{
				// A value that is not an AcadMasterSlaveObject becomes null here, so it clears the
				// master instead of setting it.
				SetMaster(value as AcadMasterSlaveObject);
			}
		}

		/// <summary>
		/// Назначает Master-объект.
		/// </summary>
		/// <param name="value">Мастер-объект.</param>
		private void SetMasterPrivate(IAcadObject value)
		{
			// This only rewrites the slave side. The master's list is left untouched, so callers
			// must remove the list entry themselves, as RemoveSlave(GlobalId) and RemoveAll do.
			if (value == null)
			{
				_master.AcId = GlobalId.Null;
				_master.RefObject = null;
			}
			else
			{
				_master.AcId = value.AcId;
				_master.RefObject = value;
			}
			OnChangeMasterEvent();
		}

		/// <summary>
		/// Назначает Master для объекта.
		/// <param name="master">Мастер-объект.</param>
		/// </summary>
		private void SetMaster(AcadMasterSlaveObject master)
		{
			// Objects not marked as slaves ignore master assignment entirely, even when the value
			// is null.
			if (!IsSlave)
			{
				return;
			}

			// отменяем подчиненность старого master-объекта
			//
			if (!_master.AcId.IsNull)
			{
				// The old master is unlinked before the new one is set. Otherwise the object would
				// stay listed as a slave of both.
				if(_master.RefObject is AcadMasterSlaveObject oldMaster)
					oldMaster.RemoveSlavePrivate(this);

				_master.AcId = GlobalId.Null;
				_master.RefObject = null;
			}

			if (master != null)
			{
				// записываем идентификатор нового master-объекта
				//
				_master.AcId = master.AcId;

				// указываем на новый объект drawing
				//
				_master.RefObject = master;

				// The master side is updated last, after the ref holds the new id. AddSlavePrivate
				// adds nothing if the new master is not IsMaster, and then this object refers to a
				// master that does not list it.
				master.AddSlavePrivate(this);
			}

			Modify();
			OnChangeMasterEvent();
		}

		#endregion MasterObject

		#region DependentList

		/// <summary>
		/// Удаляет объект из списка dependent- объекта.
		/// </summary>
		/// <param name="slaveObj"></param>
		private void RemoveSlavePrivate(IAcadMasterSlaveObject slaveObj)
		{
			// This does nothing when this object is not a master or the slave has a null id. It
			// has no null check, so slaveObj must not be null.
			if (slaveObj.AcId.IsNull || !IsMaster)
				return;
			int pos = GetSlaveIndex(slaveObj.AcId);
			if (pos == -1)
				return;

			_slaveList.RemoveAt(pos);
			Modify();
			OnRemoveSlaveEvent(slaveObj);
		}

		/// <summary>
		/// Добавляет объект в список dependent.
		/// </summary>
		/// <param name="slaveObj"></param>
		private void AddSlavePrivate(IAcadMasterSlaveObject slaveObj)
		{
			if (slaveObj == null) return;
			if (slaveObj.AcId.IsNull || !IsMaster)
				return;
			// Duplicate ids are ignored, so each slave id appears at most once in the list.
			int pos = GetSlaveIndex(slaveObj.AcId);
			if (pos != -1)
				return;

			var objRef = new AcadObjectRef(this,_slaveList) { AcId = slaveObj.AcId, RefObject = slaveObj};
			_slaveList.Add(objRef);

			Modify();
			OnAppendSlaveEvent(slaveObj);
		}

		/// <summary>
		/// Удаляет объект из списка dependent- объекта.
		/// </summary>
		/// <param name="slaveObj"></param>
		public void RemoveSlave(IAcadMasterSlaveObject slaveObj)
		{
			if (slaveObj == null) return;
			if (slaveObj.AcId.IsNull || !IsMaster)
				return;
			int pos = GetSlaveIndex(slaveObj.AcId);
			if (pos == -1)
				return;

			// The list entry is not removed here. Setting Master to null makes the slave call back
			// into RemoveSlavePrivate, which removes it and raises OnRemoveSlave.
			slaveObj.Master = null;
			Modify();
		}

		/// <summary>
		/// Добавляет объект в список dependent.
		/// </summary>
		/// <param name="slaveObj"></param>
		public void AddSlave(IAcadMasterSlaveObject slaveObj)
		{
			if (slaveObj == null) return;
			if (slaveObj.AcId.IsNull || !IsMaster)
				return;
			int pos = GetSlaveIndex(slaveObj.AcId);
			if (pos != -1)
				return;

			// The link is made through the slave's Master setter. If that slave is not IsSlave,
			// nothing changes and the list stays as it was.
			slaveObj.Master = this;
		}

		/// <summary>
		/// Список подчиненных объектов.
		/// </summary>
		public virtual List<AcadObjectRef> SlaveList => _slaveList;

		/// <summary>
		/// Удаляет подчиненный объект из списка подчиненных
		/// </summary>
		/// <param name="id">Идентификатор подчиненного объекта.</param>
		public void RemoveSlave(GlobalId id)
		{
			if (id.IsNull)
				return;

			int pos = GetSlaveIndex(id);
			if (pos == -1)
				return;

			// The slave is unlinked directly, without the Master setter, because the entry is
			// removed below. Going through the setter would call RemoveSlavePrivate as well. An
			// entry whose object is not loaded is still removed, but no event is raised.
			if (_slaveList[pos].RefObject is AcadMasterSlaveObject obj)
			{
				obj.SetMasterPrivate(null);
				obj.Modify();
				OnRemoveSlaveEvent(obj);
			}
			_slaveList.RemoveAt(pos);

			Modify();
		}

		/// <summary>
		/// Удаляет все подчиненные объекты из списка подчиненных
		/// </summary>
		public virtual void RemoveAll()
		{
			// Slaves are unlinked through SetMasterPrivate, which leaves the list alone, so the
			// foreach never changes the collection it is walking. The list is cleared only
			// afterwards.
			foreach (var objRef in _slaveList)
			{
				if (objRef.RefObject is AcadMasterSlaveObject obj)
				{
					obj.SetMasterPrivate(null);
					obj.Modify();
					OnRemoveSlaveEvent(obj);
				}
			}

			_slaveList.Clear();
			Modify();
		}

		#endregion DependentList

		#region Events

		#region Slave

		private void OnRemoveSlaveEvent(IAcadMasterSlaveObject obj)
		{
			// Subscribers are notified before the SlaveRemoved override runs.
			OnRemoveSlave?.Invoke(this, new SlaveCollectionChangedEventArgs(obj));
			SlaveRemoved();
		}

		protected virtual void SlaveRemoved()
		{
		}

		private void OnAppendSlaveEvent(IAcadMasterSlaveObject obj)
		{
			OnAppendSlave?.Invoke(this, new SlaveCollectionChangedEventArgs(obj));
			SlaveAppended();
		}

		protected virtual void SlaveAppended()
		{
		}

		#endregion Slave

		#region Ports

		protected void OnRemovePortEvent(IAcadMasterSlaveObject obj)
		{
			OnRemovePort?.Invoke(this, new SlaveCollectionChangedEventArgs(obj));
		}

		protected void OnAppendPortEvent(IAcadMasterSlaveObject obj)
		{
			OnAppendPort?.Invoke(this, new SlaveCollectionChangedEventArgs(obj));
		}

		#endregion Ports

		#region Master

		private void OnChangeMasterEvent()
		{
			// OnObjectChanged runs before the subclass hook OnChangeMaster.
			OnObjectChanged();
			OnChangeMaster();
		}

		protected virtual void OnChangeMaster()
		{
		}

		#endregion Master

		#endregion Events

		/// <summary>
		/// Возвращает индекс объекта, подчиненного данному. В случае отсутствия, возвращает -1.
		/// </summary>
		private int GetSlaveIndex(GlobalId id)
		{
			// This is a linear search by id. It returns the first match, or -1 when nothing
			// matches, including on an empty list.
			for (int i = 0; i < _slaveList.Count; i++)
				if (_slaveList[i].AcId == id)
					return i;
			return -1;
		}

		#endregion Свойства
		
		#region Свойства для сериализации

		/// <summary>
		/// Мастер-объект для сериализации.
		/// </summary>
		[UgoPropertyAttribute(PrpType =  PropertyType.MasterSlaveRef)]
		public AcadObjectRef MasterIdForSerialization => !IsSlave ? null : _master;

		/// <summary>
		/// Список подчиненных объектов для сериализации.
		/// </summary>
		[UgoPropertyAttribute(PrpType =  PropertyType.SlaveRef)]
		public System.Collections.IList SlaveListForSerialization => !IsMaster ? null : _slaveList;

		#endregion Свойства для сериализации
	}
}
