/*
 * Rebuilds feeder contents in a data source whose feeders failed to load device references stored
 * under the property names SafeAutomat, SafeFuse, Uzo, Starter, KnifeSwitch and
 * FrequenceTransformer. Convert walks each bus object's feeders under a progress window. For each
 * feeder, ConvertFider scans the load errors and records the referenced object id per device type,
 * then FillFider adds gadgets for the feeder's filling kind using those ids. The id table belongs
 * to the converter instance, so ids found on one feeder are reused for later feeders in the same
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    internal sealed class DbFiderKitItemConverter : IDbConverter
    {
	    /// <summary>
	    /// Maps the property name reported in a load error to the device type it referred to.
	    /// </summary>
	    private readonly Dictionary<string, Type> _obsoletePrps = new Dictionary<string, Type>();
	    /// <summary>
	    /// Device type to the last object id recorded for it; it is never cleared between feeders
	    /// or buses.
	    /// </summary>
	    private readonly Dictionary<Type, int> _fiderGadgets = new Dictionary<Type, int>();

		public DbFiderKitItemConverter()
	    {
		    _obsoletePrps["SafeAutomat"] = typeof(DbElAutomat);
		    _obsoletePrps["SafeFuse"] = typeof(DbElSafeDevice);
		    _obsoletePrps["Uzo"] = typeof(DbElUzo);
		    _obsoletePrps["Starter"] = typeof(DbElStarter);
		    _obsoletePrps["KnifeSwitch"] = typeof(DbElKnifeSwitch);
		    _obsoletePrps["FrequenceTransformer"] = typeof(DbElFrequenceTransformer);
		}

	    [Obsolete]
        public void Convert(IDataTypedSource dataTypedSource)
        {
            // An empty source returns before any progress window is created.
            if (dataTypedSource.DataObjects.Count == 0)
                return;

            CwPlatform.ResolveNotNull<IProgressShowerFactory>().CreateInstance(string.Format(ElsLocalizationDictionary.КонвертированиеФидеров__0_.GetLocalizedString(), dataTypedSource.Text), dataTypedSource.DataObjects.Count)
                .Start(state =>
                {
                    state.ProgressHeaderText = string.Format(ElsLocalizationDictionary.КонвертированиеФидеров__0_.GetLocalizedString(), dataTypedSource.Text);

                    // Enumerates a copy of the source's objects, so changes made while converting
                    // do not alter the sequence being walked.
                    var dataObjects = new List<IDataObject>();
                    dataObjects.AddRange(dataTypedSource.DataObjects);

                    int value = 0;
                    int count = dataObjects.Count;

                    foreach (var dataObject in dataObjects)
                    {
                        state.ProgressText = dataObject.Text;

                        var fiderDbBus = dataObject.Object as IFiderDbBus;
                        // Objects that are not buses are skipped and do not advance the progress
                        // value.
                        if (fiderDbBus != null)
                        {
                            // Walks a copy of the feeder list, so adding gadgets cannot change the
                            // collection being enumerated.
                            foreach (var dbElFider in new List<DbElFiderKitItem>(fiderDbBus.FiderList))
                            {
	                            ConvertFider(dbElFider);
                            }

                            value++;
                            // The double cast avoids integer division. For example, value 3 of
                            // count 4 gives 3.0/4*100 = 75, whereas integer division would give 0.
                            state.ProgressValue = (int)((double)value / count * 100);
                        }
                    }
                });
        }

	    [Obsolete]
        private void ConvertFider(DbElFiderKitItem dbElFiderKitItem)
        {
            // A feeder with no error list keeps its current contents.
            if (dbElFiderKitItem.LoadFieldErrors == null)
                return;
            
            foreach (var error in dbElFiderKitItem.LoadFieldErrors)
            {
	            var dbKitDbObjectRefFieldError = error as DbKitDbObjectRefFieldError;
                // Only object-reference errors whose property name is one of the six known names
                // are considered.
                if (dbKitDbObjectRefFieldError != null && _obsoletePrps.TryGetValue(dbKitDbObjectRefFieldError.Property.Name, out var type))
                {
	                // Ids are kept only for device types that this feeder's filling actually uses.
	                if (ElFiderFillingResolver.IsFiderGadgetSupported(dbElFiderKitItem, type))
	                {
	                    // Assigns through the indexer, so a later error for the same type
	                    // overwrites the earlier id.
	                    _fiderGadgets[type] = dbKitDbObjectRefFieldError.Id;
					}
				}
            }


            // Runs after the scan, so ids picked up from this fider's errors are already in the
            // table. A fider whose filling needs a device type with no recorded id is left unfilled.
            if (_obsoletePrps.Values.Any(t => ElFiderFillingResolver.IsFiderGadgetSupported(dbElFiderKitItem, t) && !_fiderGadgets.ContainsKey(t)))
                return;
            // At this point, every type the filling needs has an id, so the lookups in FillFider
            // find their keys.
            FillFider(dbElFiderKitItem);
        }


		[Obsolete]
        private void FillFider(DbElFiderKitItem dbElFiderKitItem)
        {
	        // Adds components in their order along the feeder.
	        switch (dbElFiderKitItem.FiderFilling)
	        {
				case ElFiderFillingEnum.AUTOMAT:
					

					// Each gadget is added with the id recorded for its device type.
					dbElFiderKitItem.AddFiderGadget(typeof(DbElAutomatGadget), _fiderGadgets[typeof(DbElAutomat)]);

					break;

				case ElFiderFillingEnum.AUTOMAT_UZO:
					

					dbElFiderKitItem.AddFiderGadget(typeof(DbElAutomatGadget), _fiderGadgets[typeof(DbElAutomat)]);
					dbElFiderKitItem.AddFiderGadget(typeof(DbElUzoGadget), _fiderGadgets[typeof(DbElUzo)]);
					

					break;

				case ElFiderFillingEnum.AUTOMAT_STARTER:
					

					dbElFiderKitItem.AddFiderGadget(typeof(DbElAutomatGadget), _fiderGadgets[typeof(DbElAutomat)]);
					dbElFiderKitItem.AddFiderGadget(typeof(DbElStarterGadget), _fiderGadgets[typeof(DbElStarter)]);
					

					break;

				case ElFiderFillingEnum.KNIFE:
					

					dbElFiderKitItem.AddFiderGadget(typeof(DbElKnifeSwitchGadget), _fiderGadgets[typeof(DbElKnifeSwitch)]);

					break;

				case ElFiderFillingEnum.KNIFE_UZO:
					

					dbElFiderKitItem.AddFiderGadget(typeof(DbElKnifeSwitchGadget), _fiderGadgets[typeof(DbElKnifeSwitch)]);
					dbElFiderKitItem.AddFiderGadget(typeof(DbElUzoGadget), _fiderGadgets[typeof(DbElUzo)]);
					

					break;

				case ElFiderFillingEnum.KNIFE_FUSE:
					

					dbElFiderKitItem.AddFiderGadget(typeof(DbElKnifeSwitchGadget), _fiderGadgets[typeof(DbElKnifeSwitch)]);
					dbElFiderKitItem.AddFiderGadget(typeof(DbElSafeDeviceGadget), _fiderGadgets[typeof(DbElSafeDevice)]);
					

					break;

				case ElFiderFillingEnum.FUSE:
					

					dbElFiderKitItem.AddFiderGadget(typeof(DbElSafeDeviceGadget), _fiderGadgets[typeof(DbElSafeDevice)]);

					break;

				case ElFiderFillingEnum.STARTER:
					

					dbElFiderKitItem.AddFiderGadget(typeof(DbElStarterGadget), _fiderGadgets[typeof(DbElStarter)]);

					break;

				case ElFiderFillingEnum.FREQUENCY_TRANSFORMER:
					

					dbElFiderKitItem.AddFiderGadget(typeof(DbElFreqTransformerGadget), _fiderGadgets[typeof(DbElFrequenceTransformer)]);

					break;

				case ElFiderFillingEnum.UZO:
					

					dbElFiderKitItem.AddFiderGadget(typeof(DbElUzoGadget), _fiderGadgets[typeof(DbElUzo)]);

					break;

				case ElFiderFillingEnum.KNIFE_STARTER:
					

					dbElFiderKitItem.AddFiderGadget(typeof(DbElKnifeSwitchGadget), _fiderGadgets[typeof(DbElKnifeSwitch)]);
					dbElFiderKitItem.AddFiderGadget(typeof(DbElStarterGadget), _fiderGadgets[typeof(DbElStarter)]);
					

					break;

				case ElFiderFillingEnum.KNIFE_AUTOMAT:
					

					dbElFiderKitItem.AddFiderGadget(typeof(DbElKnifeSwitchGadget), _fiderGadgets[typeof(DbElKnifeSwitch)]);
					dbElFiderKitItem.AddFiderGadget(typeof(DbElAutomatGadget), _fiderGadgets[typeof(DbElAutomat)]);
					

					break;

				case ElFiderFillingEnum.KNIFE_AUTOMAT_KNIFE:
					

					dbElFiderKitItem.AddFiderGadget(typeof(DbElKnifeSwitchGadget), _fiderGadgets[typeof(DbElKnifeSwitch)]);
					dbElFiderKitItem.AddFiderGadget(typeof(DbElAutomatGadget), _fiderGadgets[typeof(DbElAutomat)]);
					// The knife switch is added a second time with the same id, placing one on
					// each side of the automat.
					dbElFiderKitItem.AddFiderGadget(typeof(DbElKnifeSwitchGadget), _fiderGadgets[typeof(DbElKnifeSwitch)]);
					

					break;				
			}
        }

        public int PriorityLevel
        {
            // Always reports priority 0.
            get { return 0; }
        }
    }
}
