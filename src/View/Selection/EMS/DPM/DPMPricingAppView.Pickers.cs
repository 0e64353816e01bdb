/*
 * Narrows a product list one attribute at a time through a chain of pickers and then shows a
 * single product's details or opens an explore page for the remaining matches. Each
 * SelectedIndexChanged handler filters the full lstDPMPricingApp by every picker above it plus its
 * own choice, stores the result in filteredDPMPricingAppList, and fills the next picker with that
 * subset's distinct values. Each handler also hides the frames for all later pickers, so stale
 * choices further down are not shown. When a picker ends up with exactly one option, the handler
 * selects it, which raises the next handler, so single-option levels advance on their own. The
 * shared filtered list is what the final detail view and the explore tap both read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Settings;
using CyleRa.Model.EMSModel;
using MeldaNix.ViewModels;
using CyleRa.Model;
using Xamarin.Essentials;
using CyleRa.CommonUtlity;
using Newtonsoft.Json;

namespace CyleRa.View.Selection.EMS.DPM
{
    public partial class DPMPricingAppView : ContentPage
    {
        /// <summary>
        /// Runs after a series is chosen; the Family, SubFamily and Display pickers above it must
        /// already hold selections, or their null SelectedItem makes the string comparisons below
        /// false for every record.
        /// </summary>
        private void xSeriesName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not a Picker makes the cast yield null and the property access
                // throw, which the catch below logs.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The filter is rebuilt from the full list rather than the previous subset, so
                    // changing an upper picker's value is handled correctly. Each record field is
                    // the receiver of Equals, so a record with a null field throws here and lands
                    // in the catch.
                    filteredDPMPricingAppList = lstDPMPricingApp
                        .Where(s =>
                        (s.Family.Equals(xFamily.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Display.Equals(xDisplay.SelectedItem) && s.Series_Name.Equals(selectedOption))
                        ).ToList();

                    // Shows how many records match the choices made so far, before the next level
                    // is picked.
                    lstCount.Text = filteredDPMPricingAppList.Count().ToString();

                    // The Class values of the matching records are ordered by the PadNumbers key
                    // and then reduced to distinct entries, giving the next picker's options.
                    lststrClass = filteredDPMPricingAppList.Select(s => s.Class).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    // When nothing matches, this block is skipped and the Class picker and later
                    // frames keep whatever they last showed.
                    if (lststrClass != null && lststrClass.Count > 0)
                    {
                        xClass.ItemsSource = lststrClass;
                        // Every frame below Class is hidden, together with the recommendation
                        // control, so choices left over from an earlier path are not shown with
                        // the new one.
                        FrameClass.IsVisible = true;
                        FrameCommunicationPort.IsVisible = false;
                        FramePulseOutput.IsVisible = false;
                        FrameAnalogInput.IsVisible = false;
                        FrameAnalogOutput.IsVisible = false;
                        FrameDigitalInput.IsVisible = false;
                        FrameDigitalOutput.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        // With one option only, setting SelectedItem raises
                        // xClass_SelectedIndexChanged straight away; for example, if the series'
                        // records all share one class, the Class level fills itself and the
                        // Communication Port picker appears without a tap.
                        if (lststrClass.Count == 1)
                        {
                            xClass.SelectedItem = lststrClass.FirstOrDefault();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // MethodName holds the declaring class's name, read through reflection, and it is
                // passed to the error log together with the message, stack trace and inner
                // exception text.
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, System.Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Same step one level lower: adds the chosen Class to the filter and offers the
        /// Communication Port values that remain.
        /// </summary>
        private void xClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All five conditions must hold, so the result is always a subset of what the
                    // Series handler produced for the same upper selections.
                    filteredDPMPricingAppList = lstDPMPricingApp
                        .Where(s =>
                        (s.Family.Equals(xFamily.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Display.Equals(xDisplay.SelectedItem) && s.Series_Name.Equals(xSeriesName.SelectedItem) && s.Class.Equals(selectedOption))
                        ).ToList();

                    lstCount.Text = filteredDPMPricingAppList.Count().ToString();

                    lststrCommunication_Port = filteredDPMPricingAppList.Select(s => s.Communication_Port).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrCommunication_Port != null && lststrCommunication_Port.Count > 0)
                    {
                        xCommunicationPort.ItemsSource = lststrCommunication_Port;
                        FrameCommunicationPort.IsVisible = true;
                        FramePulseOutput.IsVisible = false;
                        FrameAnalogInput.IsVisible = false;
                        FrameAnalogOutput.IsVisible = false;
                        FrameDigitalInput.IsVisible = false;
                        FrameDigitalOutput.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        // A single remaining port is selected automatically, which in turn runs
                        // xCommunicationPort_SelectedIndexChanged.
                        if (lststrCommunication_Port.Count == 1)
                        {
                            xCommunicationPort.SelectedItem = lststrCommunication_Port.FirstOrDefault();
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, System.Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Adds the chosen Communication Port to the filter and offers the remaining Pulse Output
        /// values.
        /// </summary>
        private void xCommunicationPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredDPMPricingAppList = lstDPMPricingApp
                        .Where(s =>
                        (s.Family.Equals(xFamily.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Display.Equals(xDisplay.SelectedItem) && s.Series_Name.Equals(xSeriesName.SelectedItem) && s.Class.Equals(xClass.SelectedItem) && s.Communication_Port.Equals(selectedOption))
                        ).ToList();

                    lstCount.Text = filteredDPMPricingAppList.Count().ToString();

                    // The Pulse Output values of the remaining records become the next picker's
                    // options, sorted by the PadNumbers key with duplicates dropped.
                    lststrPulseOutput = filteredDPMPricingAppList.Select(s => s.Pulse_Output).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrPulseOutput != null && lststrPulseOutput.Count > 0)
                    {
                        xPulseOutput.ItemsSource = lststrPulseOutput;
                        // From here on, only the frames below Pulse Output are hidden; frames
                        // above it stay as they are.
                        FramePulseOutput.IsVisible = true;
                        FrameAnalogInput.IsVisible = false;
                        FrameAnalogOutput.IsVisible = false;
                        FrameDigitalInput.IsVisible = false;
                        FrameDigitalOutput.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lststrPulseOutput.Count == 1)
                        {
                            xPulseOutput.SelectedItem = lststrPulseOutput.FirstOrDefault();
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, System.Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Adds the chosen Pulse Output to the filter and offers the remaining Analog Input values.
        /// </summary>
        private void xPulseOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredDPMPricingAppList = lstDPMPricingApp
                        .Where(s =>
                        (s.Family.Equals(xFamily.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Display.Equals(xDisplay.SelectedItem) && s.Series_Name.Equals(xSeriesName.SelectedItem) && s.Class.Equals(xClass.SelectedItem) && s.Communication_Port.Equals(xCommunicationPort.SelectedItem) && s.Pulse_Output.Equals(selectedOption))
                        ).ToList();

                    lstCount.Text = filteredDPMPricingAppList.Count().ToString();

                    lststrAnalogInput = filteredDPMPricingAppList.Select(s => s.Analog_Input).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrAnalogInput != null && lststrAnalogInput.Count > 0)
                    {
                        xAnalogInput.ItemsSource = lststrAnalogInput;
                        FrameAnalogInput.IsVisible = true;
                        FrameAnalogOutput.IsVisible = false;
                        FrameDigitalInput.IsVisible = false;
                        FrameDigitalOutput.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        // A single Analog Input value is selected automatically and runs the next
                        // handler.
                        if (lststrAnalogInput.Count == 1)
                        {
                            xAnalogInput.SelectedItem = lststrAnalogInput.FirstOrDefault();
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, System.Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Adds the chosen Analog Input to the filter and offers the remaining Analog Output
        /// values.
        /// </summary>
        private void xAnalogInput_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Nine fields are now compared; a record drops out if any one of them differs
                    // from its picker's selection.
                    filteredDPMPricingAppList = lstDPMPricingApp
                        .Where(s =>
                        (s.Family.Equals(xFamily.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Display.Equals(xDisplay.SelectedItem) && s.Series_Name.Equals(xSeriesName.SelectedItem) && s.Class.Equals(xClass.SelectedItem) && s.Communication_Port.Equals(xCommunicationPort.SelectedItem) && s.Pulse_Output.Equals(xPulseOutput.SelectedItem) && s.Analog_Input.Equals(selectedOption))
                        ).ToList();

                    lstCount.Text = filteredDPMPricingAppList.Count().ToString();

                    lststrAnalogOutput = filteredDPMPricingAppList.Select(s => s.Analog_Output).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrAnalogOutput != null && lststrAnalogOutput.Count > 0)
                    {
                        xAnalogOutput.ItemsSource = lststrAnalogOutput;
                        FrameAnalogOutput.IsVisible = true;
                        FrameDigitalInput.IsVisible = false;
                        FrameDigitalOutput.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lststrAnalogOutput.Count == 1)
                        {
                            xAnalogOutput.SelectedItem = lststrAnalogOutput.FirstOrDefault();
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, System.Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Adds the chosen Analog Output to the filter and offers the remaining Digital Input
        /// values.
        /// </summary>
        private void xAnalogOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredDPMPricingAppList = lstDPMPricingApp
                        .Where(s =>
                        (s.Family.Equals(xFamily.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Display.Equals(xDisplay.SelectedItem) && s.Series_Name.Equals(xSeriesName.SelectedItem) && s.Class.Equals(xClass.SelectedItem) && s.Communication_Port.Equals(xCommunicationPort.SelectedItem) && s.Pulse_Output.Equals(xPulseOutput.SelectedItem) && s.Analog_Input.Equals(xAnalogInput.SelectedItem) && s.Analog_Output.Equals(selectedOption))
                        ).ToList();

                    lstCount.Text = filteredDPMPricingAppList.Count().ToString();

                    lststrDigitalInput = filteredDPMPricingAppList.Select(s => s.Digital_Input).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrDigitalInput != null && lststrDigitalInput.Count > 0)
                    {
                        xDigitalInput.ItemsSource = lststrDigitalInput;
                        FrameDigitalInput.IsVisible = true;
                        FrameDigitalOutput.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lststrDigitalInput.Count == 1)
                        {
                            xDigitalInput.SelectedItem = lststrDigitalInput.FirstOrDefault();
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, System.Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Adds the chosen Digital Input to the filter and offers the remaining Digital Output
        /// values, the last picker in the chain.
        /// </summary>
        private void xDigitalInput_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredDPMPricingAppList = lstDPMPricingApp
                        .Where(s =>
                        (s.Family.Equals(xFamily.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Display.Equals(xDisplay.SelectedItem) && s.Series_Name.Equals(xSeriesName.SelectedItem) && s.Class.Equals(xClass.SelectedItem) && s.Communication_Port.Equals(xCommunicationPort.SelectedItem) && s.Pulse_Output.Equals(xPulseOutput.SelectedItem) && s.Analog_Input.Equals(xAnalogInput.SelectedItem) && s.Analog_Output.Equals(xAnalogOutput.SelectedItem) && s.Digital_Input.Equals(selectedOption))
                        ).ToList();

                    lstCount.Text = filteredDPMPricingAppList.Count().ToString();

                    lststrDigitalOutput = filteredDPMPricingAppList.Select(s => s.Digital_Output).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrDigitalOutput != null && lststrDigitalOutput.Count > 0)
                    {
                        xDigitalOutput.ItemsSource = lststrDigitalOutput;
                        // Only the detail frame and the recommendation control sit below Digital
                        // Output, so they are the only ones hidden here.
                        FrameDigitalOutput.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lststrDigitalOutput.Count == 1)
                        {
                            xDigitalOutput.SelectedItem = lststrDigitalOutput.FirstOrDefault();
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, System.Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// The last step of the chain: instead of filling another picker, it decides whether the
        /// selections identify one product.
        /// </summary>
        private void xDigitalOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All eleven attribute selections are compared, so the result is the set of
                    // records matching every choice.
                    filteredDPMPricingAppList = lstDPMPricingApp
                        .Where(s =>
                        (s.Family.Equals(xFamily.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Display.Equals(xDisplay.SelectedItem) && s.Series_Name.Equals(xSeriesName.SelectedItem) && s.Class.Equals(xClass.SelectedItem) && s.Communication_Port.Equals(xCommunicationPort.SelectedItem) && s.Pulse_Output.Equals(xPulseOutput.SelectedItem) && s.Analog_Input.Equals(xAnalogInput.SelectedItem) && s.Analog_Output.Equals(xAnalogOutput.SelectedItem) && s.Digital_Input.Equals(xDigitalInput.SelectedItem) && s.Digital_Output.Equals(selectedOption))
                        ).ToList();

                    lstCount.Text = filteredDPMPricingAppList.Count().ToString();

                    // Details are shown only when exactly one record matches; if two records share
                    // all eleven attributes, the count reads 2 and the detail frame stays hidden.
                    if (filteredDPMPricingAppList.Count == 1)
                    {
                        DPMPricingApp selectedDPMItem = filteredDPMPricingAppList.FirstOrDefault();
                        xCATNO.Text = selectedDPMItem.CATNO;
                        xFeatures.Text = selectedDPMItem.Features;
                        xMRP.Text = selectedDPMItem.MRP;
                        xDescription.Text = selectedDPMItem.Description;

                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the shown product's CATNO under the "EMS" and "DPM" labels
                        // through the browsing-data helper.
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(selectedDPMItem.CATNO, "EMS", "DPM", null);
                    }
                    else
                    {
                        // Covers both zero and several matches, so an earlier product's details do
                        // not stay visible.
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }


                }

            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, System.Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Handles the explore tap: when LabelText reads "Explore", it builds cart entries for the
        /// current matches; for any other label text, it opens the popup instead.
        /// </summary>
        void OnStackGestureExploreTapped(object sender, System.EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {

                    List<Cart> lstCartItem = new List<Cart>();
                    Cart ObjAdd = null;
                    // Uses filteredDPMPricingAppList as the last handler left it, so the entries
                    // reflect whatever picker level was reached, not just a single fully chosen
                    // product.
                    foreach (DPMPricingApp SelectedProd in filteredDPMPricingAppList)
                    {
                        ObjAdd = new Cart();
                        ObjAdd.CATNO = SelectedProd.CATNO;
                        ObjAdd.Description = SelectedProd.Description;
                        ObjAdd.MRP = SelectedProd.MRP;
                        ObjAdd.Features = SelectedProd.Features;
                        ObjAdd.UserId = 1;
                        ObjAdd.UserName = "Jane Doe";
                        ObjAdd.SubFamily = "DPM";
                        ObjAdd.Family = "EMS";
                        // Each entry gets the same quantity parsed from QuantityLabel; non-numeric
                        // text throws FormatException and is logged, so no page is opened.
                        ObjAdd.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstCartItem.Add(ObjAdd);
                    }

                    // PushAsync is not awaited, so the handler returns as soon as navigation
                    // starts; the list is handed over with an empty string as the second argument.
                    Navigation.PushAsync(new SharedItemsExplore.SharedExploreItems(lstCartItem, ""));
                }
                else
                {

                    // Shows the popup over the page while the main stack is disabled and dimmed to
                    // 0.1 opacity, so the form behind cannot be tapped.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;

                }
            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, System.Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Copies the tapped project name into the entry and closes the suggestion list.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The flag is raised before the entry's Text is assigned, so any code that reacts to
            // that text change already sees it set.
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
    }
}
