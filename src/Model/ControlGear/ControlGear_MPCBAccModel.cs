/*
 * sqlite-net row type keyed by an auto-increment Id. SubFamily, MPCBAcc_Type, TypeOfAcc,
 * TypeOfMonting, Slot and Voltage are text, with CATNO, description, features, MRP and an
 * IsMRPShown flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.ControlGear
{
public class ControlGear_MPCBAccModel
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }

        public string SubFamily { get; set; }

        public string MPCBAcc_Type { get; set; }

    public string TypeOfAcc { get; set; }


    public string TypeOfMonting { get; set; }


    public string Slot { get; set; }


    public string Voltage { get; set; }

    public string CATNO { get; set; }

    public string Description { get; set; }

    public string Features { get; set; }

    public string MRP { get; set; }
    public bool IsMRPShown { get; set; }

}
}
