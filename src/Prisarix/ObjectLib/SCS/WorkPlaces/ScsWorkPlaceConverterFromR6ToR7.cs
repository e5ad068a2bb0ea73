/*
 * Converts workplaces from a layout where ports sit under port objects to one where ports are
 * direct children of the workplace, linked to a database kit. ConvertR6WpToR7 opens every id
 * returned by the bank collection and skips anything that is not a ScsWorkPlace. For each
 * workplace it finds a kit by name in a cache built once per run, or creates one with
 * MakeR6StructureCopy. It then moves the ports onto the workplace, deletes the old port objects
 * and stores the kit's DbId. All modified objects are saved together at the end.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.Services;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    [Component]
    public sealed class ScsWorkPlaceConverterFromR6ToR7 : IScsWorkPlaceConverterFromR6ToR7
    {
        private readonly IWoBankCollection _bankCollection;
        private readonly IAcadNetFactory _netFactory;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;

        public ScsWorkPlaceConverterFromR6ToR7(IWoBankCollection bankCollection, IAcadNetFactory netFactory, IDatabaseProxyComponent databaseProxyComponent)
        {
            Guard.ThrowIf.Argument.IsNull(bankCollection, nameof(bankCollection));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));

            Guard.ThrowIf.Argument.IsNull(bankCollection, nameof(bankCollection));
            _bankCollection = bankCollection;
            _netFactory = netFactory;
            _databaseProxyComponent = databaseProxyComponent;
        }

        public void ConvertR6WpToR7()
        {
            var net = _netFactory.NewNet();
            _bankCollection.LoadBank();
            _bankCollection.GetBankColl(out var bundle, 2007);
            var dbKits = DbKitsCache();
            foreach (var id in bundle)
            {
                if (!(net.OpenObject(id) is ScsWorkPlace wp)) continue;
                // TryGetValue leaves dbKit null when the name is absent. A new kit is stored under
                // its DbName, which is copied from WorkPlaceName, so a second workplace with the
                // same name reuses that kit instead of creating another.
                dbKits.TryGetValue(wp.WorkPlaceName, out var dbKit);
                if (dbKit == null)
                {
                    dbKit = MakeR6StructureCopy(wp);
                    dbKits.Add(dbKit.DbName, dbKit);
                }

                foreach (var port in wp.WpPorts)
                {
                    // A port is taken out of its port object's ContentList before AddChild, so it
                    // is never listed under both parents.
                    if (!(port.ParentObject is ScsPortObject parentObject)) continue;
                    parentObject.ContentList.Remove(port);
                    wp.AddChild(port);
                }

                // The port objects are deleted only after the loop above has moved their ports
                // onto the workplace.
                foreach (var oldPortObject in wp.PortObjectList)
                {
                    var acadOldPortObject = (AcadObject)oldPortObject;
                    acadOldPortObject.Save();
                    acadOldPortObject.Delete();
                }

                wp.DbId = dbKit.DbId;
                wp.Modify();
            }

            // Changes are committed once, after every workplace has been processed.
            net.ModelObjects.SaveMeModifiedObjects();
        }

        /// <summary>
        /// Maps kit DbName to kit for every ScsWorkPlaceDbKit in the database. Data objects holding
        /// anything else are skipped. When several kits share a DbName, the first one met is kept
        /// and later ones are ignored.
        /// </summary>
        private Dictionary<string, ScsWorkPlaceDbKit> DbKitsCache()
        {
            var res = new Dictionary<string, ScsWorkPlaceDbKit>();
            foreach (var dataObject in _databaseProxyComponent.GetDb(typeof(ScsWorkPlaceDbKit))
                .DataTypedSources[typeof(ScsWorkPlaceDbKit)].DataObjects)
            {
                if (!(dataObject.Object is ScsWorkPlaceDbKit dbKit)) continue;
                if (!res.ContainsKey(dbKit.DbName))
                {
                    res.Add(dbKit.DbName, dbKit);
                }
            }

            return res;
        }

        /// <summary>
        /// Builds and saves a new kit that mirrors the workplace. It copies mounting height, name,
        /// title and layer. Each ScsPortObject child becomes a ScsPortObjectDbKit, taking the port
        /// object's Db when that is set. Each ScsPort under it becomes a ScsPortDbKit with its
        /// title and PortMark. Returns null when no database is found for the kit type.
        /// </summary>
        private ScsWorkPlaceDbKit MakeR6StructureCopy(ScsWorkPlace origWp)
        {
            var db = _databaseProxyComponent.GetDb(typeof(ScsWorkPlaceDbKit));
            if (db == null) return null;
            var dataObject = db.DataTypedSources[typeof(ScsWorkPlaceDbKit)].AddNewDataObject();
            var wpDbKit = dataObject.Object as ScsWorkPlaceDbKit;
            wpDbKit.MountHeight = origWp.MountingHeightMm;
            wpDbKit.DbName = origWp.WorkPlaceName;
            wpDbKit.Text = origWp.TitleName;
            wpDbKit.LayerName = origWp.LayerName;
            foreach (var portObject in origWp.GetChildren<ScsPortObject>())
            {
                var newPortObjectDbKit = new ScsPortObjectDbKit {Text = portObject.TitleName};
                if (portObject.Db != null)
                {
                    newPortObjectDbKit.Db = portObject.Db;
                }

                wpDbKit.Children.Add(newPortObjectDbKit);
                foreach (var scsPort in portObject.GetChildren<ScsPort>())
                {
                    var newPort = new ScsPortDbKit {Text = scsPort.TitleName, PortMark = scsPort.PortMark};
                    newPortObjectDbKit.Children.Add(newPort);
                }
            }

            dataObject.SaveObject(wpDbKit);
            return wpDbKit;
        }
    }
}
