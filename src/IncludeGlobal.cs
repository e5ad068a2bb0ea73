global using System;
global using System.Collections;
global using System.Collections.Generic;
global using System.Linq;

global using JetBrains.Annotations;

global using Microsoft.Win32;

global using Prisarix.Acad;
global using Prisarix.Acad.Ifaces;
global using Prisarix.Acad.Ifaces.Contours;
global using Prisarix.CAE;
global using Prisarix.CAE.RoomsAndFloors;
global using Prisarix.Common.Guard;
global using Prisarix.EBim;
global using Prisarix.Evos.Api.Model;
global using Prisarix.EVOS.EXPRESS;
global using Prisarix.Graphic;
global using Prisarix.IfcTools;
global using Prisarix.Kit;
global using Prisarix.Kit.Service;
global using Prisarix.NSD;
global using Prisarix.NSD.PlacementRule;
global using Prisarix.ObjectLib.WireCommon;
global using Prisarix.ObjectLib.WireCommon.Db;
global using Prisarix.ObjectLib.WireCommon.Db.Connector;
global using Prisarix.ObjectLib.WireCommon.Db.ConnPinout;
global using Prisarix.ObjectLib.WireCommon.Db.Localization;
global using Prisarix.ObjectLib.WireCommon.Db.RGMDocument;
global using Prisarix.ObjectLib.WireCommon.Db.Rows;
global using Prisarix.Platform.Localization;
global using Prisarix.SCS;
global using Prisarix.Studio;
global using Prisarix.Studio.CAD;
global using Prisarix.Studio.Setting;
global using Prisarix.Studio.Tree;
global using Prisarix.Utils;
