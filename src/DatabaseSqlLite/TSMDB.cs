/*
 * Stores TSM rows in the shared SQLite connection and creates the table on construction. GetTSM is
 * overloaded to find a row by int Id or by string CATNO, and rows can be added singly or cleared
 * all at once.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model;

namespace CyleRa.DatabaseSqlLite
{
    public class TSMDB
    {
        public TSMDB()
        {
            App.connection.CreateTable<TSM>();
        }
        public IEnumerable<TSM> GetTSMList()
        {
            return App.connection.Table<TSM>().Select(t => t).ToList();
        }
        public TSM GetTSM(int id)
        {
            return App.connection.Table<TSM>().FirstOrDefault(t => t.Id == id);
        }
        public TSM GetTSM(string catlogNumber)
        {
            return App.connection.Table<TSM>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteTSM()
        {
            App.connection.DeleteAll<TSM>();
        }
        public void AddTSM(TSM objTSMDB)
        {
            App.connection.Insert(objTSMDB);
        }
    }
}
