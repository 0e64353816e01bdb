using SQLite;

namespace GarsaNia.Model
{
    /// <summary>
    /// Data Model for reactor
    /// </summary>

    public class Reactor
    {
        /// <summary>
        /// Unique Key for each Record
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Family Name
        /// </summary>
        public string Family { get; set; }

        /// <summary>
        /// Subfamily Name
        /// </summary>
        public string SubFamily { get; set; }

        /// <summary>
        /// Voltage of the Reactor
        /// </summary>
        public string Voltage { get; set; }

        /// <summary>
        /// Reactor Tunning Percentages
        /// </summary>
        public string TunningPercentage { get; set; }

        /// <summary>
        /// Ratings of Reactor in KVAr
        /// </summary>
        public double? RatingKVAr { get; set; }

        /// <summary>
        /// Catalog Key for Reactor
        /// </summary>
        public string CATNO { get; set; }

        /// <summary>
        /// Description of Reactor
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Price of Product
        /// </summary>
        public string MRP { get; set; }

        /// <summary>
        /// Is MRP is shown on the partlist detail
        /// </summary>
        public bool IsMRPShown { get; set; }

        /// <summary>
        /// Features of Reactor
        /// </summary>
        public string Features { get; set; }
    }
}
