/*
 * Builds a flat, color-tagged catalogue of many product categories for the search page.
 * GetAllItems reads each category's rows from its own data-access object, copies CATNO,
 * Description and MRP into a new SearchModel per row, and stamps it with a fixed Family, SubFamily
 * and display color. Each entry is appended to the shared lstSearchToAdd field. When a category
 * yields rows, the SearchListitems view is pointed at that collection; most empty categories clear
 * the view instead, so the blocks that run last decide what it finally shows. If lstSearchModel
 * already holds entries, the view shows those, but the full catalogue is still returned, and an
 * exception ends the build early with the rows gathered so far.
 */
#region References
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using CyleRa.Model;
using GarsaNia.Model;
using CyleRa.Model.RelaysModel;
using CyleRa.Model.FDP;
using CyleRa.Model.FDP.DBAccessoriesModel;
using CyleRa.Model.FDP.SMBD;
using CyleRa.Model.PannelAcc_Model.Accessories;
using CyleRa.Model.PannelAcc_Model.Buzzer;
using CyleRa.Model.PannelAcc_Model.CableDucts;
using CyleRa.Model.PannelAcc_Model.ContactBlock;
using CyleRa.Model.PannelAcc_Model.HourMeter;
using CyleRa.Model.PannelAcc_Model.Indicatinglamps;
using CyleRa.Model.PannelAcc_Model.LEDHolders;
using CyleRa.Model.PannelAcc_Model.LoadSwitchesModel;
using CyleRa.Model.PannelAcc_Model.PushButtons;
using CyleRa.Model.PannelAcc_Model.PushButtonStation;
using CyleRa.Model.PannelAcc_Model.RotratSwitches;
using CyleRa.Model.PannelAcc_Model.TimeSwitches;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using CyleRa.Model.PannelAcc_Model.Timers;
using CyleRa.Model.AutomationModel;
using CyleRa.Model.PowerGear;
using CyleRa.Model.PowerGear.ACBModel;
using CyleRa.Model.PowerGear.MCCBModel;
using CyleRa.Model.ControlGear;
using CyleRa.Model.EMSModel;
using CyleRa.Model.AgriProductsModel;
using CyleRa.CommonUtlity;
using CyleRa.Model.WireAccessories;

#endregion

namespace CyleRa.View.Search
{
    /// <summary>
    /// Class contains the Search Functionality and operation
    /// </summary>
    public partial class SearchProducts
    {
        /// <summary>
        /// Loads the products of every category into the search list
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<SearchModel> GetAllItems()
        {
            // The field gets a new, empty collection on each call rather than being cleared. A
            // collection returned by an earlier call keeps its items and receives no further
            // additions. Anything still bound to the old instance stops seeing updates until
            // ItemsSource is reassigned, which the first block that adds rows does.
            lstSearchToAdd = new ObservableCollection<SearchModel>();
            // Everything below runs inside one try block. An exception from any data-access call
            // or property copy jumps straight to the catch, skipping every remaining category and
            // the final lstSearchModel check, so the caller gets only the rows appended before the
            // failure.
            try
            {
                // One variable is reused for every row of every category. Each loop iteration
                // assigns a new instance before filling it, so each entry added to the collection
                // is a distinct object and changing one result never changes another.
                CommonUtlity.SearchModel objSearchModel = new CommonUtlity.SearchModel();

                // AHF rows open the list, so they take the first positions in the returned
                // collection. The order of the blocks below is the order in which categories
                // appear in the results; nothing sorts or regroups the entries afterwards.
                List<AHF> AHFList = objAHFDB.GetAHFList().ToList();
                // This block uses the List Count property, while later blocks call the LINQ
                // Count() extension. On a List both give the same number, because Count() reads
                // the collection's count directly instead of enumerating it.
                if (AHFList != null && AHFList.Count > 0)
                {
                    // Each source row becomes one new entry. A row whose CATNO already came from
                    // another category is still appended, because nothing here checks for
                    // duplicates across sources.
                    foreach (AHF item in AHFList)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        // Only MRP, CATNO and Description come from the source row. The other
                        // three fields are constants for the whole block, so every AHF entry
                        // carries Family PQS, SubFamily AHF and color LightPink.
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.Family = "PQS";
                        objSearchModel.SubFamily = "AHF";
                        objSearchModel.Color = "LightPink";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    // ItemsSource receives the same collection instance each time a block adds
                    // rows. ObservableCollection raises a change notification on each Add, so a
                    // list view bound to it is notified of rows appended by later blocks, as long
                    // as no later block sets ItemsSource to null.
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    // An empty AHF result clears the view here. The next category that yields rows
                    // restores the binding, so this null lasts only until then, or stays if an
                    // exception ends the method first.
                    this.SearchListitems.ItemsSource = null;
                }

                List<APFC_Relay> APFC_RelayList = objAPFCRelayDB.GetAPFC_RelayList().ToList();
                // Unlike the AHF block, this block has no else branch, so an empty APFC result
                // leaves ItemsSource as the AHF block left it. Example: if AHF returns 3 rows and
                // APFC returns none, the view stays bound to the collection with 3 entries instead
                // of being cleared.
                if (APFC_RelayList != null && APFC_RelayList.Count() > 0)
                {
                    // APFC relay rows share Family PQS and color LightPink with the other PQS
                    // blocks, so in the list only SubFamily "APFC Relay" sets them apart from the
                    // AHF entries.
                    foreach (var item in APFC_RelayList)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PQS";
                        objSearchModel.SubFamily = "APFC Relay";
                        objSearchModel.Color = "LightPink";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    // Runs only when APFC rows were added. If AHF also had rows, the view is
                    // already bound to this same collection, so this line binds the identical
                    // instance again.
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }

                List<CapacitorDutyContactor> lstCapacitorDutyContactor = objCapacitorDutyContactorDB.GetCapacitorDutyContactorlist().ToList(); ;
                // Trace with the neighboring blocks: AHF yields 2 rows, APFC 1 row and this source
                // none. The collection then holds 3 entries, but the else below sets ItemsSource
                // to null, and the view stays unbound until the Capacitor block adds rows and
                // rebinds it.
                if (lstCapacitorDutyContactor != null && lstCapacitorDutyContactor.Count() > 0)
                {
                    // Capacitor duty contactor rows are appended after the APFC relay rows. With 2
                    // AHF entries and 1 APFC entry already present, the first contactor row lands
                    // at index 3.
                    foreach (var item in lstCapacitorDutyContactor)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PQS";
                        objSearchModel.SubFamily = "Capacitor Duty Contactor";
                        objSearchModel.Color = "LightPink";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    // Clearing the view does not remove anything from the collection. The rows
                    // from earlier PQS blocks stay in lstSearchToAdd and are returned to the
                    // caller whatever the binding shows.
                    this.SearchListitems.ItemsSource = null;
                }

                List<Capacitors> Capacitorslist = objCapacitorDB.GetCapacitorlist().ToList();
                // Capacitor rows are labeled SubFamily "Capacitor" under PQS. The Agri block near
                // the end uses "Capacitors" under Agri Products, so the two capacitor groups
                // differ in both SubFamily spelling and Family.
                if (Capacitorslist != null && Capacitorslist.Count() > 0)
                {
                    foreach (var item in Capacitorslist)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PQS";
                        objSearchModel.SubFamily = "Capacitor";
                        objSearchModel.Color = "LightPink";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    // An empty capacitor source clears the view just before the reactor block. If
                    // reactors have rows, the collection is rebound immediately.
                    this.SearchListitems.ItemsSource = null;
                }

                List<Reactor> reactorslist = objReactorDB.GetReactors().ToList();
                // Reactor rows come from GetReactors and, like most sources, are copied into a
                // List with ToList before the empty check. The check and the loop therefore work
                // on one materialized list.
                if (reactorslist != null && reactorslist.Count() > 0)
                {
                    // Reactor rows are appended after all capacitor rows, so the PQS group stays
                    // together at the top of the list.
                    foreach (var item in reactorslist)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PQS";
                        objSearchModel.SubFamily = "Reactor";
                        objSearchModel.Color = "LightPink";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }


                List<TSM> lstTSM = objTSMDB.GetTSMList().ToList();
                // TSM rows are the last PQS block. After it the collection holds every PQS entry
                // gathered, and the power gear blocks append after them.
                if (lstTSM != null && lstTSM.Count() > 0)
                {
                    foreach (var item in lstTSM)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PQS";
                        objSearchModel.SubFamily = "TSM";
                        objSearchModel.Color = "LightPink";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    // If TSM is empty the view is cleared even when earlier PQS rows exist. The
                    // first power gear block with rows rebinds it.
                    this.SearchListitems.ItemsSource = null;
                }

                /////////////////////////// POWER GEAR PRODUCTS STARTS FROM HERE ///////////////////////////////////////////

                //****************** POWER GEAR SPARES & ACC STARTS *********************//
                List<SparesAccModel> lstSparesAccModel = objPGSpares.GetSparesAccModelList().ToList(); ;
                // Power gear blocks start here and tag entries Family "PowerGear" with color
                // Olive. The family name has no space, unlike "Panel Accessories" or "Agri
                // Products", so anything comparing Family text must use this exact form.
                if (lstSparesAccModel != null && lstSparesAccModel.Count() > 0)
                {
                    foreach (var item in lstSparesAccModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PowerGear";
                        objSearchModel.SubFamily = "Spares & Acc";
                        objSearchModel.Color = "Olive";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    // With no spares rows the view is cleared here, even if PQS blocks added rows.
                    // The collection keeps those rows; only the binding is dropped until the
                    // switch disconnector block or a later block rebinds it.
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** POWER GEAR SPARES & ACC ENDS ***********************//


                //****************** POWER GEAR SWITCH DISCONNECTOR STARTS *********************//
                List<SwitchDisconnectModel> lstSwitchDisconnectModel = objSwitchDisconnectDb.GetSwitchDisconnectModelList().ToList(); ;
                // Switch disconnector rows follow the spares rows. For example, with 6 PQS entries
                // and 2 spares entries already added, the first disconnector row becomes the ninth
                // entry in the collection.
                if (lstSwitchDisconnectModel != null && lstSwitchDisconnectModel.Count() > 0)
                {
                    foreach (var item in lstSwitchDisconnectModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PowerGear";
                        objSearchModel.SubFamily = "Switch Disconnector";
                        objSearchModel.Color = "Olive";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** POWER GEAR SWITCH DISCONNECTOR ENDS ***********************//


                //****************** POWER GEAR ENCLOSED ATS STARTS *********************//
                List<PowerGear_EnclosedATS> lstEnclosedATSModel = objEnclosedATSDb.GetEnclosedATSModel().ToList(); ;
                // Enclosed ATS entries use SubFamily "EnclosedATS" with no space, while most other
                // labels in this method are spaced words. The label is stored exactly as written.
                if (lstEnclosedATSModel != null && lstEnclosedATSModel.Count() > 0)
                {
                    foreach (var item in lstEnclosedATSModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PowerGear";
                        objSearchModel.SubFamily = "EnclosedATS";
                        objSearchModel.Color = "Olive";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** POWER GEAR ENCLOSED ATS ENDS ***********************//



                //****************** POWER GEAR ATC STARTS *********************//
                List<PowerGear_ATC> lstPowerGear_ATC = objATCDb.GetPowerGear_ATC().ToList(); ;
                // ATC rows come from GetPowerGear_ATC on objATCDb and get SubFamily ATC. Only that
                // label keeps them apart from the Enclosed ATS entries above, since both share
                // Family and color.
                if (lstPowerGear_ATC != null && lstPowerGear_ATC.Count() > 0)
                {
                    foreach (var item in lstPowerGear_ATC)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PowerGear";
                        objSearchModel.SubFamily = "ATC";
                        objSearchModel.Color = "Olive";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** POWER GEAR ATC ENDS ***********************//


                //****************** POWER GEAR ACB Accessorry Starts *********************//
                List<DataAcc> lstACBDataAcc = objACBDataAccDB.GetDataAccList().ToList(); ;
                // ACB accessory rows from objACBDataAccDB are labeled "Accessories and Spares".
                // The MCCB accessory block below assigns the same Family and SubFamily, so entries
                // from the two sources carry identical labels and differ only in their copied
                // CATNO, Description and MRP.
                if (lstACBDataAcc != null && lstACBDataAcc.Count() > 0)
                {
                    foreach (var item in lstACBDataAcc)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PowerGear";
                        objSearchModel.SubFamily = "Accessories and Spares";
                        objSearchModel.Color = "Olive";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** POWER GEAR ACB Accessorry Ends ***********************//


                //****************** POWER GEAR ACB Breaker Starts *********************//
                List<DataBreaker> lstACBDataBreaker = objACBDataBreakerDB.GetDataBreakerList().ToList(); ;
                // ACB breaker rows get the bare SubFamily "Breaker". Nothing in the entry records
                // which power gear source the row came from.
                if (lstACBDataBreaker != null && lstACBDataBreaker.Count() > 0)
                {
                    foreach (var item in lstACBDataBreaker)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PowerGear";
                        objSearchModel.SubFamily = "Breaker";
                        objSearchModel.Color = "Olive";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** POWER GEAR ACB Breaker Ends ***********************//


                //****************** POWER GEAR MCCB Accessoeries Starts *********************//
                List<MCCBAcc> lstMCCBAcc = objMCCBAccDB.GetMCCBAccList().ToList(); ;
                // MCCB accessory rows reuse the "Accessories and Spares" label of the ACB
                // accessory block. Grouping by Family and SubFamily therefore merges both sources
                // into one group.
                if (lstMCCBAcc != null && lstMCCBAcc.Count() > 0)
                {
                    foreach (var item in lstMCCBAcc)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PowerGear";
                        objSearchModel.SubFamily = "Accessories and Spares";
                        objSearchModel.Color = "Olive";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** POWER GEAR MCCB Accessoeries Ends ***********************//


                //****************** POWER GEAR PGMCCB Starts *********************//
                List<PGMCCB> lstPGMCCB = objPGMCCBDB.GetPGMCCBList().ToList(); ;
                // PGMCCB rows are labeled SubFamily "MCCB". The FDP MCCB block later uses the same
                // SubFamily with Family FDP and color Blue, so Family is what separates the two
                // MCCB groups.
                if (lstPGMCCB != null && lstPGMCCB.Count() > 0)
                {
                    foreach (var item in lstPGMCCB)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PowerGear";
                        objSearchModel.SubFamily = "MCCB";
                        objSearchModel.Color = "Olive";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** POWER GEAR PGMCCB Ends ***********************//


                //****************** POWER GEAR CHANGEOVER STARTS *********************//
                var lstChangeover = objChangeoverDB.GetChangeoverList(); ;
                // This result is not converted with ToList. Count() enumerates the sequence once
                // for the check, and the foreach enumerates it again, so if GetChangeoverList
                // returns a lazily evaluated sequence, its work is done twice.
                if (lstChangeover != null && lstChangeover.Count() > 0)
                {
                    foreach (var item in lstChangeover)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PowerGear";
                        // The stored SubFamily is "ChangeOver", with a capital O. The FDP
                        // changeover switch block uses the different text "Changeover Switches".
                        objSearchModel.SubFamily = "ChangeOver";
                        objSearchModel.Color = "Olive";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    // Clears the view when there are no changeover rows, however many power gear
                    // entries already sit in the collection.
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** POWER GEAR CHANGEOVER ENDS ***********************//


                //****************** POWER GEAR FUSE BASE STARTS *********************//
                List<Fuses> lstFUSES = objFUSESDB.GetFuseList().ToList(); ;
                // The fuse block has no else branch, so an empty fuse result leaves ItemsSource as
                // the changeover block left it: bound if changeover had rows, null if it had none.
                // Example: changeover 0 rows and fuses 0 rows leaves the view cleared going into
                // the SDF block.
                if (lstFUSES != null && lstFUSES.Count() > 0)
                {
                    foreach (var item in lstFUSES)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PowerGear";
                        objSearchModel.SubFamily = "Fuse";
                        objSearchModel.Color = "Olive";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }

                //****************** POWER GEAR FUSE BASE ENDS ***********************//


                //****************** POWER GEAR SDF STARTS *********************//
                List<SDF> lstSDF = objSDFDB.GetSDFList().ToList(); ;
                // SDF entries use the hyphenated SubFamily "S-D-F", not the source type's name, so
                // text looking for this group must use the hyphenated form.
                if (lstSDF != null && lstSDF.Count() > 0)
                {
                    foreach (var item in lstSDF)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "PowerGear";
                        objSearchModel.SubFamily = "S-D-F";
                        objSearchModel.Color = "Olive";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    // Last power gear step. When SDF is empty the view stays null into the control
                    // gear section until one of its blocks adds rows.
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** POWER GEAR SDF ENDS ***********************//


                /////////////////////////// POWER GEAR PRODUCTS ENDS HERE ///////////////////////////////////////////




                /////////////////////////// CONTROL GEAR PRODUCTS STARTS FROM HERE ///////////////////////////////////////////

                //******************* CONTROL GEAR POWER CONTACTORS STARTS *********************//
                List<PowerContactors> lstPowerContactors = objPowerContactorsDB.GetPowerContactorsList().ToList(); ;
                // Control gear blocks tag entries Family "ControlGear" with color DarkGreen. Power
                // contactors come first, directly after the last power gear entries.
                if (lstPowerContactors != null && lstPowerContactors.Count() > 0)
                {
                    foreach (var item in lstPowerContactors)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "ControlGear";
                        objSearchModel.SubFamily = "Power Contactors";
                        objSearchModel.Color = "DarkGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    // An empty power contactor source clears the view, but the control contactor
                    // block right after rebinds it as soon as it has rows.
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** CONTROL GEAR POWER CONTACTORS ENDS ***********************//


                //****************** CONTROL GEAR CONTROL CONTACTORS STARTS *********************//
                List<ControlContactors> lstControlContactors = objControlContactorsDB.GetControlContactorsList().ToList(); ;
                // Only SubFamily keeps control contactor rows apart from the power contactors
                // above; both share Family and color.
                if (lstControlContactors != null && lstControlContactors.Count() > 0)
                {
                    foreach (var item in lstControlContactors)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "ControlGear";
                        objSearchModel.SubFamily = "Control Contactors";
                        objSearchModel.Color = "DarkGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** CONTROL GEAR CONTROL CONTACTORS ENDS ***********************//


                //****************** CONTROL GEAR MPCB STARTS *********************//
                List<MPCB> lstMPCB = objMPCBDB.GetMPCBList().ToList(); ;
                // MPCB rows are labeled SubFamily MPCB. Accessory rows for MPCB come from a
                // separate source two blocks down and get their own label.
                if (lstMPCB != null && lstMPCB.Count() > 0)
                {
                    foreach (var item in lstMPCB)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "ControlGear";
                        objSearchModel.SubFamily = "MPCB";
                        objSearchModel.Color = "DarkGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** CONTROL GEAR MPCB ENDS ***********************//


                //****************** CONTROLGEAR ACCESSORIRES STARTS *********************//
                List<ControlGear_AccModel> lstControlGearAcc = objControlGear_AccSql.GetControlGear_AccList().ToList(); ;
                // General control gear accessories get SubFamily "Controlgear Accessories",
                // written as one word. The next block uses the distinct label "MPCB Accessories".
                if (lstControlGearAcc != null && lstControlGearAcc.Count() > 0)
                {
                    foreach (var item in lstControlGearAcc)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "ControlGear";
                        objSearchModel.SubFamily = "Controlgear Accessories";
                        objSearchModel.Color = "DarkGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** CONTROLGEAR ACCESSORIRES ENDS ***********************//



                //****************** CONTROLGEAR MPCB ACCESSORIRES STARTS *********************//
                List<ControlGear_MPCBAccModel> lstControlGear_MPCBAcc = objControlGear_MPCBAccSql.GetControlGear_MPCBAccModelList().ToList(); ;
                // MPCB accessory rows are labeled "MPCB Accessories". Relabeling them with the
                // general control gear accessory text would merge two groups that are separate in
                // the list.
                if (lstControlGear_MPCBAcc != null && lstControlGear_MPCBAcc.Count() > 0)
                {
                    foreach (var item in lstControlGear_MPCBAcc)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "ControlGear";
                        objSearchModel.SubFamily = "MPCB Accessories";
                        objSearchModel.Color = "DarkGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** CONTROLGEAR MPCB ACCESSORIRES ENDS ***********************//



                //****************** CONTROLGEAR SPARES STARTS *********************//
                List<ControlGear_SparesModel> lstControlGear_Spares = objControlGear_SparesSql.GetControlGear_SparesModelList().ToList(); ;
                // Control gear spares are labeled "Controlgear Spares". The power gear spares use
                // "Spares & Acc" and the agri spares use "Spares", so the three spares groups
                // differ in SubFamily text as well as Family.
                if (lstControlGear_Spares != null && lstControlGear_Spares.Count() > 0)
                {
                    foreach (var item in lstControlGear_Spares)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "ControlGear";
                        objSearchModel.SubFamily = "Controlgear Spares";
                        objSearchModel.Color = "DarkGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** CONTROLGEAR SPARES ENDS ***********************//


                //****************** CONTROLGEAR MS IS STARTS *********************//
                List<MS_IS> lstMS_IS = objMS_ISDB.GetMS_ISList().ToList(); ;
                // MS_IS rows are shown under the descriptive SubFamily "Motor Starters" rather
                // than the source type's name.
                if (lstMS_IS != null && lstMS_IS.Count() > 0)
                {
                    foreach (var item in lstMS_IS)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "ControlGear";
                        objSearchModel.SubFamily = "Motor Starters";
                        objSearchModel.Color = "DarkGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** CONTROLGEAR MS IS ENDS ***********************//

                //****************** CONTROLGEAR OLR STARTS *********************//
                List<OLR_Relay> lstOLRRelay = objOLR_RelayDB.GetOLR_RelayList().ToList(); ;
                // OLR relay rows close the control gear group. If there are none, the else below
                // clears the view just before the EMS block runs.
                if (lstOLRRelay != null && lstOLRRelay.Count() > 0)
                {
                    foreach (var item in lstOLRRelay)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "ControlGear";
                        objSearchModel.SubFamily = "OLR Relay";
                        objSearchModel.Color = "DarkGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** CONTROLGEAR OLR ENDS ***********************//


                /////////////////////////// CONTROL GEAR PRODUCTS ENDS HERE ///////////////////////////////////////////




                /////////////////////////// EMS PRODUCTS STARTS FROM HERE ///////////////////////////////////////////

                //****************** EMS  DPMPricingApp STARTS *********************//
                List<DPMPricingApp> lstDPMPricingApp = objDPMPricingAppDB.GetDPMPricingAppList().ToList(); ;
                // The EMS section has a single source, DPM pricing rows tagged Family EMS,
                // SubFamily DPM and color Purple. If it returns nothing, the view is cleared and
                // the collection gains no EMS entries.
                if (lstDPMPricingApp != null && lstDPMPricingApp.Count() > 0)
                {
                    foreach (var item in lstDPMPricingApp)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "EMS";
                        objSearchModel.SubFamily = "DPM";
                        objSearchModel.Color = "Purple";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** EMS  DPMPricingApp ENDS ***********************//


                /////////////////////////// EMS PRODUCTS ENDS HERE ///////////////////////////////////////////



                /////////////////////////// FDP PRODUCTS STARTS FROM HERE ///////////////////////////////////////////

                //****************** FDP ACCESSORIES STARTS *********************//
                List<Accessories> lstAccessories = objAccessoriesDB.GetAccessoriesList().ToList(); ;
                // FDP blocks begin here, using Family FDP and color Blue. General FDP accessories
                // come first, followed by the ACCL rows.
                if (lstAccessories != null && lstAccessories.Count() > 0)
                {
                    foreach (var item in lstAccessories)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "Accessories";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    // If FDP accessories are empty, the view stays cleared only until the ACCL
                    // block adds rows.
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP ACCESSORIES ENDS ***********************//



                //****************** FDP ACCL STARTS *********************//
                List<ACCL> lstACCL = objACCLDB.GetACCLList().ToList(); ;
                // ACCL rows use the source name itself as SubFamily.
                if (lstACCL != null && lstACCL.Count() > 0)
                {
                    foreach (var item in lstACCL)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "ACCL";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP ACCL ENDS ***********************//


                //****************** FDP Communication Solutions STARTS *********************//
                List<CommSolutions> lstCommSolutions = objCommSolutionsDB.GetCommSolutionsList().ToList(); ;
                // Communication solution rows have no else branch. An empty result keeps whatever
                // ItemsSource the ACCL block set: the collection if ACCL had rows, null otherwise.
                if (lstCommSolutions != null && lstCommSolutions.Count() > 0)
                {
                    foreach (var item in lstCommSolutions)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "Communication Solutions";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                //****************** FDP CommSolutions ENDS ***********************//


                //****************** FDP COSwitches STARTS *********************//
                List<COSwitches> lstCOSwitches = objCOSwitchesDB.GetCOSwitchesList().ToList(); ;
                // FDP changeover switch rows are labeled "Changeover Switches", while the power
                // gear changeover block uses "ChangeOver". The different wording keeps the two
                // groups apart even by SubFamily alone.
                if (lstCOSwitches != null && lstCOSwitches.Count() > 0)
                {
                    foreach (var item in lstCOSwitches)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "Changeover Switches";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP COSwitches ENDS ***********************//


                //****************** FDP MCCB STARTS *********************//
                List<FDP_MCCB> lstFDP_MCCB = objFDP_MCCBDB.GetFDP_MCCBList().ToList(); ;
                // FDP MCCB has no else branch either. When it is empty, the view keeps the state
                // the changeover switch block left.
                if (lstFDP_MCCB != null && lstFDP_MCCB.Count() > 0)
                {
                    foreach (var item in lstFDP_MCCB)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        // Description is copied for FDP MCCB rows, so a search on Description
                        // matches these rows by their text.
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "MCCB";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                //****************** FDP MCCB ENDS ***********************//


                //****************** FDP IndicatingLamps STARTS *********************//
                List<IndicatingLamps> lstIndicatingLamps = objIndicatingLampsDB.GetIndicatingLampsList().ToList(); ;
                // FDP indicating lamps use SubFamily "Indicating Lamps", the same text the LED
                // integrator block in the panel accessory section assigns. Family (FDP versus
                // Panel Accessories) and color tell the two groups apart.
                if (lstIndicatingLamps != null && lstIndicatingLamps.Count() > 0)
                {
                    foreach (var item in lstIndicatingLamps)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "Indicating Lamps";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP IndicatingLamps ENDS ***********************//

                //****************** FDP Isolators STARTS *********************//
                List<Isolators> lstIsolators = objIsolatorsDB.GetIsolatorsList().ToList(); ;
                // Isolator rows have no else branch. An empty result leaves the view as the
                // indicating lamp block set it.
                if (lstIsolators != null && lstIsolators.Count() > 0)
                {
                    foreach (var item in lstIsolators)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "Isolators";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                //****************** FDP Isolators ENDS ***********************//


                //****************** FDP LoosePnS STARTS *********************//
                List<LoosePnS> lstLoosePnS = objLoosePnSDB.GetLoosePnSList().ToList(); ;
                // LoosePnS rows appear under "Loose Plug & Socket", with the ampersand as part of
                // the stored label.
                if (lstLoosePnS != null && lstLoosePnS.Count() > 0)
                {
                    foreach (var item in lstLoosePnS)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "Loose Plug & Socket";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP LoosePnS ENDS ***********************//


                //****************** FDP MCB STARTS *********************//
                List<MCB> lstMCB = objMCBDB.GetMCBList().ToList(); ;
                // MCB rows come next. For example, if 10 FDP entries are already in the collection
                // and this source has 5 rows, they take the next 5 positions in the order of the
                // source list.
                if (lstMCB != null && lstMCB.Count() > 0)
                {
                    foreach (var item in lstMCB)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "MCB";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP MCB ENDS ***********************//




                //****************** FDP ModularContactor STARTS *********************//
                List<ModularContactor> lstModularContactor = objModularContactorDB.GetModularContactorList().ToList(); ;
                // Modular contactor rows are stored under FDP, although contactor blocks also
                // exist under ControlGear. Family is the only field that separates them from the
                // control gear contactor entries.
                if (lstModularContactor != null && lstModularContactor.Count() > 0)
                {
                    foreach (var item in lstModularContactor)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "Modular Contactor";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP ModularContactor ENDS ***********************//

                //****************** FDP RCBO STARTS *********************//
                List<RCBO> lstRCBO = objRCBODB.GetRCBOList().ToList(); ;
                // RCBO rows take their SubFamily straight from the source name, as do the RCCB and
                // SPD blocks that follow.
                if (lstRCBO != null && lstRCBO.Count() > 0)
                {
                    foreach (var item in lstRCBO)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "RCBO";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP RCBO ENDS ***********************//


                //****************** FDP RCCB STARTS *********************//
                List<RCCB> lstRCCB = objRCCBDB.GetRCCBList().ToList(); ;
                // If RCCB is empty, the else clears the view before the SPD block, and the next
                // block that adds rows undoes this.
                if (lstRCCB != null && lstRCCB.Count() > 0)
                {
                    foreach (var item in lstRCCB)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "RCCB";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP RCCB ENDS ***********************//


                //****************** FDP SPDs STARTS *********************//
                List<SPDs> lstSPDs = objSPDDB.GetSPDsList().ToList(); ;
                // SPD entries keep the plural "SPDs" as SubFamily.
                if (lstSPDs != null && lstSPDs.Count() > 0)
                {
                    foreach (var item in lstSPDs)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "SPDs";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP SPDs ENDS ***********************//


                //****************** FDP TimeSwitches STARTS *********************//
                List<TimeSwitches> lstTimeSwitches = objTimeSwitchesDB.GetTimeSwitchesList().ToList(); ;
                // FDP time switches come from objTimeSwitchesDB. The panel accessory section later
                // calls a method of the same name on objTimeSwitchesSqlDB and labels its rows
                // "Time Swiches", so Family and SubFamily spelling both separate the two time
                // switch groups.
                if (lstTimeSwitches != null && lstTimeSwitches.Count() > 0)
                {
                    foreach (var item in lstTimeSwitches)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "Time Switches";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP TimeSwitches ENDS ***********************//


                //****************** FDP DB Accessories STARTS *********************//
                List<DBAccessories> lstDBAccessories = objDBAccessoriesDB.GetDBAccessoriesList().ToList(); ;
                // DB accessory rows are labeled "DB Accessories". The SMDB accessory block below
                // calls a method with the same name, GetDBAccessoriesList, but on
                // objSMDBAccessoriesDB, and labels its rows differently.
                if (lstDBAccessories != null && lstDBAccessories.Count() > 0)
                {
                    foreach (var item in lstDBAccessories)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "DB Accessories";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP DB Accessories ENDS ***********************//

                //****************** FDP DistributionBoards STARTS *********************//
                List<DistributionBoardsclass> lstDistributionBoardsclass = objDBDistributionBoards.GetDistributionBoardsList().ToList(); ;
                // Distribution board rows come from objDBDistributionBoards as
                // DistributionBoardsclass items. They provide the same CATNO, Description and MRP
                // fields the other blocks copy.
                if (lstDistributionBoardsclass != null && lstDistributionBoardsclass.Count() > 0)
                {
                    foreach (var item in lstDistributionBoardsclass)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "Distribution Boards";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP DistributionBoards ENDS ***********************//


                //****************** FDP SMBD STARTS *********************//
                List<SMBDClass> lstSMBDClass = objSMBDClassDB.GetSMBDClassList().ToList(); ;
                // SMBDClass rows are labeled "SMDB", with the letters in a different order from
                // the type name, so a lookup by SubFamily must use "SMDB".
                if (lstSMBDClass != null && lstSMBDClass.Count() > 0)
                {
                    foreach (var item in lstSMBDClass)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "SMDB";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP SMBD ENDS ***********************//


                //****************** FDP SMDBAccessories STARTS *********************//
                List<SMDBAccessories> lstSMDBAccessories = objSMDBAccessoriesDB.GetDBAccessoriesList().ToList(); ;
                // Reads rows through objSMDBAccessoriesDB.GetDBAccessoriesList into a List of
                // SMDBAccessories. The method name matches the DB accessory block above, but these
                // rows are labeled "SMDB Accessories".
                if (lstSMDBAccessories != null && lstSMDBAccessories.Count() > 0)
                {
                    foreach (var item in lstSMDBAccessories)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "FDP";
                        objSearchModel.SubFamily = "SMDB Accessories";
                        objSearchModel.Color = "Blue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP SMDBAccessories ENDS ***********************//

                /////////////////////////// FDP PRODUCTS ENDS HERE ///////////////////////////////////////////



                /////////////////////////// PANEL ACCESSORIES PRODUCTS STARTS FROM HERE ///////////////////////////////////////////

                //****************** FDP Buzzer STARTS *********************//
                List<LensCapModel> listLensCaps = objLensCapDB.GetLensCapList().ToList(); ;
                // Panel accessory blocks start here with Family "Panel Accessories" and a hex
                // color string instead of a named color. This first block reads lens cap rows from
                // objLensCapDB but labels them SubFamily "Buzzer", the same label the BuzzerModel
                // block further down uses.
                if (listLensCaps != null && listLensCaps.Count() > 0)
                {
                    foreach (var item in listLensCaps)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Buzzer";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP Buzzer ENDS ***********************//

                //****************** FDP Submersible cables STARTS *********************//
                List<MetalPlateModel> lstMetalPlates = objMetalPlateDB.GetMetalPlateList().ToList(); ;
                // Metal plate rows from objMetalPlateDB are labeled "Submersible cables", the same
                // SubFamily the Agri flat cable block uses. The two groups differ by Family and
                // color.
                if (lstMetalPlates != null && lstMetalPlates.Count() > 0)
                {
                    foreach (var item in lstMetalPlates)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Submersible cables";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP Submersible cables ENDS ***********************//


                //****************** FDP Miscellaneous STARTS *********************//
                List<MiscellaneousModel> lstMiscellaneous = objMiscellaneousDB.GetMiscellaneousList().ToList(); ;
                // Miscellaneous rows. An empty result clears the view before the shroud boot
                // block.
                if (lstMiscellaneous != null && lstMiscellaneous.Count() > 0)
                {
                    foreach (var item in lstMiscellaneous)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Miscellaneous";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP Miscellaneous ENDS ***********************//


                //****************** FDP ShroudBoot STARTS *********************//
                List<ShroudBootModel> lstShroudBoot = objShroudBootActuatorsDB.GetShroudBootList().ToList(); ;
                // Shroud boot rows are read through objShroudBootActuatorsDB.GetShroudBootList.
                // The actuator rows further down come from a different object, objActuatorDB.
                if (lstShroudBoot != null && lstShroudBoot.Count() > 0)
                {
                    foreach (var item in lstShroudBoot)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Shroud Boot";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP ShroudBoot ENDS ***********************//


                //****************** FDP BuzzerSqlDB STARTS *********************//
                List<BuzzerModel> lstBuzzerModel = objBuzzerSqlDb.GetBuzzerList().ToList(); ;
                // Buzzer rows get the same Family, SubFamily and color as the lens cap rows at the
                // start of this section, so entries from the two sources form one visual group.
                if (lstBuzzerModel != null && lstBuzzerModel.Count() > 0)
                {
                    foreach (var item in lstBuzzerModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Buzzer";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP BuzzerSqlDB ENDS ***********************//

                //****************** FDP CableDuctsSqlDB STARTS *********************//
                List<CableDuctsModel> lstCableDuctsModel = objCableDuctsSqlDB.GetCableDuctsList().ToList(); ;
                // Cable duct rows are stored with SubFamily spelled "Cabel Ducts". Any code that
                // looks the group up by name must use that exact spelling.
                if (lstCableDuctsModel != null && lstCableDuctsModel.Count() > 0)
                {
                    foreach (var item in lstCableDuctsModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Cabel Ducts";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP CableDuctsSqlDB ENDS ***********************//


                //****************** FDP ContactBlockSqlDB STARTS *********************//
                List<ContactBlockModel> lstContactBlockModel = OBJContactBlockSqlDB.GetContactBlockList().ToList(); ;
                // Contact block rows are read through OBJContactBlockSqlDB. Field names in this
                // section mix obj and OBJ prefixes, so the casing must match exactly when editing.
                if (lstContactBlockModel != null && lstContactBlockModel.Count() > 0)
                {
                    foreach (var item in lstContactBlockModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Contact Block";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP ContactBlockSqlDB ENDS ***********************//


                //****************** FDP HourMeterSqlDB STARTS *********************//
                List<HourMeterModel> lstHourMeterModel = OBJHoursMeterSqlDB.GetHourMeterList().ToList(); ;
                // Hour meter rows are labeled "Hour Meter and Counters", a wider label than the
                // source type's name.
                if (lstHourMeterModel != null && lstHourMeterModel.Count() > 0)
                {
                    foreach (var item in lstHourMeterModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Hour Meter and Counters";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP HourMeterSqlDB ENDS ***********************//


                //****************** FDP LEDIntegratorSqlDB STARTS *********************//
                List<LEDIntrigatorModel> lstLEDIntrigatorModel = OBJLEDIntegratorSqlDB.GetLEDIntegratorList().ToList(); ;
                // LED integrator rows are labeled "Indicating Lamps" under Panel Accessories. FDP
                // indicating lamps share this SubFamily, so only Family and color set them apart.
                if (lstLEDIntrigatorModel != null && lstLEDIntrigatorModel.Count() > 0)
                {
                    foreach (var item in lstLEDIntrigatorModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Indicating Lamps";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP LEDIntegratorSqlDB ENDS ***********************//


                //****************** FDP LEDHolderSqlDB STARTS *********************//
                List<LEDHoldersModel> lstLEDHoldersModel = OBJLEDHolderSqlDB.GetLEDHoldersList().ToList(); ;
                // LED holder rows use SubFamily "Led Holder", with only the first letter of Led
                // capitalised.
                if (lstLEDHoldersModel != null && lstLEDHoldersModel.Count() > 0)
                {
                    foreach (var item in lstLEDHoldersModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Led Holder";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP LEDHolderSqlDB ENDS ***********************//

                //****************** FDP PushButtonStationSqlDB STARTS *********************//
                List<PushButtonStationModel> lstPushButtonStationModel = objPushButtonStationSqlDB.GetPushButtonStationsList().ToList(); ;
                // Push button station rows come from GetPushButtonStationsList, the plural method
                // on objPushButtonStationSqlDB.
                if (lstPushButtonStationModel != null && lstPushButtonStationModel.Count() > 0)
                {
                    foreach (var item in lstPushButtonStationModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Push Button Station";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP PushButtonStationSqlDB ENDS ***********************//


                //****************** FDP ActuatorsSqlDB STARTS *********************//
                List<ActuatorsModel> lstActuatorsModel = objActuatorDB.GetActuatorsList().ToList(); ;
                // Actuator rows are labeled "Acc Accuatators". Consumers of the entries receive
                // that exact spelling.
                if (lstActuatorsModel != null && lstActuatorsModel.Count() > 0)
                {
                    foreach (var item in lstActuatorsModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Acc Accuatators";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP ActuatorsSqlDB ENDS ***********************//


                //****************** FDP IntegralModel STARTS *********************//
                List<IntegralModel> lstIntegralModel = objIngegralDB.GetIntegralList().ToList(); ;
                // Integral rows are read from objIngegralDB and labeled "Acc Integral", one of
                // several panel labels that begin with Acc.
                if (lstIntegralModel != null && lstIntegralModel.Count() > 0)
                {
                    foreach (var item in lstIntegralModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Acc Integral";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP IntegralModel ENDS ***********************//


                //****************** FDP RS_ACRotaSqlDB STARTS *********************//
                List<RS_ACRotaryModel> lstRS_ACRotaryModel = objRS_ACRotrayDB.GetRS_ACRotaryList().ToList(); ;
                // AC rotary switch rows are labeled "Rotary Switche AC". The DC block next uses
                // the matching "Rotary Switche DC", so the two labels differ only in their last
                // two letters.
                if (lstRS_ACRotaryModel != null && lstRS_ACRotaryModel.Count() > 0)
                {
                    foreach (var item in lstRS_ACRotaryModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Rotary Switche AC";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP RS_ACRotaSqlDB ENDS ***********************//


                //****************** FDP RS_DCRotaSqlDB STARTS *********************//
                List<RS_DCRotaryModel> lstRS_DCRotaryModel = objRS_DCRotaryDB.GetRS_DCRotaryList().ToList(); ;
                // DC rotary rows. If both rotary sources are empty, two null assignments in a row
                // leave the view cleared going into the load switch block.
                if (lstRS_DCRotaryModel != null && lstRS_DCRotaryModel.Count() > 0)
                {
                    foreach (var item in lstRS_DCRotaryModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Rotary Switche DC";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP RS_DCRotaSqlDB ENDS ***********************//


                //****************** FDP PanelAcc_LoadSwitch STARTS *********************//
                List<PanelAcc_LoadSwitch> lstPanelAcc_LoadSwitch = objLBS_ACRotarySqlDB.GetPanelAcc_LoadSwitchList().ToList(); ;
                // Load switch rows come from objLBS_ACRotarySqlDB.GetPanelAcc_LoadSwitchList and
                // are labeled "Load Break Switches".
                if (lstPanelAcc_LoadSwitch != null && lstPanelAcc_LoadSwitch.Count() > 0)
                {
                    foreach (var item in lstPanelAcc_LoadSwitch)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Load Break Switches";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP PanelAcc_LoadSwitch ENDS ***********************//


                //****************** FDP PanelAcc_TimeSwitch STARTS *********************//
                List<TimeSwitchesModel> lstPanelAcc_TimeSwitch = objTimeSwitchesSqlDB.GetTimeSwitchesList().ToList(); ;
                // Panel accessory time switches are labeled "Time Swiches". The FDP block with the
                // same method name uses "Time Switches", so the spellings differ as well as the
                // Family.
                if (lstPanelAcc_TimeSwitch != null && lstPanelAcc_TimeSwitch.Count() > 0)
                {
                    foreach (var item in lstPanelAcc_TimeSwitch)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Time Swiches";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP PanelAcc_TimeSwitch ENDS ***********************//


                //****************** FDP CurrentMonitoring STARTS *********************//
                List<CurrentMonitoringModel> lstCurrentMonitoring = objCurrentMonitroingDB.GetCurrentMonitoringList().ToList(); ;
                // Current monitoring rows start a run of monitoring blocks: current monitoring,
                // ELR CBCT, frequency and temperature, and voltage. Each gets its own SubFamily
                // under Panel Accessories.
                if (lstCurrentMonitoring != null && lstCurrentMonitoring.Count() > 0)
                {
                    foreach (var item in lstCurrentMonitoring)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Acc Current Monitoring";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP CurrentMonitoring ENDS ***********************//


                //****************** FDP ELRCBC_T STARTS *********************//
                List<ELRCBCTModel> lstELRCBC_T = objELRCBCT_DB.GetELRCBCTList().ToList(); ;
                // ELRCBCT rows are labeled "ELR CBCT", which splits the source name with a space.
                if (lstELRCBC_T != null && lstELRCBC_T.Count() > 0)
                {
                    foreach (var item in lstELRCBC_T)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "ELR CBCT";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP ELRCBC_T ENDS ***********************//


                //****************** FDP FrequencyAndTemprature STARTS *********************//
                List<FrequencyAndTempratureModel> lstFrequncyAndTemprature = objFrequencyAndTempratureDB.GetFrequencyAndTempratureList().ToList(); ;
                // Frequency and temperature rows are stored under "Freaquency & Temperature". That
                // text, spelling included, is what each entry carries.
                if (lstFrequncyAndTemprature != null && lstFrequncyAndTemprature.Count() > 0)
                {
                    foreach (var item in lstFrequncyAndTemprature)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Freaquency & Temperature";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP FrequencyAndTemprature ENDS ***********************//


                //****************** FDP VoltageMonitoring STARTS *********************//
                List<VoltageMonitoringModel> lstVoltageMonitoring = objVoltageMonitoringDB.GetVoltageMonitoringDBList().ToList(); ;
                // Voltage monitoring rows come from GetVoltageMonitoringDBList and are labeled
                // "Acc Voltage".
                if (lstVoltageMonitoring != null && lstVoltageMonitoring.Count() > 0)
                {
                    foreach (var item in lstVoltageMonitoring)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Acc Voltage";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP VoltageMonitoring ENDS ***********************//


                //****************** FDP PanelAcc_EM1000 STARTS *********************//
                List<EM1000Model> lstEM1000Model = objPannelAcc_EM1000DB.GetEM1000List().ToList(); ;
                // EM1000 rows keep the source name as SubFamily.
                if (lstEM1000Model != null && lstEM1000Model.Count() > 0)
                {
                    foreach (var item in lstEM1000Model)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "EM1000";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP PanelAcc_EM1000 ENDS ***********************//


                //****************** FDP PanelAcc_Timers STARTS *********************//
                List<TimersModel> lstPanelAcc_Timers = objPannelAcc_TimersDB.GetTimersList().ToList(); ;
                // Timer rows are labeled "Time Panel" under Panel Accessories. Agri timers later
                // use "Timers" under Agri Products.
                if (lstPanelAcc_Timers != null && lstPanelAcc_Timers.Count() > 0)
                {
                    foreach (var item in lstPanelAcc_Timers)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Panel Accessories";
                        objSearchModel.SubFamily = "Time Panel";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP PanelAcc_Timers ENDS ***********************//



                //****************** FDP Relays_PR STARTS *********************//
                List<Relays_PRModel> lstRelays_PRModel = objRelays_PRSqlDB.GetRelays_PRList().ToList(); ;
                // Protection relay rows sit in the panel accessory section and reuse its hex
                // color, but their Family is "Protection Relays", not "Panel Accessories".
                // Grouping by Family gives them a group of their own, with SubFamily equal to
                // Family.
                if (lstRelays_PRModel != null && lstRelays_PRModel.Count() > 0)
                {
                    foreach (var item in lstRelays_PRModel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Protection Relays";
                        objSearchModel.SubFamily = "Protection Relays";
                        objSearchModel.Color = "#CF5300";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** FDP Relays_PR ENDS ***********************//


                /////////////////////////// PANEL ACCESSORIES PRODUCTS ENDS HERE ///////////////////////////////////////////




                /////////////////////////// AUTOMATION PRODUCTS STARTS FROM HERE ///////////////////////////////////////////

                //****************** Automation AC Drives Acc STARTS *********************//
                List<Automation_ACDrives> lstAutomation_ACDrives = objAcDriversDB.GetAutomation_ACDriversList().ToList(); ;
                // Automation blocks begin here with Family Automation and color LimeGreen. Drive
                // accessory rows come before the drives themselves, so accessories precede drives
                // in the list.
                if (lstAutomation_ACDrives != null && lstAutomation_ACDrives.Count() > 0)
                {
                    foreach (var item in lstAutomation_ACDrives)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Automation";
                        objSearchModel.SubFamily = "Drives Accessories";
                        objSearchModel.Color = "LimeGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** Automation AC Drives Acc ENDS ***********************//

                //****************** Automation Automation_AC_Drives STARTS *********************//
                List<Automation_AC_Drives> lstAutomation_AC_Drives = objAutomation_AC_DrivesSql.GetobjAutomation_AC_DrivesList().ToList(); ;
                // Drive rows are read through GetobjAutomation_AC_DrivesList on
                // objAutomation_AC_DrivesSql and labeled "Drives".
                if (lstAutomation_AC_Drives != null && lstAutomation_AC_Drives.Count() > 0)
                {
                    foreach (var item in lstAutomation_AC_Drives)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Automation";
                        objSearchModel.SubFamily = "Drives";
                        objSearchModel.Color = "LimeGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** Automation Automation_AC_Drives ENDS ***********************//


                //****************** Automation SoftStarters_Acc STARTS *********************//
                List<Automation_SoftStartersAcc> lstAutomation_SoftStartersAcc = objSoftStarterAccDB.GetAutomation_SoftStartersList().ToList(); ;
                // Soft starter accessory rows come from objSoftStarterAccDB via
                // GetAutomation_SoftStartersList. The soft starters come from objSoftStarterDB via
                // GetAutomation_SoftStartList. The two method names are easy to swap when editing.
                if (lstAutomation_SoftStartersAcc != null && lstAutomation_SoftStartersAcc.Count() > 0)
                {
                    foreach (var item in lstAutomation_SoftStartersAcc)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Automation";
                        objSearchModel.SubFamily = "Soft Starter Acc";
                        objSearchModel.Color = "LimeGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** Automation SoftStarters_Acc ENDS ***********************//


                //****************** Automation Automation_SoftStarters STARTS *********************//
                List<Automation_SoftStarters> lstAutomation_SoftStarters = objSoftStarterDB.GetAutomation_SoftStartList().ToList(); ;
                // Soft starter rows are labeled "Soft Starter". As with drives, the accessory
                // block above puts accessories ahead of the main product.
                if (lstAutomation_SoftStarters != null && lstAutomation_SoftStarters.Count() > 0)
                {
                    foreach (var item in lstAutomation_SoftStarters)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Automation";
                        objSearchModel.SubFamily = "Soft Starter";
                        objSearchModel.Color = "LimeGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** Automation Automation_SoftStarters ENDS ***********************//


                //****************** Automation PLC STARTS *********************//
                List<Automation_PLC> lstAutomation_PLC = objPLC.GetAutomation_PLCList().ToList(); ;
                // PLC rows from objPLC. An empty result clears the view just before the HMI block.
                if (lstAutomation_PLC != null && lstAutomation_PLC.Count() > 0)
                {
                    foreach (var item in lstAutomation_PLC)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Automation";
                        objSearchModel.SubFamily = "PLC";
                        objSearchModel.Color = "LimeGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** Automation PLC ENDS ***********************//


                //****************** Automation HMI STARTS *********************//
                List<Automation_HMI> lstAutomation_HMI = objHMLDB.GetAutomation_HMIList().ToList(); ;
                // HMI rows are read through objHMLDB and close the automation section.
                if (lstAutomation_HMI != null && lstAutomation_HMI.Count() > 0)
                {
                    foreach (var item in lstAutomation_HMI)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Automation";
                        objSearchModel.SubFamily = "HMI";
                        objSearchModel.Color = "LimeGreen";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** Automation HMI ENDS ***********************//

                /////////////////////////// AUTOMATION PRODUCTS ENDS HERE ///////////////////////////////////////////




                /////////////////////////// AGRI PRODUCTS STARTS FROM HERE ///////////////////////////////////////////

                //****************** AGRIPRODUCT WaterLevel STARTS *********************//
                List<WaterLevelModel> lstWaterLevel = objWaterLevelDB.GetWaterLevelList().ToList(); ;
                // Agri product blocks begin here with Family "Agri Products" and color Green.
                // Water level controllers come first.
                if (lstWaterLevel != null && lstWaterLevel.Count() > 0)
                {
                    foreach (var item in lstWaterLevel)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Agri Products";
                        objSearchModel.SubFamily = "Water Level Controller";
                        objSearchModel.Color = "Green";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** AGRIPRODUCT WaterLevel ENDS ***********************//


                //****************** AGRIPRODUCT AgriTimers STARTS *********************//
                List<AgriTimersModel> lstAgriTimers = ObjagriTimersDB.GetAgriTimersList().ToList(); ;
                // Agri timer rows are read through ObjagriTimersDB, whose field name starts with a
                // capital O, unlike most sources here.
                if (lstAgriTimers != null && lstAgriTimers.Count() > 0)
                {
                    foreach (var item in lstAgriTimers)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Agri Products";
                        objSearchModel.SubFamily = "Timers";
                        objSearchModel.Color = "Green";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** AGRIPRODUCT AgriTimers ENDS ***********************//


                //****************** AGRIPRODUCT SCPD STARTS *********************//
                List<SCPDModel> lstSCPD = objSCPDDB.GetSCPDList().ToList(); ;
                // SCPD rows use the source name as SubFamily.
                if (lstSCPD != null && lstSCPD.Count() > 0)
                {
                    foreach (var item in lstSCPD)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Agri Products";
                        objSearchModel.SubFamily = "SCPD";
                        objSearchModel.Color = "Green";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** AGRIPRODUCT SCPD ENDS ***********************//


                //****************** AGRIPRODUCT 1 Phase Starters STARTS *********************//
                List<Phase1Model> lstPhase1 = objPhase1DB.GetPhase1List().ToList(); ;
                // Single-phase rows are labeled "1 Phase Starters/Controllers". The three-phase
                // block at the end of this section uses the parallel "3 Phase
                // Starters/Controllers", with the cable, capacitor, communication, SPPR and spares
                // blocks between them.
                if (lstPhase1 != null && lstPhase1.Count() > 0)
                {
                    foreach (var item in lstPhase1)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Agri Products";
                        objSearchModel.SubFamily = "1 Phase Starters/Controllers";
                        objSearchModel.Color = "Green";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** AGRIPRODUCT 1 Phase Starters ENDS ***********************//


                //****************** AGRIPRODUCT Flat Cabel STARTS *********************//
                List<FlatCableModel> lstFlatCable = objFlatCableDB.GetFlatCableList().ToList(); ;
                // Flat cable rows are labeled "Submersible cables", matching the metal plate label
                // in the panel accessory section. Family and color tell them apart.
                if (lstFlatCable != null && lstFlatCable.Count() > 0)
                {
                    foreach (var item in lstFlatCable)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Agri Products";
                        objSearchModel.SubFamily = "Submersible cables";
                        objSearchModel.Color = "Green";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** AGRIPRODUCT Flat Cabel ENDS ***********************//


                //****************** AGRIPRODUCT Capacitors STARTS *********************//
                List<CapacitorsModel> lstCapacitors = objCapacitorsDB.GetCapacitorsList().ToList(); ;
                // Agri capacitor rows are labeled "Capacitors" under Agri Products, distinct from
                // the PQS "Capacitor" entries at the top of the list.
                if (lstCapacitors != null && lstCapacitors.Count() > 0)
                {
                    foreach (var item in lstCapacitors)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Agri Products";
                        objSearchModel.SubFamily = "Capacitors";
                        objSearchModel.Color = "Green";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** AGRIPRODUCT Capacitors ENDS ***********************//


                //****************** AGRIPRODUCT CommunicationDevice STARTS *********************//
                List<CommunicationDeviceModel> lstCommunicationDevice = objCommunicationDeviceDB.GetCommunicationDeviceList().ToList(); ;
                // Communication device rows. If the source is empty, the else clears the view
                // before the SPPR block.
                if (lstCommunicationDevice != null && lstCommunicationDevice.Count() > 0)
                {
                    foreach (var item in lstCommunicationDevice)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Agri Products";
                        objSearchModel.SubFamily = "Communication Device";
                        objSearchModel.Color = "Green";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** AGRIPRODUCT CommunicationDevice ENDS ***********************//


                //****************** AGRIPRODUCT SPPR STARTS *********************//
                List<SPPRModel> lstSPPR = objSPPRDB.GetSPPRList().ToList(); ;
                // SPPR rows use the source name as SubFamily.
                if (lstSPPR != null && lstSPPR.Count() > 0)
                {
                    foreach (var item in lstSPPR)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Agri Products";
                        objSearchModel.SubFamily = "SPPR";
                        objSearchModel.Color = "Green";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** AGRIPRODUCT SPPR ENDS ***********************//


                //******************* Spares STARTS *********************//
                List<SparesModel> lstSpares = objSparesDB.GetSparesList().ToList(); ;
                // Rows from objSparesDB are placed under Agri Products with SubFamily "Spares",
                // although this block's header does not name the agri section.
                if (lstSpares != null && lstSpares.Count() > 0)
                {
                    foreach (var item in lstSpares)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Agri Products";
                        objSearchModel.SubFamily = "Spares";
                        objSearchModel.Color = "Green";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //******************* Spares ENDS ***********************//

                //****************** AGRIPRODUCT 3 Phase Controller STARTS *********************//
                List<Phase3Model> lstPhase3 = objPhase3DB.GetPhase3List().ToList(); ;
                // The three-phase block is the last agri block. After it, only the wire accessory
                // block and the lstSearchModel check can change what the view shows.
                if (lstPhase3 != null && lstPhase3.Count() > 0)
                {
                    foreach (var item in lstPhase3)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Agri Products";
                        objSearchModel.SubFamily = "3 Phase Starters/Controllers";
                        objSearchModel.Color = "Green";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    this.SearchListitems.ItemsSource = null;
                }
                //****************** AGRIPRODUCT 3 Phase Controller ENDS ***********************//


                /////////////////////////// AGRI PRODUCTS ENDS HERE ///////////////////////////////////////////

                /////////////////////////// WIRE ACCESSORIES PRODUCTS STARTS FROM HERE ///////////////////////////////////////////

                //******************* Wire Accessories Products STARTS *********************//
                List<WireAccessoriesData> lstWireAccessoriesData = objWireAccessoriesSqlDB.GetWireAccessoriesDataList().ToList(); ;
                // Wire accessories are the last block, so when no exception occurs, this block's
                // assignment decides what the view shows before the lstSearchModel
                // check.
                if (lstWireAccessoriesData != null && lstWireAccessoriesData.Count() > 0)
                {
                    // Wire accessory entries get Family "Wire Accessories" and color SkyBlue, and
                    // all share one SubFamily value. Within this group they are told apart only by
                    // their copied CATNO, Description and MRP.
                    foreach (var item in lstWireAccessoriesData)
                    {
                        objSearchModel = new CommonUtlity.SearchModel();
                        objSearchModel.CATNO = item.CATNO;
                        objSearchModel.Description = item.Description;
                        objSearchModel.MRP = item.MRP;
                        objSearchModel.Family = "Wire Accessories";
                        objSearchModel.SubFamily = "";
                        objSearchModel.Color = "SkyBlue";
                        lstSearchToAdd.Add(objSearchModel);
                    }
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                else
                {
                    // Unlike the other blocks, the empty case here binds the collection instead of
                    // clearing the view, so reaching this point undoes any earlier null
                    // assignment. Example: if the three-phase block cleared the view and the wire
                    // source is empty, this line rebinds the collection with every entry gathered
                    // so far.
                    this.SearchListitems.ItemsSource = lstSearchToAdd;
                }
                //******************* Wire Accessories Products ENDS *********************//

                if (lstSearchModel != null && lstSearchModel.Count() > 0)
                {
                    // When lstSearchModel, which this method does not fill, already holds entries,
                    // the view shows those instead of the full catalogue. The collection built
                    // above is still returned, so the caller gets all items while the screen keeps
                    // its existing results.
                    this.SearchListitems.ItemsSource = lstSearchModel;
                }
                // The return here and the one after the catch both hand back the same field.
                // Callers receive the collection created at the start of this call: complete on
                // success, partial after an exception.
                return lstSearchToAdd;
            }
            catch (Exception ex)
            {

            }
            // Reached only after the catch swallows an exception. ItemsSource then keeps whatever
            // the last completed block assigned, possibly null, and the lstSearchModel check is
            // skipped.
            return lstSearchToAdd;
        }
    }
}
