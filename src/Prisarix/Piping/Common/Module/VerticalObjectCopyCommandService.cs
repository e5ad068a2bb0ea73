/*
 * Runs an interactive command that copies data onto a chosen vertical object from sources the user
 * picks one after another. The destination is turned into a list of objects. A stand pipe or a
 * vertical canal trace gives itself, and a twin stand pipe gives its stand pipes. A source is used
 * only if it has parts of the destination's object type. The loop ends when the selection returns
 * a null id, and highlights are cleared on every exit, including exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Data;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Utils;
using Prisarix.WS.Consumers.CopyStructureGagConsumer;

namespace Prisarix.Piping.Common.Module
{
	[Component]
	public sealed class VerticalObjectCopyCommandService : BaseStructureObjectCopyCommandService, IVerticalObjectCopyCommandService
	{
		public VerticalObjectCopyCommandService(ISettingsService settingsService, IAcadHighlightManager acadHighlightManager,
			IScaledSelectionService scaledSelectionService, IAcadNetFactory netFactory)
			: base(settingsService, acadHighlightManager, scaledSelectionService, netFactory) { }

		#region IVerticalObjectCopyCommandService Members

		public override void CopyDataCommand(GlobalId id, bool copyOwnerData)
		{
			try
			{
				// An id that opens none of the supported kinds gives an empty list, which ends the
				// command before anything is highlighted.
				List<IAcadObject> dstObjectList = this.GetObjects(id);

				if(dstObjectList.Count == 0)
				{
					return;
				}

				this.HighlightObject(id, true);

				// Computed once, so every later pick is filtered against the same type.
				Type sourceType = this.GetObjectType(dstObjectList);

				this._acadHighlightManager.AcadConsolePrint("\n" + PipingCommonLocalizationDictionary.УкажитеОбъектДляКопированияДанных.GetLocalizedString());

				for(;;)
				{
					GlobalId srcId =
						this._scaledSelectionService.SelectWo("\n" + PipingCommonLocalizationDictionary.УкажитеОбъектДляКопированияДанных.GetLocalizedString());

					if(srcId.IsNull)
					{
						break;
					}

					// Parts of other types are dropped, and a pick with no matching parts is
					// ignored so the prompt repeats.
					List<IAcadObject> srcObjectList = this.GetObjects(srcId).Where(o => o.Type == sourceType).ToList();

					if(srcObjectList.Count == 0)
					{
						continue;
					}

					bool res = this.TryCopyData(dstObjectList, srcObjectList, copyOwnerData);

					if(res)
					{
						this.HighlightObject(srcId, false);
					}

					// After a failed copy, a message that data moves only between objects of one
					// system is printed, and only when the destination is a tube system.
					if(!res)
					{
						if(srcObjectList.Count > 0)
						{
							if(dstObjectList.FirstOrDefault() is ITubeSystem)
								this._acadHighlightManager.AcadConsolePrint("\n" +
								                                            PipingCommonLocalizationDictionary.ПереносДанныхДоступенМеждуОбъектамиТолькоОднойСистемы
									                                            .GetLocalizedString());
						}
					}
				}
			}
			finally
			{
				// Runs on a break and on exceptions alike, so no highlight remains after the
				// command.
				this._acadHighlightManager.UnhighlightObjects();
			}
		}

		#endregion

		/// <summary>
		/// Opens the id in a new net on each call. The checks run in order, and the first matching
		/// kind decides the result.
		/// </summary>
		private List<IAcadObject> GetObjects(GlobalId dstId)
		{
			IAcadObject dstIdObj = this._netFactory.NewNet().OpenObject(dstId);

			{
				TbStandPipe res = dstIdObj as TbStandPipe;
				if(res != null)
				{
					return new List<IAcadObject> {res};
				}
			}

			{
				TbTwinStandPipe res = dstIdObj as TbTwinStandPipe;
				if(res != null)
				{
					return res.StandPipes.Select(o => (IAcadObject) o).ToList();
				}
			}

			{
				IAcadVerticalCanalTrace res = dstIdObj as IAcadVerticalCanalTrace;
				if(res != null)
				{
					return new List<IAcadObject> {res};
				}
			}
			return new List<IAcadObject>();
		}
	}
}
