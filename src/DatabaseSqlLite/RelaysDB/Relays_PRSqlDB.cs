/*
 * Holds Relays_PRModel rows in the shared SQLite connection and creates the table on construction;
 * rows are looked up by Id or CATNO, added one by one and removed only all at once.
 */
using CyleRa.Model.RelaysModel;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.RelaysDB
{
    public class Relays_PRSqlDB
    {
        public Relays_PRSqlDB()
        {
            App.connection.CreateTable<Relays_PRModel>();
        }
        public IEnumerable<Relays_PRModel> GetRelays_PRList()
        {
            return App.connection.Table<Relays_PRModel>().Select(t => t).ToList();
        }
        public Relays_PRModel GetRelays_PR(int id)
        {
            // FirstOrDefault runs as a one-row query and gives null when the id is absent.
            return App.connection.Table<Relays_PRModel>().FirstOrDefault(t => t.Id == id);
        }
        public Relays_PRModel GetRelays_PRByCatNo(string catlogNumber)
        {
            return App.connection.Table<Relays_PRModel>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteRelays_PR()
        {
            App.connection.DeleteAll<Relays_PRModel>();
        }
        public void AddRelays_PR(Relays_PRModel objRelays_PR)
        {
            App.connection.Insert(objRelays_PR);
        }
    }
}
