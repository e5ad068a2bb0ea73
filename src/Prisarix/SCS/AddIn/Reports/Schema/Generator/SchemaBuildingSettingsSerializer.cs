/*
 * Saves SchemaBuildingSettings as a table file that holds only its post list. On load,
 * BuildingIndex is restored from the first post. A missing file yields an empty model that is not
 * refreshed.
 */
using System.IO;
using Prisarix.SCS.Reports.SchemaReport;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;

namespace Prisarix.SCS.AddIn.Reports.Schema.Generator
{
	internal sealed class SchemaBuildingSettingsSerializer : IObjectSerializer
	{
		public void Serialize(string fileName, object obj)
		{
			var data = obj as SchemaBuildingSettings;
			// Objects of any other type are not written, and no error is raised.
			if (data == null)
			{
				return;
			}
			TableFile.Save(data.PostList, fileName);
		}

		public object Deserialize(string fileName)
		{
			var model = new SchemaBuildingSettings();
			if (!File.Exists(fileName))
			{
				return model;
			}
			foreach (var post in TableFile.Open<Post>(fileName))
			{
				model.PostList.Add(post);
			}
			if (model.PostList.Count != 0)
			{
				model.BuildingIndex = model.PostList[0].BuildingIndex;
			}
			model.RefreshRootItem();
			return model;
		}
	}
}
