/*
 * Narrows a list of voltage monitoring records one attribute at a time as the user works down a
 * chain of pickers: ProtectionParameters, Types, DeepFamily, Voltage, Output, OnDelay, OffDelay,
 * then Asymmetry. Each handler re-filters the full lstVoltageMonitoringModel by its own new
 * selection and by the current selection of every picker above it, including xFunction and
 * xProduct, and stores the result in the shared filteredVoltageMonitoringModel field. It then
 * loads the next picker with that attribute's distinct values, shows its frame and hides the
 * frames below it. When only one value is left, it selects that value in code, which normally
 * raises the next handler so the chain can advance without user input. Any exception is logged and
 * swallowed.
 */
using MeldaNix.ViewModels;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using CyleRa.Services;
using Plugin.Connectivity;
using System;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView
{
    public partial class VoltageMonitoringView : ContentPage
    {
        #region Search ProtectionParameters Picker Function
        /// <summary>
        /// Handles a ProtectionParameters choice. It combines that choice with the Function and
        /// Product pickers' current selections and fills the Types picker from the records that
        /// match all three.
        /// </summary>
        void xProtectionParameters_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                // SelectedItem is null when the picker has no selection, for example after its
                // ItemsSource is replaced. The null check below then skips all filtering and
                // leaves the frames as they were.
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filtering always starts again from the full list rather than the previous
                    // filtered result. This means changing a value higher in the chain cannot keep
                    // records that an older, lower selection had already ruled out.
                    filteredVoltageMonitoringModel = lstVoltageMonitoringModel.Where(s => s.ProtectionParameters.Equals(selectedOption) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    // The label shows how many records match all the selections made so far, not
                    // how many options the next picker has.
                    lstCount.Text = filteredVoltageMonitoringModel.Count.ToString();

                    // Distinct runs after OrderBy, and in LINQ to Objects it keeps the first
                    // occurrence in sequence order, so the options stay in PadNumbers key order.
                    // For example, Type values "A","B","A" give two options.
                    lstType = filteredVoltageMonitoringModel.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstType is not null && lstType.Count > 0)
                    {
                        // Showing Types hides every frame further down, plus the recommendation
                        // and MCD areas. Those would otherwise still show choices built from the
                        // old ProtectionParameters value.
                        FrameTypes.IsVisible = true;
                        xTypes.ItemsSource = lstType;
                        FrameOutput.IsVisible = false;
                        FrameDeepFamily.IsVisible = false;
                        FrameOnDelay.IsVisible = false;
                        FrameOffDelay.IsVisible = false;
                        FrameAsymmetry.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // With one option, for example three matching records that all have Type
                        // "A", the picker is filled and selected in code. Setting SelectedItem
                        // then drives xTypes_SelectedIndexChanged, so the user does not have to
                        // tap it.
                        if (lstType.Count == 1)
                        {
                            xTypes.SelectedItem = lstType.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the page's type name, the name of the method's declaring type, the message,
                // the stack trace and the inner exception text. Convert.ToString gives an empty
                // string when there is no inner exception.
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion

        #region Search Types Picker Function
        /// <summary>
        /// Handles a Types choice. It filters by Type plus the four pickers above it and offers the
        /// matching DeepFamily values.
        /// </summary>
        void xTypes_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Each handler in the chain adds one more equality test than the one before.
                    // This handler tests four, so every record must match Type,
                    // ProtectionParameters, Function and Product.
                    filteredVoltageMonitoringModel = lstVoltageMonitoringModel.Where(s => s.Type.Equals(selectedOption) && s.ProtectionParameters.Equals(xProtectionParameters.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredVoltageMonitoringModel.Count.ToString();

                    // The values are ordered by PadNumbers and made distinct, in the same way as
                    // the other pickers.
                    lstDeepfamily = filteredVoltageMonitoringModel.Select(s => s.DeepFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstDeepfamily is not null && lstDeepfamily.Count > 0)
                    {
                        // DeepFamily is shown and everything below it is hidden. FrameTypes is not
                        // touched here, so the Types picker stays visible for changes.
                        FrameDeepFamily.IsVisible = true;
                        xDeepFamily.ItemsSource = lstDeepfamily;
                        FrameOutput.IsVisible = false;
                        FrameOnDelay.IsVisible = false;
                        FrameOffDelay.IsVisible = false;
                        FrameAsymmetry.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // A single DeepFamily value is selected automatically, which continues the
                        // cascade into the Voltage step.
                        if (lstDeepfamily.Count == 1)
                        {
                            xDeepFamily.SelectedItem = lstDeepfamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion

        #region Search Deep Family Picker Function
        /// <summary>
        /// Handles a DeepFamily choice. It matches five attributes and offers the remaining Voltage
        /// values.
        /// </summary>
        void xDeepFamily_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The Types and ProtectionParameters selections come from the pickers
                    // themselves, not from stored values. Clearing one of them makes the matching
                    // against null find no records.
                    filteredVoltageMonitoringModel = lstVoltageMonitoringModel.Where(s => s.DeepFamily.Equals(selectedOption) && s.Type.Equals(xTypes.SelectedItem) && s.ProtectionParameters.Equals(xProtectionParameters.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredVoltageMonitoringModel.Count.ToString();

                    lstVoltage = filteredVoltageMonitoringModel.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstVoltage is not null && lstVoltage.Count > 0)
                    {
                        // The Voltage frame is shown here. The Output and later frames are hidden
                        // until a voltage is picked.
                        FrameVoltage.IsVisible = true;
                        xVoltage.ItemsSource = lstVoltage;
                        FrameOutput.IsVisible = false;
                        FrameOnDelay.IsVisible = false;
                        FrameOffDelay.IsVisible = false;
                        FrameAsymmetry.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // A lone voltage is selected automatically, passing control on to
                        // xVoltage_SelectedIndexChanged.
                        if (lstVoltage.Count == 1)
                        {
                            xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion

        #region Search Voltage Picker Function
        /// <summary>
        /// Handles a Voltage choice. It matches six attributes and offers the remaining Output
        /// values.
        /// </summary>
        void xVoltage_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredVoltageMonitoringModel = lstVoltageMonitoringModel.Where(s => s.Voltage.Equals(selectedOption) && s.DeepFamily.Equals(xDeepFamily.SelectedItem) && s.Type.Equals(xTypes.SelectedItem) && s.ProtectionParameters.Equals(xProtectionParameters.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredVoltageMonitoringModel.Count.ToString();

                    // Output values are sorted by the PadNumbers key and de-duplicated before they
                    // become the picker's items.
                    lstOutput = filteredVoltageMonitoringModel.Select(s => s.Output).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstOutput is not null && lstOutput.Count > 0)
                    {
                        // The Output frame is shown. OnDelay, OffDelay, Asymmetry, the
                        // recommendation and MCD stay hidden until later steps.
                        FrameOutput.IsVisible = true;
                        xOutput.ItemsSource = lstOutput;
                        FrameOnDelay.IsVisible = false;
                        FrameOffDelay.IsVisible = false;
                        FrameAsymmetry.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // A single Output is selected automatically, which leads on to the OnDelay
                        // step.
                        if (lstOutput.Count == 1)
                        {
                            xOutput.SelectedItem = lstOutput.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion

        #region Search Output Picker Function
        /// <summary>
        /// Handles an Output choice. It matches seven attributes and offers the remaining OnDelay
        /// values.
        /// </summary>
        void xOutput_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredVoltageMonitoringModel = lstVoltageMonitoringModel.Where(s => s.Output.Equals(selectedOption) && s.Voltage.Equals(xVoltage.SelectedItem) && s.DeepFamily.Equals(xDeepFamily.SelectedItem) && s.Type.Equals(xTypes.SelectedItem) && s.ProtectionParameters.Equals(xProtectionParameters.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredVoltageMonitoringModel.Count.ToString();

                    lstOnDelay = filteredVoltageMonitoringModel.Select(s => s.OnDelay).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    // If no records match, the list is empty and nothing below is shown or hidden.
                    // The frames keep whatever state they had before.
                    if (lstOnDelay is not null && lstOnDelay.Count > 0)
                    {
                        FrameOnDelay.IsVisible = true;
                        xOnDelay.ItemsSource = lstOnDelay;
                        FrameOffDelay.IsVisible = false;
                        FrameAsymmetry.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // A single OnDelay value is selected automatically, moving the chain to
                        // OffDelay.
                        if (lstOnDelay.Count == 1)
                        {
                            xOnDelay.SelectedItem = lstOnDelay.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion

        #region Search OnDelay Picker Function
        /// <summary>
        /// Handles an OnDelay choice. It matches eight attributes and offers the remaining OffDelay
        /// values.
        /// </summary>
        void xOnDelay_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredVoltageMonitoringModel = lstVoltageMonitoringModel.Where(s => s.OnDelay.Equals(selectedOption) && s.Output.Equals(xOutput.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.DeepFamily.Equals(xDeepFamily.SelectedItem) && s.Type.Equals(xTypes.SelectedItem) && s.ProtectionParameters.Equals(xProtectionParameters.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredVoltageMonitoringModel.Count.ToString();

                    lstOffDelay = filteredVoltageMonitoringModel.Select(s => s.OffDelay).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstOffDelay is not null && lstOffDelay.Count > 0)
                    {
                        // The OffDelay frame is shown. Only Asymmetry, the recommendation and MCD
                        // are hidden at this depth.
                        FrameOffDelay.IsVisible = true;
                        xOffDelay.ItemsSource = lstOffDelay;
                        FrameAsymmetry.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstOffDelay.Count == 1)
                        {
                            xOffDelay.SelectedItem = lstOffDelay.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion

        #region Search OffDelay Picker Function
        /// <summary>
        /// Handles an OffDelay choice, the last handler here. It matches all nine attributes and
        /// fills the Asymmetry picker.
        /// </summary>
        void xOffDelay_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredVoltageMonitoringModel = lstVoltageMonitoringModel.Where(s => s.OffDelay.Equals(selectedOption) && s.OnDelay.Equals(xOnDelay.SelectedItem) && s.Output.Equals(xOutput.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.DeepFamily.Equals(xDeepFamily.SelectedItem) && s.Type.Equals(xTypes.SelectedItem) && s.ProtectionParameters.Equals(xProtectionParameters.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredVoltageMonitoringModel.Count.ToString();

                    // Asymmetry is the last attribute this chain narrows. The records left in
                    // filteredVoltageMonitoringModel are the ones that match every selection above
                    // it.
                    lstAsymmetry = filteredVoltageMonitoringModel.Select(s => s.Asymmetry).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstAsymmetry is not null && lstAsymmetry.Count > 0)
                    {
                        // The Asymmetry frame is shown. The recommendation and MCD areas stay
                        // hidden at this point.
                        FrameAsymmetry.IsVisible = true;
                        xAsymmetry.ItemsSource = lstAsymmetry;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // A single Asymmetry value is selected automatically, which raises the
                        // Asymmetry picker's own change event.
                        if (lstAsymmetry.Count == 1)
                        {
                            xAsymmetry.SelectedItem = lstAsymmetry.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion
    }
}
