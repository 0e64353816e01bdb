/*
 * sqlite-net row type for a spare part entry, keyed by an auto-increment Id. Product, Family,
 * Sub_Family, Spare, Relay_Range, Contact, Voltage and Range are text, followed by CATNO,
 * description, MRP, features and an IsMRPShown flag.
 */
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;
namespace CyleRa.Model.AgriProductsModel
{
   public class SparesModel
    {
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }

        public string Product { get; set; }

        public string Family { get; set; }

        public string Sub_Family { get; set; }

        public string Spare { get; set; }

        public string Relay_Range { get; set; }

        public string Contact { get; set; }

        public string Voltage { get; set; }

        /// <summary>
        /// Range is a separate column from Relay_Range; both are free text.
        /// </summary>
        public string Range { get; set; }

        public string CATNO { get; set; }

        public string Description { get; set; }

        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }

        public string Features { get; set; }
    }
}
