/*
 * sqlite-net row type keyed by an auto-increment Id. Its selection columns Phase, HP, Type,
 * Family, Relay, Coil, Start_Cap, Run_Cap and Meter all hold text, followed by CATNO, description,
 * MRP, features and an IsMRPShown flag.
 */
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AgriProductsModel
{
public class Phase1Model
{
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Phase is text rather than a number, so filtering and sorting on it compare strings.
        /// </summary>
        public string Phase { get; set; }

        public string HP { get; set; }

        public string Type { get; set; }

        public string Family { get; set; }

        public string Relay { get; set; }

        public string Coil { get; set; }

        public string Start_Cap { get; set; }

        public string Run_Cap { get; set; }

        public string Meter { get; set; }

        public string CATNO { get; set; }

        public string Description { get; set; }

        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }

        public string Features { get; set; }


    }
}
