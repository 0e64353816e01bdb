/*
 * sqlite-net row type for a soft starter accessory or option. It holds Accessory_OptionType and
 * SuitableForSoftStarter text, CATNO, description, MRP, features and an IsMRPShown flag, under an
 * auto-increment Id.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AutomationModel
{
public class Automation_SoftStartersAcc
{
    [AutoIncrement, PrimaryKey]
    public int Id { get; set; }

    public string Accessory_OptionType { get; set; }

    public string SuitableForSoftStarter { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }

    public string Features { get; set; }

}
}
