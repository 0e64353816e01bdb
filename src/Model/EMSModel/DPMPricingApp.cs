/*
 * sqlite-net row type keyed by an auto-increment Id and needing only the SQLite attributes. It
 * describes an entry through text columns for family, sub-family, display, series, class,
 * communication port and analog and digital inputs and outputs.
 */
using SQLite;

namespace CyleRa.Model.EMSModel
{
    public class DPMPricingApp
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Family { get; set; }

        public string SubFamily { get; set; }

        public string Display { get; set; }

        public string Series_Name { get; set; }

        public string Class { get; set; }

        public string Communication_Port { get; set; }

        public string Pulse_Output { get; set; }

        public string Analog_Input { get; set; }

        public string Analog_Output { get; set; }

        public string Digital_Input { get; set; }

        public string Digital_Output { get; set; }


        public string CATNO { get; set; }

        public string Description { get; set; }

        public string MRP { get; set; }
        public bool IsMRPShown { get; set; }

        /// <summary>
        /// Like the columns above, features are free text, next to CATNO, description, MRP and the
        /// IsMRPShown flag.
        /// </summary>
        public string Features { get; set; }


    }
}
