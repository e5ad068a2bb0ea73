using Prisarix.Platform.WeakEventManager;
using System;
using Prisarix.ObjectLib.Core.Canals.CanalService;

namespace Prisarix.SCS
{
		/// <summary>
		/// Менеджер подписанных на опции каналов
		/// </summary>
		public sealed class CanalOptionsChangedWeakEventManager : CwWeakEventManager<CanalOptions, EventArgs, ICwWeakEventListener>
		{
				/// <summary>
				/// Текущий менеджер подписанных на опции каналов
				/// </summary>
				private static CanalOptionsChangedWeakEventManager CurrentManager => GetEventManager<CanalOptionsChangedWeakEventManager>();

				/// <summary>
				/// Подписать слушателя на изменение опций каналов
				/// </summary>
				/// <param name="source">Опции каналов</param>
				/// <param name="listener">Слушатель</param>
				public static void AddListener(CanalOptions source, ICwWeakEventListener listener)
				{
						// Subscribing a listener the first time for a source makes the base
						// manager call StartListening for that source.
						CurrentManager.ProtectedAddListener(source, listener);
				}

				/// <summary>
				/// Отписать слушателя от изменения опций каналов
				/// </summary>
				/// <param name="source">Опции каналов</param>
				/// <param name="listener">Слушатель</param>
				public static void RemoveListener(CanalOptions source, ICwWeakEventListener listener)
				{
						CurrentManager.ProtectedRemoveListener(source, listener);
				}

				/// <summary>
				/// Процедура, выполняющаяся при подписке слушателя на событие
				/// </summary>
				/// <param name="source">Источник</param>
				protected override void StartListening(CanalOptions source)
				{
						// The manager, not the listener, holds the handler on the options, so a
						// listener can be collected without unsubscribing.
						source.OptionsChanged += CanalOptionsChanged;
				}

				/// <summary>
				/// Forwards the options event to every weak listener still alive for that sender.
				/// </summary>
				private void CanalOptionsChanged(object sender, EventArgs e)
				{
						DeliverEvent(sender, e);
				}

				/// <summary>
				/// Процедура, выполняющаяся при отписке слушателя от события
				/// </summary>
				/// <param name="source">Источник</param>
				protected override void StopListening(CanalOptions source)
				{
						// Must remove exactly the handler added in StartListening, or the options
						// keep the manager reachable.
						source.OptionsChanged -= CanalOptionsChanged;
				}
		}
}
