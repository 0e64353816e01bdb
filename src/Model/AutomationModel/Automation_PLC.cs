/*
 * sqlite-net row type keyed by an auto-increment Id, holding Module_Type and Model text with
 * CATNO, description, MRP, features and an IsMRPShown flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AutomationModel
{
public class Automation_PLC
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }

    public string Module_Type { get; set; }

    public string Model { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }

    public string Features { get; set; }

}
}
