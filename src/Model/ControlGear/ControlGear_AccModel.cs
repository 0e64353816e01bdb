/*
 * sqlite-net row type for an accessory entry, keyed by an auto-increment Id. Groups, SubFamily,
 * TypeOfProduct, TypeOfAcc, TypeOfMonting, Frame, CoilVoltage and AddOnCombination are text, then
 * CATNO, description, features, MRP and an IsMRPShown flag.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.ControlGear
{
   public class ControlGear_AccModel
    {
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }

        public string Groups { get; set; }

        public string SubFamily { get; set; }

        public string TypeOfProduct { get; set; }

        public string TypeOfAcc { get; set; }


        /// <summary>
        /// sqlite-net uses the property name as the column name, so renaming this maps to a
        /// different column.
        /// </summary>
        public string TypeOfMonting { get; set; }


        public string Frame { get; set; }


        public string CoilVoltage { get; set; }


        public string AddOnCombination { get; set; }

        public string CATNO { get; set; }

        public string Description { get; set; }

        public string Features { get; set; }

        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }

    }
}
