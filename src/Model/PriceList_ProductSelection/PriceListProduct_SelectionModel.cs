/*
 * Stores a project name and a section name as one sqlite-net row.
 */
using SQLite;

namespace CyleRa.Model.PriceList_ProductSelection
{
	public class PriceListProduct_SelectionModel
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }
		public string IdProjectName { get; set; }
		public string IdSectionName { get; set; }
	}
}
