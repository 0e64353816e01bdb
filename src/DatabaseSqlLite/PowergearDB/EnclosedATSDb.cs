/*
 * Manages enclosed ATS rows in a table on App.connection. The constructor creates the table, and
 * the methods read, wipe or add rows with one connection call each.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.PowergearDB
{
    public class EnclosedATSDb
    {
        public EnclosedATSDb()
        {
            App.connection.CreateTable<CyleRa.Model.PowerGear.PowerGear_EnclosedATS>();
        }

        public IEnumerable<CyleRa.Model.PowerGear.PowerGear_EnclosedATS> GetEnclosedATSModel()
        {
            // Although the return type is IEnumerable, the result is a List built now, reflecting
            // the table at call time.
            return (App.connection.Table<CyleRa.Model.PowerGear.PowerGear_EnclosedATS>().Select(t => t)).ToList();
        }
        public CyleRa.Model.PowerGear.PowerGear_EnclosedATS GetEnclosedATSModelByiD(int id)
        {
            return App.connection.Table<CyleRa.Model.PowerGear.PowerGear_EnclosedATS>().FirstOrDefault(t => t.Id == id);
        }
        public CyleRa.Model.PowerGear.PowerGear_EnclosedATS GetEnclosedATSModelByCATno(string catlogNumber)
        {
            return App.connection.Table<CyleRa.Model.PowerGear.PowerGear_EnclosedATS>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteEnclosedATSModel()
        {
            // Empties the whole table, not a single record, so a later list call returns an empty
            // list.
            App.connection.DeleteAll<CyleRa.Model.PowerGear.PowerGear_EnclosedATS>();
        }
        public void AddEnclosedATSModel(CyleRa.Model.PowerGear.PowerGear_EnclosedATS objEnclosedATSModel)
        {
            App.connection.Insert(objEnclosedATSModel);
        }
    }
}
