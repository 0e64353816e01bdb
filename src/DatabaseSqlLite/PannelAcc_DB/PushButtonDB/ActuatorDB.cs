/*
 * Wraps the ActuatorsModel table on the shared App.connection. Creating an instance ensures the
 * table exists, so construct it before calling the list, lookup, clear or insert methods.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using CyleRa.Model.PannelAcc_Model.PushButtons; 
namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.PushButtonDB
{
    public class ActuatorDB
    {
        public ActuatorDB()
        {
            App.connection.CreateTable<ActuatorsModel>();
        }

        public IEnumerable<ActuatorsModel> GetActuatorsList()
        {
            // Loads all rows into a list at call time; an empty table yields an empty list.
            return (App.connection.Table<ActuatorsModel>().Select(t => t)).ToList();
        }

        public ActuatorsModel GetActuators(int id)
        {
            return App.connection.Table<ActuatorsModel>().FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// Only one row is returned even if several share the CATNO; null when there is no match.
        /// </summary>
        public ActuatorsModel GetActuatorsListByCATNO(string CATNumber)
        {
            return App.connection.Table<ActuatorsModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        /// <summary>
        /// Removes every actuator row in one call.
        /// </summary>
        public void DeleteActuators()
        {
            App.connection.DeleteAll<ActuatorsModel>();
        }

        public void AddActuators(ActuatorsModel objActuators)
        {
            App.connection.Insert(objActuators);
        }
    }
}
