/*
 * sqlite-net row type keyed by an auto-increment Id. It has text columns Phase, Starting_Method,
 * HP, Type, Duty, Family, Relay and Coil, then CATNO, description, MRP, features and an IsMRPShown
 * flag.
 */
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AgriProductsModel
{
public class Phase3Model
{
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Phase { get; set; }

        public string Starting_Method { get; set; }

        /// <summary>
        /// HP is stored as text, so "10" sorts before "2".
        /// </summary>
        public string HP { get; set; }

        public string Type { get; set; }

        public string Duty { get; set; }

        public string Family { get; set; }

        public string Relay { get; set; }

        public string Coil { get; set; }

        public string CATNO { get; set; }

        public string Description { get; set; }

        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }

        public string Features { get; set; }


    }
}
