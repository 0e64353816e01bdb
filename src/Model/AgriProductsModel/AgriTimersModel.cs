/*
 * sqlite-net row type for a timer catalog entry, with an auto-increment Id key and text columns
 * including CATNO and MRP, plus an IsMRPShown flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AgriProductsModel
{
public class AgriTimersModel
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }

    public string Product { get; set; }

    public string On_Delay_Time { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }

    public string Features { get; set; }

}
}
