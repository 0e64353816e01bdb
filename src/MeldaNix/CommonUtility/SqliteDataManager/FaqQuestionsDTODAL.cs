using MeldaNix.Models;
using CyleRa;
using System.Collections.Generic;
using System.Linq;

namespace MeldaNix.CommonUtility.SqliteDataManager
{
    /// <summary>
    /// Thin wrapper over the shared SQLite connection for the FAQ question table.
    /// </summary>
    public class FaqQuestionsDTODAL
    {
        #region FaqQuestionsDTODAL Constructor
        /// <summary>
        /// FaqQuestionsDTODAL constructor
        /// </summary>
        public FaqQuestionsDTODAL()
        {
            // Runs on every construction; an existing table is kept.
            App.connection.CreateTable<FaqQuestionsDTO>();
        }
        #endregion FaqQuestionsDTODAL Constructor

        #region GetAllSectionListss method
        /// <summary>
        /// GetAll method to get all the data from the database.
        /// </summary>
        /// <returns></returns>
        public List<FaqQuestionsDTO> GetAll()
        {
            return (from i in App.connection.Table<FaqQuestionsDTO>() select i).ToList();
        }
        #endregion GetAllSectionListss method

        #region GetItemByID method
        /// <summary>
        /// GetItemByID method used to return the data by the Id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public FaqQuestionsDTO GetItemByID(int id)
        {
            return
                App.connection.Table<FaqQuestionsDTO>().Where(i => i.FaqQuestionID == id).FirstOrDefault();
        }
        #endregion GetItemByID method

        #region Update method
        /// <summary>
        /// Update method used to update single data.
        /// </summary>
        /// <param name="objFaqQuestionsDTO"></param>
        public void Update(FaqQuestionsDTO objFaqQuestionsDTO)
        {
            App.connection.Update(objFaqQuestionsDTO);
        }
        #endregion Update method

        #region Delete method
        /// <summary>
        /// Delete method used to delete single data.
        /// </summary>
        /// <param name="id"></param>
        public void Delete(int id)
        {
            App.connection.Delete<FaqQuestionsDTO>(id);
        }
        #endregion Delete method

        #region Add method
        /// <summary>
        /// Add method used to add single data.
        /// </summary>
        /// <param name="objFaqQuestionsDTO"></param>
        public void Add(FaqQuestionsDTO objFaqQuestionsDTO)
        {
            App.connection.Insert(objFaqQuestionsDTO);
        }
        #endregion Add method

        #region AddAll method
        /// <summary>
        /// Add method to used to add multiple data.
        /// </summary>
        /// <param name="lstFaqQuestionsDTO"></param>
        public void InsertAll(List<FaqQuestionsDTO> lstFaqQuestionsDTO)
        {
            App.connection.InsertAll(lstFaqQuestionsDTO);
        }
        #endregion AddAll method

        #region UpdateAll method
        /// <summary>
        /// Update method used to update multiple data.
        /// </summary>
        /// <param name="lstFaqQuestionsDTO"></param>
        public void UpdateAll(List<FaqQuestionsDTO> lstFaqQuestionsDTO)
        {
            App.connection.UpdateAll(lstFaqQuestionsDTO);
        }
        #endregion Update method

        #region DeleteAll method
        /// <summary>
        /// DeleteAll method to used to delete all data.
        /// </summary>
        public void DeleteAll()
        {
            App.connection.DeleteAll<FaqQuestionsDTO>();
        }
        #endregion DeleteAll method
    }
}
