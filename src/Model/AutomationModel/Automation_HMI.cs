/*
 * sqlite-net row type keyed by an auto-increment Id, holding Type and Size text with CATNO,
 * description, MRP, features and an IsMRPShown flag.
 */
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AutomationModel
{
public class Automation_HMI
{
    [AutoIncrement, PrimaryKey]
    public int Id { get; set; }

    public string Type { get; set; }


    public string Size { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }

    public string Features { get; set; }

}
}
