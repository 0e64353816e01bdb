/*
 * sqlite-net row type keyed by an auto-increment Id. Installation, ByPassContactor and Model are
 * text, and AM3Times, AM35_Times and AM4_Times are three more text columns, followed by CATNO,
 * description, MRP, features and an IsMRPShown flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AutomationModel
{
public class Automation_SoftStarters
{
    [AutoIncrement, PrimaryKey]
    public int Id { get; set; }

    public string Installation { get; set; }


    public string ByPassContactor { get; set; }

    public string Model { get; set; }

    public string AM3Times { get; set; }

    public string AM35_Times { get; set; }

    public string AM4_Times { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }

    public string Features { get; set; }

}
}
