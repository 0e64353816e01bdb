/*
 * Describes one sqlite-net row keyed by an auto-incremented Id.
 */
using System;
using SQLite;
namespace CyleRa.Model.PowerGear.MCCBModel
{
    public class MCCBAcc
    {

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Int_Ext is a string rather than a bool, so filters must use its exact stored text.
        /// </summary>
        public string Int_Ext { get; set; }
        public string SuitableFor { get; set; }
        public string Other { get; set; }
        public string CATNO { get; set; }
        public string Description { get; set; }
        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }
        public string Features { get; set; }
    }
}
