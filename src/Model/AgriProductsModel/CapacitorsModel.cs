/*
 * sqlite-net row type for a capacitor catalog entry: product, type, rating and voltage as text,
 * plus CATNO, description, MRP, features and an IsMRPShown flag.
 */
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AgriProductsModel
{
public class CapacitorsModel
{
    /// <summary>
    /// Insert fills this in when it is left at 0.
    /// </summary>
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }

    public string Product { get; set; }

    public string Type { get; set; }

    public string Rating { get; set; }

    public string Voltage { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }

    public string Features { get; set; }

}
}
