/*
 * Data access for BannerModel rows on the shared App.connection. The constructor ensures the table
 * exists; callers then list, insert or update banners, delete one by key, or clear them all.
 */
using SQLite;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model;
using CyleRa;
namespace CyleRa.DatabaseSqlLite
{
    public class BannerDB
    {
        public BannerDB()
        {
                App.connection.CreateTable<BannerModel>();
        }
        public IEnumerable<BannerModel> GetBannerModellist()
        {
                return (from t in App.connection.Table<BannerModel>()
                        select t).ToList();
        }


        public void DeleteFromBannerModel(int BannerID)
        {
                // BannerID is used as the primary key value; nothing is removed if no row has it.
                App.connection.Delete<BannerModel>(BannerID);
        }

        public void DeleteAllBannerModel()
        {
                App.connection.DeleteAll<BannerModel>();
        }
        public void UpdateFromBannerModel(BannerModel objUpDateBannerModel)
        {
                App.connection.Update(objUpDateBannerModel);
        }

        public void AddToBannerModel(BannerModel objBannerModel)
        {
                App.connection.Insert(objBannerModel);
        }

    }
}
