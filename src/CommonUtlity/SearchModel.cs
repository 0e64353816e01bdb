/*
 * Holds catalog fields as plain strings: number, description, MRP text, family, subfamily and
 * color.
 */
namespace CyleRa.CommonUtlity
{
    public class SearchModel
    {
		public string CATNO { get; set; }
		public string Description { get; set; }
		public string MRP { get; set; }
		public string Family { get; set; }
		public string SubFamily { get; set; }
		public string Color { get; set; }
	}
}
