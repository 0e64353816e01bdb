/*
 * sqlite-net row type for a drive accessory or option entry. It holds Accessory_OptionType and
 * SuitableForDrive text, CATNO, description, MRP, features and an IsMRPShown flag, under an
 * auto-increment Id.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AutomationModel
{
public class Automation_ACDrives
{
    [AutoIncrement, PrimaryKey]
    public int Id { get; set; }

    public string Accessory_OptionType { get; set; }

    public string SuitableForDrive { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }

    public string Features { get; set; }

}
}
