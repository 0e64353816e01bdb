/*
 * sqlite-net row type for a flat cable entry, keyed by an auto-increment Id. Type, rating and
 * meter are text columns, alongside CATNO, description, MRP, features and an IsMRPShown flag.
 */
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AgriProductsModel
{
public class FlatCableModel
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }

    public string Type { get; set; }

    public string Rating { get; set; }

    public string Meter { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }

    public string Features { get; set; }

}
}
