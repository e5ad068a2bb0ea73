global using System.Collections;
global using System.Collections.Generic;
global using System.ComponentModel;
global using System.Linq;

global using JetBrains.Annotations;

global using Prisarix.Acad;
global using Prisarix.Acad.Database;
global using Prisarix.Acad.Localization;
global using Prisarix.CAE;
global using Prisarix.CAE.Project.Model;
global using Prisarix.CAE.Project.Providers;
global using Prisarix.CAE.RoomsAndFloors;
global using Prisarix.Cad.Toolware;
global using Prisarix.Kit;
global using Prisarix.Kit.Service;
global using Prisarix.ObjectLib.WireCommon.Db;
global using Prisarix.ObjectLib.WireCommon.Db.Localization;
global using Prisarix.Platform.Localization;
global using Prisarix.Studio;
global using Prisarix.Studio.Setting;
global using Prisarix.Studio.Tree;
