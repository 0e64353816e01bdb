using MeldaNix.Models;
using CyleRa;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace MeldaNix.CommonUtility.SqliteDataManager
{
    /// <summary>
    /// Thin wrapper over the shared SQLite connection for the error log table.
    /// </summary>
    public class AppErrorLogManagementViewModelDAL
    {

        #region AppErrorLogManagementViewModelDAL Constructor
        /// <summary>
        /// AppErrorLogManagementViewModelDAL constructor
        /// </summary>
        public AppErrorLogManagementViewModelDAL()
        {
            App.connection.CreateTable<AppErrorLogManagementDTO>();
        }
        #endregion AppErrorLogManagementViewModelDAL Constructor

        #region GetAllSectionListss method
        /// <summary>
        /// GetAll method to get all the data from the database.
        /// </summary>
        /// <returns></returns>
        public List<AppErrorLogManagementDTO> GetAll()
        {
            return (from i in App.connection.Table<AppErrorLogManagementDTO>() select i).ToList();
        }
        #endregion GetAllSectionListss method

        #region GetItemByID method
        /// <summary>
        /// GetItemByID method used to return the data by the Id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public AppErrorLogManagementDTO GetItemByID(int id)
        {
            return
                App.connection.Table<AppErrorLogManagementDTO>().Where(i => i.AppLogID == id).FirstOrDefault();
        }
        #endregion GetItemByID method

        #region Update method
        /// <summary>
        /// Update method used to update single data.
        /// </summary>
        /// <param name="objAppErrorLogManagementDTO"></param>
        public void Update(AppErrorLogManagementDTO objAppErrorLogManagementDTO)
        {
            App.connection.Update(objAppErrorLogManagementDTO);
        }
        #endregion Update method

        #region UpdateAll method
        /// <summary>
        /// Update method used to update multiple data.
        /// </summary>
        /// <param name="lstAppErrorLogManagementDTO"></param>
        public void UpdateAll(List<AppErrorLogManagementDTO> lstAppErrorLogManagementDTO)
        {
            App.connection.UpdateAll(lstAppErrorLogManagementDTO);
        }
        #endregion Update method

        #region Delete method
        /// <summary>
        /// Delete method used to delete single data.
        /// </summary>
        /// <param name="id"></param>
        public void Delete(int id)
        {
            App.connection.Delete<AppErrorLogManagementDTO>(id);
        }
        #endregion Delete method

        #region Add method
        /// <summary>
        /// Add method used to add single data.
        /// </summary>
        /// <param name="objAppErrorLogManagementDTO"></param>
        public void Add(AppErrorLogManagementDTO objAppErrorLogManagementDTO)
        {
            App.connection.Insert(objAppErrorLogManagementDTO);
        }
        #endregion Add method

        #region AddAll method
        /// <summary>
        /// Add method to used to add multiple data.
        /// </summary>
        /// <param name="lstAppErrorLogManagementDTO"></param>
        public void InsertAll(List<AppErrorLogManagementDTO> lstAppErrorLogManagementDTO)
        {
            App.connection.InsertAll(lstAppErrorLogManagementDTO);
        }
        #endregion AddAll method

        #region DeleteAll method
        /// <summary>
        /// DeleteAll method to used to delete all data.
        /// </summary>
        public void DeleteAll()
        {
            App.connection.DeleteAll<AppErrorLogManagementDTO>();
        }
        #endregion DeleteAll method
    }
}
