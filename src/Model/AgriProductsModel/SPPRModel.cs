/*
 * sqlite-net row type keyed by an auto-increment Id. Method, Type, Product, Voltage and Connector
 * are text columns, plus CATNO, description, MRP, features and an IsMRPShown flag.
 */
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AgriProductsModel
{
public class SPPRModel
{
    [AutoIncrement, PrimaryKey]
    public int Id { get; set; }

    public string Method { get; set; }

    public string Type { get; set; }

    public string Product { get; set; }

    public string Voltage { get; set; }

    public string Connector { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string MRP { get; set; }
    /// <summary>
    /// A separate flag from the MRP text itself, kept in its own column.
    /// </summary>
    public bool IsMRPShown { get; set; }

    public string Features { get; set; }

}
}
