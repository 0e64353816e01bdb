/*
 * Drives a step-by-step RCBO product picker: one list of RCBO rows is loaded from the local
 * database, and each Picker (rating, poles, sensitivity, type, family) narrows it further. Each
 * selection handler rebuilds filteredRCBOList from the full list using every earlier picker's
 * SelectedItem. It then fills the next picker and hides the frames below it, and auto-selects when
 * only one choice remains, which fires the next handler in turn. When exactly one product matches,
 * its details are shown and the action label switches from "Explore" to "Add to Cart". A popup
 * then collects project, section, quantity and discount before a cart row is written through
 * CartDB.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.FDPDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.FDP;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.FDP
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class RCBOView : ContentPage
  {
    /// <summary>
    /// Distinct option lists backing the five pickers; each is rebuilt by the handler of the picker
    /// before it.
    /// </summary>
    public List<string> lststrRCBO_Rating_A { get; set; }
    public List<int> lststrPoles { get; set; }
    public List<string> lststrSensitivity { get; set; }
    public List<string> lststrType { get; set; }
    public List<string> lststrFamily { get; set; }

    /// <summary>
    /// Current match set shared by the picker handlers, the Explore/Add action and the add-to-cart
    /// handler; it starts as the full list.
    /// </summary>
    public List<RCBO> filteredRCBOList = new List<RCBO>();

    /// <summary>
    /// Suggestion sources for the project and section entries; they stay null when the cart is
    /// empty at construction, and the TextChanged handlers test for that.
    /// </summary>
    public List<string> lstStrProjectName { get; set; }
    public List<string> lstStrSectionName { get; set; }
    public List<string> listProject { get; set; }
    public List<string> listSelection { get; set; }

    /// <summary>
    /// Full RCBO list loaded once in the constructor; every filter starts again from it rather than
    /// from the previous result.
    /// </summary>
    List<RCBO> lstRCBO = new List<RCBO>();

    RCBODB objRCBODB = new RCBODB();

    PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
    ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

    CartDB objCartDB = new CartDB();
    List<Cart> lstcart = new List<Cart>();

    /// <summary>
    /// Last discount parsed by xDiscount_TextChanged; it is reset to 0 when the text is cleared but
    /// keeps its old value when the text is not numeric.
    /// </summary>
    public decimal discountValue;

    /// <summary>
    /// Set when a suggestion is tapped in the matching list.
    /// </summary>
    public bool isSelectedfromProjectList;
    public bool isSelectedfromSectionList;


    public RCBOView()
    {
      InitializeComponent();
      // Popup, buttons and list heights are sized as fractions of the screen, e.g. the popup is
      // 80% of the width and 50% of the height.
      StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
      FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
      FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
      btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
      btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
      Gridmain.HeightRequest = App.Screen_Height;
      mainStack.HeightRequest = App.Screen_Height;
      SectionNameList.HeightRequest = App.Screen_Height * 0.5;
      ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
      StackSubmit.WidthRequest = App.Screen_Width;
      exploreCounts.WidthRequest = App.Screen_Width * 0.2;
      LabelText.WidthRequest = App.Screen_Width * 0.7;

      lstRCBO = objRCBODB.GetRCBOList().ToList();
      // Ratings are sorted by their zero-padded form so numbers order by value, not by text.
      lststrRCBO_Rating_A = lstRCBO.Select(s => s.RCBO_Rating_A).OrderBy(s => PadNumbers(s)).Distinct().ToList();

      if (lststrRCBO_Rating_A != null && lststrRCBO_Rating_A.Count > 0)
        xRCBORating_A.ItemsSource = lststrRCBO_Rating_A;

      // With a single rating, selecting it raises the picker's SelectedIndexChanged and starts the
      // cascade without user input.
      if (lststrRCBO_Rating_A.Count == 1)
        xRCBORating_A.SelectedItem = lststrRCBO_Rating_A.FirstOrDefault();

      filteredRCBOList = lstRCBO;
      lstCount.Text = lstRCBO.Count.ToString();

      // Project and section suggestions are only built when the cart already has rows.
      lstcart = objCartDB.GetCartlist().ToList();
      if (lstcart.Count > 0)
      {
        objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
        listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
        listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

        // Names already used in the cart are merged with those from the price-list selection
        // table, then deduplicated.
        lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
        lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

        lstStrProjectName.AddRange(listProject);
        lstStrProjectName = lstStrProjectName.Distinct().ToList();

        lstStrSectionName.AddRange(listSelection);
        lstStrSectionName = lstStrSectionName.Distinct().ToList();

        SectionNameList.ItemsSource = lstStrSectionName;
        ProjectNameList.ItemsSource = lstStrProjectName;

      }
    }

    /// <summary>
    /// Left-pads each run of digits to ten characters so ordinary string ordering follows numeric
    /// value: "6A" becomes "0000000006A" and "10A" becomes "0000000010A", so 6A sorts before 10A.
    /// Runs longer than ten digits are left unchanged.
    /// </summary>
    public static string PadNumbers(string input)
    {
      return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
    }

    private void CartIcon_Clicked(object sender, EventArgs e)
    {
      Navigation.PushAsync(new CartWindow());
    }


    /// <summary>
    /// First step of the cascade: keeps rows with the chosen rating and offers their pole counts.
    /// The frames for all later steps are hidden so stale choices are not shown.
    /// </summary>
    private void xRCBORatin_A_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        var selectedOption = (sender as Picker).SelectedItem;
        if (selectedOption != null)
        {
          filteredRCBOList = lstRCBO.Where(s => s.RCBO_Rating_A.Equals(selectedOption)).ToList();
          lstCount.Text = filteredRCBOList.Count().ToString();

          // Poles are ints, so plain ordering is used here instead of PadNumbers.
          lststrPoles = filteredRCBOList.Select(s => s.Poles).OrderBy(s => s).Distinct().ToList();

          if (lststrPoles != null && lststrPoles.Count > 0)
          {
            xpoles.ItemsSource = lststrPoles;
            FramePoles.IsVisible = true;
            FrameSensitivity.IsVisible = false;
            FrameType.IsVisible = false;
            FrameFamily.IsVisible = false;
            FrameMCD.IsVisible = false;
            FrameRecommedProduct.IsVisible = false;
            if (lststrPoles.Count == 1)
              xpoles.SelectedItem = lststrPoles.FirstOrDefault();
          }
        }
      }
      catch (Exception ex)
      {
        // Errors are logged, not rethrown, so a failed step leaves the page as it was.
        string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
        AppErrorLogManagementViewModel.ApplicationError(
        this.GetType().Name, methodName, ex.Message,
        ex.StackTrace, Convert.ToString(ex.InnerException));
      }

    }

    /// <summary>
    /// Second step: filters on rating and poles. The rating comes from xRCBORating_A.SelectedItem,
    /// so that picker must already hold a value.
    /// </summary>
    private void xpoles_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        var selectedOption = (sender as Picker).SelectedItem;
        if (selectedOption != null)
        {
          // Poles is an int compared with the boxed SelectedItem through int.Equals(object), which
          // is true only for a boxed int of the same value.
          filteredRCBOList = lstRCBO
                             .Where(s => s.RCBO_Rating_A.Equals(xRCBORating_A.SelectedItem) && s.Poles.Equals(selectedOption)).ToList();
          lstCount.Text = filteredRCBOList.Count().ToString();

          lststrSensitivity = filteredRCBOList.Select(s => s.Sensitivity).OrderBy(s => PadNumbers(s)).Distinct().ToList();

          if (lststrSensitivity != null && lststrSensitivity.Count > 0)
          {
            xSensitivity.ItemsSource = lststrSensitivity;
            FrameSensitivity.IsVisible = true;
            FrameType.IsVisible = false;
            FrameFamily.IsVisible = false;
            FrameMCD.IsVisible = false;
            FrameRecommedProduct.IsVisible = false;
            if (lststrSensitivity.Count == 1)
              xSensitivity.SelectedItem = lststrSensitivity.FirstOrDefault();

          }
        }
      }
      catch (Exception ex)
      {
        string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
        AppErrorLogManagementViewModel.ApplicationError(
        this.GetType().Name, methodName, ex.Message,
        ex.StackTrace, Convert.ToString(ex.InnerException));
      }

    }

    /// <summary>
    /// Third step: adds the sensitivity filter and fills the type picker, hiding type, family and
    /// detail frames below it.
    /// </summary>
    private void xSensitivity_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        var selectedOption = (sender as Picker).SelectedItem;
        if (selectedOption != null)
        {
          filteredRCBOList = lstRCBO
                             .Where(s => s.RCBO_Rating_A.Equals(xRCBORating_A.SelectedItem) && s.Poles.Equals(xpoles.SelectedItem)
                                                             && s.Sensitivity.Equals(selectedOption)).ToList();
          lstCount.Text = filteredRCBOList.Count().ToString();

          lststrType = filteredRCBOList.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();

          if (lststrType != null && lststrType.Count > 0)
          {
            xType.ItemsSource = lststrType;
            FrameType.IsVisible = true;
            FrameFamily.IsVisible = false;
            FrameMCD.IsVisible = false;
            FrameRecommedProduct.IsVisible = false;
            if (lststrType.Count == 1)
              xType.SelectedItem = lststrType.FirstOrDefault();


          }
        }
      }
      catch (Exception ex)
      {
        string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
        AppErrorLogManagementViewModel.ApplicationError(
        this.GetType().Name, methodName, ex.Message,
        ex.StackTrace, Convert.ToString(ex.InnerException));
      }
    }

    /// <summary>
    /// Fourth step: adds the type filter and fills the family picker.
    /// </summary>
    private void xType_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        var selectedOption = (sender as Picker).SelectedItem;
        if (selectedOption != null)
        {
          filteredRCBOList = lstRCBO
                              .Where(s => s.RCBO_Rating_A.Equals(xRCBORating_A.SelectedItem) && s.Poles.Equals(xpoles.SelectedItem) 
                              && s.Sensitivity.Equals(xSensitivity.SelectedItem) && s.Type.Equals(selectedOption)).ToList();
          lstCount.Text = filteredRCBOList.Count().ToString();
          lststrFamily = filteredRCBOList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();

          if (lststrFamily != null && lststrFamily.Count > 0)
          {
            xFamily.ItemsSource = lststrFamily;
            FrameFamily.IsVisible = true;
            FrameMCD.IsVisible = false;
            FrameRecommedProduct.IsVisible = false;
            if (lststrFamily.Count == 1)
              xFamily.SelectedItem = lststrFamily.FirstOrDefault();

          }
        }
      }
      catch (Exception ex)
      {
        string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
        AppErrorLogManagementViewModel.ApplicationError(
        this.GetType().Name, methodName, ex.Message,
        ex.StackTrace, Convert.ToString(ex.InnerException));
      }
    }

    /// <summary>
    /// Last step: applies all five filters. Details are shown only when exactly one row matches;
    /// otherwise the detail and recommendation frames stay hidden.
    /// </summary>
    private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        var selectedOption = (sender as Picker).SelectedItem;
        if (selectedOption != null)
        {
          filteredRCBOList = lstRCBO
                              .Where(s => s.RCBO_Rating_A.Equals(xRCBORating_A.SelectedItem) && s.Poles.Equals(xpoles.SelectedItem) 
                              && s.Sensitivity.Equals(xSensitivity.SelectedItem) && s.Type.Equals(xType.SelectedItem)
                              && s.Family.Equals(selectedOption)).ToList();
          lstCount.Text = filteredRCBOList.Count().ToString();

          if (filteredRCBOList.Count == 1)
          {
            var objRCBO = filteredRCBOList.FirstOrDefault();
            xMRP.Text = objRCBO.MRP;
            xDescription.Text = objRCBO.Description;
            xCATNO.Text = objRCBO.CATNO;
            // Trailing whitespace is cut from the features text before display.
            xFeatures.Text = objRCBO.Features.TrimEnd();

            FrameMCD.IsVisible = true;
            FrameRecommedProduct.IsVisible = true;
            // Records that this catalogue number was viewed, under the FDP family and RCBO
            // sub-family.
            UserBrowsingData.FillData(objRCBO.CATNO, "FDP", "RCBO", null);
          }
          else
          {
            FrameMCD.IsVisible = false;
            FrameRecommedProduct.IsVisible = false;
          }

        }
      }
      catch (Exception ex)
      {
        string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
        AppErrorLogManagementViewModel.ApplicationError(
        this.GetType().Name, methodName, ex.Message,
        ex.StackTrace, Convert.ToString(ex.InnerException));
      }
    }

    /// <summary>
    /// The action strip does two things, chosen by LabelText, which lstCount_PropertyChanged sets.
    /// With "Explore", every matching row is copied into a Cart object, using the current quantity,
    /// and passed to SharedExploreItems. Any other text opens the add-to-cart popup and disables
    /// and dims the main stack behind it.
    /// </summary>
    private void OnStackGestureExploreTapped(object sender, EventArgs e)
    {
      try
      {
        if (LabelText.Text == "Explore")
        {
          // A local list, kept apart from the cart field, so Explore never touches the stored
          // cart.
          List<Cart> lstcart = new List<Cart>();
          Cart objCart = null;
          foreach (RCBO obj in filteredRCBOList)
          {
            objCart = new Cart();
            objCart.CATNO = obj.CATNO;
            objCart.Description = obj.Description;
            objCart.MRP = obj.MRP;
            objCart.Features = obj.Features;
            objCart.SubFamily = "RCBO";
            objCart.Family = "FDP";
            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
            lstcart.Add(objCart);
          }
          Navigation.PushAsync(new SharedExploreItems(lstcart, ""));
        }
        else
        {
          AbsoluteLay.IsVisible = true;
          FramePopup.IsVisible = true;
          mainStack.IsEnabled = false;
          mainStack.Opacity = 0.1;
        }

      }
      catch (Exception ex)
      {
        string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
        AppErrorLogManagementViewModel.ApplicationError(
        this.GetType().Name, methodName, ex.Message,
        ex.StackTrace, Convert.ToString(ex.InnerException));
      }
    }

    /// <summary>
    /// Tapping a suggestion puts it in the entry and hides the list; the entry's TextChanged then
    /// finds an exact match and returns early.
    /// </summary>
    private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
    {
      isSelectedfromProjectList = true;
      ProjectSelectEntry.Text = e.Item.ToString();
      ProjectNameList.IsVisible = false;
    }

    /// <summary>
    /// Suggests project names as the user types, case-insensitively. An exact match returns at once
    /// and leaves the list as it is. Otherwise every name containing the text is listed: typing
    /// "ab" lists both "Abc" and "Lab".
    /// </summary>
    private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
      if (lstStrProjectName != null)
      {
        List<string> filteredNames = new List<string>();
        int projectCount = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
        filteredNames = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
        if (projectCount > 0)
          return;
        else if (filteredNames.Count() > 0)
        {
          ProjectNameList.IsVisible = true;
          errorProjectSelectEntry.IsVisible = false;
          ProjectNameList.ItemsSource = filteredNames;
        }
        else
        {
          errorProjectSelectEntry.IsVisible = false;
          ProjectNameList.IsVisible = false;
        }

        // Empty text matches every name through Contains(""), so this check hides the list again
        // and shows the error label instead.
        if (ProjectSelectEntry.Text == "")
        {
          errorProjectSelectEntry.IsVisible = true;
          ProjectNameList.IsVisible = false;
        }
      }
      else
      {
        errorProjectSelectEntry.IsVisible = false;

      }
    }

    /// <summary>
    /// Same suggestion logic as the project entry, applied to section names and their error label.
    /// </summary>
    private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
      if (lstStrSectionName != null)
      {
        List<string> filteredNames = new List<string>();
        int ssnCount = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
        filteredNames = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
        if (ssnCount > 0)
          return;
        else if (filteredNames.Count() > 0)
        {
          SectionNameList.ItemsSource = filteredNames;
          SectionNameList.IsVisible = true;
          errorSelectionSelectEntry.IsVisible = false;
        }
        else
        {
          errorSelectionSelectEntry.IsVisible = false;
          SectionNameList.IsVisible = false;
        }

        if (SelectSectionEntry.Text == "")
        {
          errorSelectionSelectEntry.IsVisible = true;
          SectionNameList.IsVisible = false;
        }
      }
      else
      {
        errorSelectionSelectEntry.IsVisible = false;
      }
    }

    private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
    {
      isSelectedfromSectionList = true;
      SelectSectionEntry.Text = e.Item.ToString();
      SectionNameList.IsVisible = false;

    }

    /// <summary>
    /// The quantity label mirrors the stepper; the Explore and add-to-cart handlers read it back
    /// with Convert.ToInt32.
    /// </summary>
    private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
    {
      QuantityLabel.Text = e.NewValue.ToString();
    }

    /// <summary>
    /// Validates the discount as the user types and accepts 0 up to, but not including, 100. "12.5"
    /// is accepted, while "100" and "-5" show the error. Non-numeric text also shows the error but
    /// does not change discountValue.
    /// </summary>
    private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
    {
      try
      {
        // The pattern is anchored, so the whole text must be a number; other text shows the
        // error label.
        bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
        // Both operands test the same empty string, so this branch runs whenever the text is not
        // empty.
        if ((xDiscount.Text != "" || xDiscount.Text != string.Empty))
        {
          if (isNumeric)
          {
            discountValue = Convert.ToDecimal(xDiscount.Text);
            if (discountValue < 0 || discountValue >= 100)
              errorDiscountLabel.IsVisible = true;
            else
              errorDiscountLabel.IsVisible = false;

          }
          else
            errorDiscountLabel.IsVisible = true;
        }
        else
        {
          discountValue = 0;
          errorDiscountLabel.IsVisible = false;
        }
      }
      catch (Exception ex)
      {
        string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
        AppErrorLogManagementViewModel.ApplicationError(
        this.GetType().Name, methodName, ex.Message,
        ex.StackTrace, Convert.ToString(ex.InnerException));
      }
    }

    /// <summary>
    /// Adds the single matching product to the cart after validation. A row is treated as a
    /// duplicate when an unsaved cart row (status false) has the same catalogue number, project and
    /// section.
    /// </summary>
    private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
    {
      try
      {
        if (ValidateFieldsInput())
        {
          Cart objCart = new Cart();
          // Only rows not yet marked with status true count toward the duplicate check.
          List<Cart> lstcart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
          var objCatNo = filteredRCBOList.FirstOrDefault().CATNO;
          if (lstcart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) 
                                    && s.SectionName.Equals(SelectSectionEntry.Text)) == null)
          {
            foreach (RCBO obj in filteredRCBOList)
            {
              objCart.CATNO = obj.CATNO;
              objCart.Description = obj.Description;
              objCart.MRP = obj.MRP;
              objCart.Features = obj.Features;
              objCart.Family = "FDP";
              objCart.SubFamily = "RCBO";
              objCart.ItemAddedDate = DateTime.Now;
              objCart.ProjectName = ProjectSelectEntry.Text;
              objCart.SectionName = SelectSectionEntry.Text;
              objCart.IsSavedToServer = false;
              objCart.status = false;
              objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);

              // The discount is stored only when text was entered; otherwise the Cart default is
              // kept.
              if (!(xDiscount.Text == "" || xDiscount.Text == string.Empty))
                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);

              // Each row is written as unsaved to the server, with status false, so it counts
              // toward the badge and the duplicate check.
              objCartDB.AddToCart(objCart);

            }

            AbsoluteLay.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 0.9;

            // The cart is re-read so the toolbar badge shows the new count of rows with status
            // false.
            this.lstcart = objCartDB.GetCartlist().ToList();
            int itemNumbers = this.lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
              DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this,
                                  ToolbarItems.First(), string.Format("{0}", itemNumbers), Color.DarkRed, Color.White);
            }

            DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");

          }
          else
          {
            DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
          }

        }
      }
      catch (Exception ex)
      {
        string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
        AppErrorLogManagementViewModel.ApplicationError(
        this.GetType().Name, methodName, ex.Message,
        ex.StackTrace, Convert.ToString(ex.InnerException));
      }

    }

    /// <summary>
    /// Closes the popup and restores the main stack to enabled and fully opaque.
    /// </summary>
    private void btnCancel_Clicked(object sender, EventArgs e)
    {
      AbsoluteLay.IsVisible = false;
      FramePopup.IsVisible = false;
      mainStack.IsEnabled = true;
      mainStack.Opacity = 1;
    }

    /// <summary>
    /// Runs on every property change of the count label and picks the action label text: "Add to
    /// Cart" when exactly one product matches, "Explore" otherwise. The count text is written back
    /// from filteredRCBOList, which holds the same value set just before.
    /// </summary>
    private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (!(lstCount == null))
      {
        if (lstCount.Text == "1")
        {
          LabelText.Text = "Add to Cart";
          lstCount.Text = filteredRCBOList.Count().ToString();
        }
        else
        {
          LabelText.Text = "Explore";
          lstCount.Text = filteredRCBOList.Count().ToString();
        }
      }
    }

    /// <summary>
    /// Checks project, then section, then discount, and stops at the first failure so only that
    /// error shows. The discount check parses the text again because discountValue keeps its old
    /// value when the text is not numeric.
    /// </summary>
    public Boolean ValidateFieldsInput()
    {
      if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
      {
        errorProjectSelectEntry.Text = "Please enter the project name";
        errorProjectSelectEntry.IsVisible = true;
        return false;
      }

      if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
      {
        errorSelectionSelectEntry.Text = "Please enter the Selection name";
        errorProjectSelectEntry.IsVisible = false;
        errorSelectionSelectEntry.IsVisible = true;
        return false;
      }
      else if (discountValue < 0 || discountValue >= 100
               || (!string.IsNullOrEmpty(xDiscount.Text) && !decimal.TryParse(xDiscount.Text, out _)))
      {
        errorProjectSelectEntry.IsVisible = false;
        errorSelectionSelectEntry.IsVisible = false;
        errorDiscountLabel.IsVisible = true;
        return false;
      }
      errorDiscountLabel.IsVisible = false;
      errorProjectSelectEntry.IsVisible = false;
      errorSelectionSelectEntry.IsVisible = false;
      return true;
    }

    /// <summary>
    /// If the RCBO table is empty, warns and leaves the page; otherwise refreshes the cart badge.
    /// Any exception here is discarded.
    /// </summary>
    protected override void OnAppearing()
    {
      try
      {
        if (lstRCBO == null || lstRCBO.Count == 0)
        {
          DisplayAlert("Warning", "No Data in RCBO", "Ok");
          Navigation.PopAsync();
          return;
        }
        UpdatSelectionView();
      }
      catch (Exception)
      {

      }

    }

    /// <summary>
    /// Recounts cart rows with status false and shows the number on the first toolbar item, pausing
    /// the calling thread 300 ms before setting the badge.
    /// </summary>
    public void UpdatSelectionView()
    {
      lstcart = objCartDB.GetCartlist().ToList();
      int itemNumbers = lstcart.Where(s => s.status.Equals(false)).Count();
      if (ToolbarItems.Count > 0)
      {
        System.Threading.Thread.Sleep(300);
        DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this,
                            ToolbarItems.First(), string.Format("{0}", itemNumbers), Color.DarkRed, Color.White);
      }

    }
  }

}
