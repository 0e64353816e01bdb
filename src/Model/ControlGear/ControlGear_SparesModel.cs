/*
 * sqlite-net row type for a spares entry, keyed by an auto-increment Id. Groups, SubFamily,
 * TypeOfProduct, Frames and CoilVoltage are text, with CATNO, description, features, MRP and an
 * IsMRPShown flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.ControlGear
{
public class ControlGear_SparesModel
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }

        public string Groups { get; set; }

        public string SubFamily { get; set; }

    public string TypeOfProduct { get; set; }


    public string Frames { get; set; }

    public string CoilVoltage { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string Features { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }

}
}
