/*
 * Describes one fuse catalogue row persisted with sqlite-net; its key property is ID in capitals,
 * unlike the Id used by the other PowerGear rows.
 */
using SQLite;

namespace CyleRa.Model.PowerGear
{
    public class Fuses
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string Product { get; set; }
        public string Type_of_Fuse { get; set; }
        public string Current_Rating { get; set; }
        public string Size { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
