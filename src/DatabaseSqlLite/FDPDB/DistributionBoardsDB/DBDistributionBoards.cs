/*
 * Stores DistributionBoardsclass rows via the shared App.connection. The constructor creates the
 * table when absent, and the methods read the full list, find a row by Id or CATNO, remove all
 * rows, or insert one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.FDP;
using CyleRa.Model.FDP.DBAccessoriesModel;
using SQLite;

namespace CyleRa.DatabaseSqlLite.FDPDB.DistributionBoardsDB
{
  public class DBDistributionBoards
    {

        /// <summary>
        /// App.connection must be open before this runs, and the other methods rely on the table it
        /// ensures.
        /// </summary>
        public DBDistributionBoards()
        {
            App.connection.CreateTable<DistributionBoardsclass>();
        }

        public IEnumerable<DistributionBoardsclass> GetDistributionBoardsList()
        {
            return (App.connection.Table<DistributionBoardsclass>().Select(t => t).ToList());
        }


        public DistributionBoardsclass GetDistributionBoards(int id)
        {
            return App.connection.Table<DistributionBoardsclass>().FirstOrDefault(t => t.Id == id);
        }



        public DistributionBoardsclass GetDistributionBoardsByCatNo(String catlogNumber)
        {
            // Yields null when the catalogue number is not stored. With duplicates, one match is
            // returned, in no defined order.
            return App.connection.Table<DistributionBoardsclass>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteDistributionBoards()
        {
            App.connection.DeleteAll<DistributionBoardsclass>();
        }
        public void AddDistributionBoards(DistributionBoardsclass objDistributionBoardsrDB)
        {
            // Always appends a new row, and no CATNO check is made beforehand.
            App.connection.Insert(objDistributionBoardsrDB);
        }
    }
}
