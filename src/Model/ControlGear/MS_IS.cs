/*
 * sqlite-net row type keyed by an auto-increment Id. It has a numeric HP_Rating, text columns
 * Groups, Relay_Range, Coil_Voltage, Feeder, Contactor_Type and Starter_Type, then CATNO,
 * description, MRP, features and an IsMRPShown flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.ControlGear
{
public class MS_IS
{
    [AutoIncrement, PrimaryKey]
    public int Id { get; set; }

    public string Groups { get; set; }

    /// <summary>
    /// Nullable, so a row may have no value here; numeric, so it compares as a number, unlike the
    /// text columns.
    /// </summary>
    public double? HP_Rating { get; set; }


    public string Relay_Range { get; set; }


    public string Coil_Voltage { get; set; }


    public string Feeder { get; set; }


    public string Contactor_Type { get; set; }


    public string Starter_Type { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }

    public string Features { get; set; }

}
}
