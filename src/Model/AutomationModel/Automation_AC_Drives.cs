/*
 * sqlite-net row type keyed by an auto-increment Id. MotorKw, DriveType, KeypadSelection, Series,
 * InputVoltage and Enclosure are text, with CATNO, description, features, MRP and an IsMRPShown
 * flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AutomationModel
{
/// <summary>
/// sqlite-net names the table after the class by default, so this and Automation_ACDrives are
/// separate tables.
/// </summary>
public class Automation_AC_Drives
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }

    public string MotorKw { get; set; }


    public string DriveType { get; set; }


    public string KeypadSelection { get; set; }

    public string Series { get; set; }

    public string InputVoltage { get; set; }

    public string Enclosure { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string Features { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }


}
}
