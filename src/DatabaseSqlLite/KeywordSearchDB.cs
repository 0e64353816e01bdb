/*
 * Keeps KeywordSearchModel rows in the shared SQLite connection: the constructor creates the table
 * when it is missing, and the methods list, find, delete and insert rows through App.connection.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.SearchKeyword;

namespace CyleRa.DatabaseSqlLite
{
    public class KeywordSearchDB
    {
        public KeywordSearchDB()
        {
            App.connection.CreateTable<KeywordSearchModel>();
        }

        public List<KeywordSearchModel> GetKeywordSearchModelList()
        {
            return (from t in App.connection.Table<KeywordSearchModel>()
                    select t).ToList();
        }

        public KeywordSearchModel GetKeywordSearchModel(int id)
        {
            // Looks up by the Id property and returns null when no row has that id.
            return App.connection.Table<KeywordSearchModel>().FirstOrDefault(t => t.Id == id);
        }

        public void DeleteKeywordSearchModel(int id)
        {
            // Delete takes the primary key value, so id must be that key.
            App.connection.Delete<KeywordSearchModel>(id);
        }

        public void DeleteAllKeywordSearchModel()
        {
            App.connection.DeleteAll<KeywordSearchModel>();
        }

        public void AddKeywordSearchModel(KeywordSearchModel objKeywordSearchModel)
        {
            App.connection.Insert(objKeywordSearchModel);
        }
    }
}
