/*
 * Supplies the FAQ screen with an expandable question list. Questions load from the local SQLite
 * table or, when that table is empty, from the FAQ web API. Data flows from lstFaqQuestionsDTO
 * into lstFaqQuestionsModel, which keeps each question's expanded flag. From there it flows into
 * ExpandedlstFaqQuestionsModel, the bound list, which is rebuilt from scratch on each change.
 * FillAllFaqQuestionAndAnsDataToQuestionModel must run before UpdateListContent, and it resets
 * every question to collapsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaNix.Validations;
using MeldaNix.Models;
using System.Threading.Tasks;
using CyleRa;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using MeldaNix.CommonUtility.SqliteDataManager;
using Newtonsoft.Json;
using Acr.UserDialogs;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;

namespace MeldaNix.ViewModels
{
    public class FaqQuestionsViewModel : ViewModelBase
    {
        #region ObservableCollection
        /// <summary>
        /// lstFaqQuestionsModel ObservableCollection
        /// </summary>
        public ObservableCollection<FaqQuestionsModel> lstFaqQuestionsModel { get; private set; }
        /// <summary>
        /// Backing field for the bound list. The setter raises a change notice only when a
        /// different instance is assigned, which UpdateListContent does on every rebuild.
        /// </summary>
        private ObservableCollection<FaqQuestionsModel> _expandedlstFaqQuestionsModel;
        public ObservableCollection<FaqQuestionsModel> ExpandedlstFaqQuestionsModel
        {
            get { return _expandedlstFaqQuestionsModel; }
            set
            {
                if (_expandedlstFaqQuestionsModel != value)
                {
                    _expandedlstFaqQuestionsModel = value;
                    NotifyPropertyChanged("ExpandedlstFaqQuestionsModel");
                }
            }
        }
        #endregion ObservableCollection

        #region Declarations
        /// <summary>
        /// Raw rows from the database or the service. The constructor and
        /// GetFaqQuestionsDTODataFromService replace this list, and the fill method reads it.
        /// </summary>
        List<FaqQuestionsDTO> lstFaqQuestionsDTO = new List<FaqQuestionsDTO>();
        #endregion Declarations

        #region FaqQuestionsViewModel Constructor
        public FaqQuestionsViewModel()
        {
            // Any exception, such as a database failure, is discarded, and the view model keeps
            // whatever lists were built before the failure.
            try
            {
                if (lstFaqQuestionsModel == null)
                {
                    lstFaqQuestionsModel = new ObservableCollection<FaqQuestionsModel>();
                }
                // Constructing the DAL creates the table if it is absent, so on a first run GetAll
                // returns an empty list rather than failing.
                FaqQuestionsDTODAL objFaqQuestionsDTODAL = new FaqQuestionsDTODAL();
                lstFaqQuestionsDTO = objFaqQuestionsDTODAL.GetAll();
                // Cached rows are shown at once, and in that case this constructor does not
                // refresh them from the service.
                if (lstFaqQuestionsDTO != null && lstFaqQuestionsDTO.Count > 0)
                {
                    FillAllFaqQuestionAndAnsDataToQuestionModel();
                    UpdateListContent();
                }
                else
                {
                    // The lists are built on the main thread once the download has ended.
                    GetFaqQuestionsDTODataFromService().ContinueWith(t =>
                    {
                        // ContinueWith runs off the UI thread, so the rebuild is sent to the main
                        // thread. It runs even when the download stored nothing, and then shows
                        // whatever lstFaqQuestionsDTO holds, possibly nothing.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Errors during the rebuild are discarded.
                            try
                            {
                                FillAllFaqQuestionAndAnsDataToQuestionModel();
                                UpdateListContent();
                            }
                            catch (Exception)
                            {

                            }
                        });
                    });
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion FaqQuestionsViewModel Constructor

        #region UpdateListContent method
        /// <summary>
        /// Builds a new collection rather than clearing the old one, so the setter notifies the
        /// view. Example: question A (expanded, 2 answers) and question B (collapsed) give two
        /// rows, A carrying its 2 answers and B carrying none.
        /// </summary>
        private void UpdateListContent()
        {
            ExpandedlstFaqQuestionsModel = new ObservableCollection<FaqQuestionsModel>();

            if (lstFaqQuestionsModel != null && lstFaqQuestionsModel.Count > 0)
            {
                FaqQuestionsModel selectedRow = null;
                foreach (var groupInfo in lstFaqQuestionsModel)
                {
                    // Each row is a new object that copies the question fields and the expanded
                    // flag; answers are added only under expanded questions.
                    selectedRow = new FaqQuestionsModel(groupInfo.FaqQuestionID, groupInfo.FaqQuestionName, groupInfo.FaqQuestionDescription, groupInfo.Expanded);
                    if (groupInfo.Expanded == true)
                    {
                        if (groupInfo.lstFaqAnswersModel != null && groupInfo.lstFaqAnswersModel.Count > 0)
                        {
                            foreach (FaqAnswersDTO row in groupInfo.lstFaqAnswersModel)
                            {
                                selectedRow.Add(row);
                            }
                        }
                    }
                    ExpandedlstFaqQuestionsModel.Add(selectedRow);
                }
            }
        }
        #endregion UpdateListContent method

        #region HeaderTappedToExpand
        /// <summary>
        /// Each read of this property creates a new Command.
        /// </summary>
        public Command HeaderTappedToExpand
        {
            get
            {
                return new Command<FaqQuestionsModel>(async OnTappedItemValue =>
                {
                    if (OnTappedItemValue != null)
                    {
                        // Bound rows are copies, so the tapped question is looked up in the master
                        // list by FaqQuestionID. If IDs repeat, only the first match is toggled.
                        var q = lstFaqQuestionsModel.FirstOrDefault(x => x.FaqQuestionID == OnTappedItemValue.FaqQuestionID);
                        int i = lstFaqQuestionsModel.IndexOf(q);
                        // When no question matched, q is null and IndexOf gives -1, so an unknown
                        // ID does nothing.
                        if (i != -1)
                        {
                            // The flag is kept on the master list, so it survives the rebuild that
                            // follows.
                            lstFaqQuestionsModel[i].Expanded = !lstFaqQuestionsModel[i].Expanded;
                            UpdateListContent();
                        }
                    }
                });
            }
        }
        #endregion HeaderTappedToExpand

        #region FillAllFaqQuestionAndAnsDataToQuestionModel Method
        /// <summary>
        /// Used To fill ses FaqQuestionsModel with FaqAnswersModel
        /// </summary>
        public void FillAllFaqQuestionAndAnsDataToQuestionModel()
        {
            // Replacing the master list drops every expanded flag, and each question starts
            // collapsed.
            lstFaqQuestionsModel = new ObservableCollection<FaqQuestionsModel>();
            List<FaqAnswersDTO> lstFaqAnswersDTO = new List<FaqAnswersDTO>();

            if (lstFaqQuestionsDTO != null && lstFaqQuestionsDTO.Count > 0)
            {
                foreach (FaqQuestionsDTO item in lstFaqQuestionsDTO)
                {
                    FaqQuestionsModel faqQuestionsModel = new FaqQuestionsModel(item.FaqQuestionID, item.FaqQuestionName, item.FaqQuestionDescription, false);
                    faqQuestionsModel.FaqQuestionID = item.FaqQuestionID;
                    faqQuestionsModel.FaqQuestionName = item.FaqQuestionName;
                    faqQuestionsModel.FaqQuestionDescription = item.FaqQuestionDescription;
                    if (faqQuestionsModel.lstFaqAnswersModel == null)
                    {
                        faqQuestionsModel.lstFaqAnswersModel = new List<FaqAnswersDTO>();
                    }

                    // Answers come from the object list when it is present; otherwise they are
                    // deserialised from the faqAnswersDTO JSON text. If both are missing, the list
                    // stays null, and UpdateListContent then shows no answers for that question.
                    faqQuestionsModel.lstFaqAnswersModel = item.lstFaqAnswersDTO;
                    if (item.lstFaqAnswersDTO == null)
                    {
                        if (!string.IsNullOrEmpty(item.faqAnswersDTO))
                        {
                            faqQuestionsModel.lstFaqAnswersModel = JsonConvert.DeserializeObject<List<FaqAnswersDTO>>(item.faqAnswersDTO);
                        }
                    }

                    lstFaqQuestionsModel.Add(faqQuestionsModel);
                }
            }
        }
        #endregion FillAllFaqQuestionAndAnsDataToQuestionModel Method

        #region GetFaqQuestionsDTODataFromService
        /// <summary>
        /// Returns true once a non-empty reply has been stored. It returns false when offline, on
        /// an empty reply, or when an exception occurs before storing; exceptions are logged rather
        /// than rethrown.
        /// </summary>
        public async Task<bool> GetFaqQuestionsDTODataFromService()
        {
            bool blResult = false;
            try
            {
                if (lstFaqQuestionsDTO == null)
                {
                    lstFaqQuestionsDTO = new List<FaqQuestionsDTO>();
                }
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    FaqQuestionsDTODAL objFaqQuestionsDTODAL = new FaqQuestionsDTODAL();
                    lstFaqQuestionsDTO = await ConsumeRestAPIs<FaqQuestionsDTO>.GetAsync("FaqManagementApi");
                    if (lstFaqQuestionsDTO != null && lstFaqQuestionsDTO.Count > 0)
                    {
                        foreach (var item in lstFaqQuestionsDTO)
                        {
                            if (item.lstFaqAnswersDTO != null && item.lstFaqAnswersDTO.Count > 0)
                            {
                                // Copies each non-empty answer list into the text column so the
                                // answers persist in the row. Questions with no answers keep
                                // whatever faqAnswersDTO text the reply carried.
                                item.faqAnswersDTO = JsonConvert.SerializeObject(item.lstFaqAnswersDTO);
                            }
                        }
                        // Existing rows are deleted before inserting, so the table holds only the
                        // latest download. Both branches end with the same insert.
                        List<FaqQuestionsDTO> lstFaqQuestionsDTONew = objFaqQuestionsDTODAL.GetAll();
                        if (lstFaqQuestionsDTONew != null && lstFaqQuestionsDTONew.Count > 0)
                        {
                            objFaqQuestionsDTODAL.DeleteAll();
                            objFaqQuestionsDTODAL.InsertAll(lstFaqQuestionsDTO);
                        }
                        else
                        {
                            objFaqQuestionsDTODAL.InsertAll(lstFaqQuestionsDTO);
                        }
                        blResult = true;
                    }
                    // Reloads from the table whenever the device is connected, even after an empty
                    // reply, so the caller sees the stored rows.
                    lstFaqQuestionsDTO = objFaqQuestionsDTODAL.GetAll();
                }
            }
            catch (Exception ex)
            {

                // Failures are reported to the error service, not shown to the user.
                AppErrorLogManagementViewModel.ApplicationError("FaqQuestionsViewModel", "GetFaqQuestionsDTODataFromService", ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
            return blResult;
        }
        #endregion GetFaqQuestionsDTODataFromService
    }
}
