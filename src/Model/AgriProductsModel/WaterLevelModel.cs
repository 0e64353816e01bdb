/*
 * sqlite-net row type keyed by an auto-increment Id, with Application, Voltage, CATNO,
 * description, MRP and features as text and an IsMRPShown flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AgriProductsModel
{
public class WaterLevelModel
{
    [AutoIncrement, PrimaryKey]
    public int Id { get; set; }

    public string Application { get; set; }

    public string Voltage { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }

    public string Features { get; set; }

}
}
