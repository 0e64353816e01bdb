/*
 * Turns a tap on a catalogue number into a filled-in detail popup on the shared-items page, and
 * does nothing while IsCalledFromExplore is false. The handler reads three pieces of page state,
 * lstCart, SubFamilyChildName and IsCalledFromExplore, and writes only to controls: the numbered
 * xLabelText and xLabelAssign pairs, the xstack rows that hold them, AbsoluteLay, FramePopup and
 * mainStack. One long else-if chain, keyed on the cart's Family and SubFamily strings, picks a
 * database accessor class and a layout. Every branch follows the same order: fetch the row, write
 * the captions and values, hide the spare rows, then reveal the overlay. A new product type is
 * added by writing another else-if that keeps that order.
 */
using System;
using System.Linq;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using Xamarin.Forms;

namespace CyleRa.View.SharedItemsExplore
{
    public partial class SharedExploreItems : ContentPage
    {
        /// <summary>
        /// Handles a tap on a catalogue number on the shared-items screen. The tap's parameter is
        /// the catalogue number, which is matched against lstCart. The matched cart's Family and
        /// SubFamily, and for some sub-families SubFamilyChildName, pick which local table to query
        /// and which captions to show. Rows are filled as caption and value pairs, from
        /// xLabelText1/xLabelAssign1 down to the last field the branch needs. The popup is shown
        /// only after every field has been assigned. Any exception in between is logged by the
        /// catch block, and the page is left as it was.
        /// </summary>
        private void ListView_ItemTapped(object sender, EventArgs e)
        {
            // Everything up to and including showing the popup sits inside this try. A failed
            // cast, a missing cart, a missing database row or a null field dereferenced with
            // ToString all end in the catch below. The user gets no popup and no message in those
            // cases.
            try
            {
                // Taps are acted on only when the page was opened from the explore flow. Otherwise
                // the handler returns without touching the popup.
                if (IsCalledFromExplore)
                {
                    // A direct cast, so sender must raise TappedEventArgs, as a tap gesture does.
                    // Any other EventArgs throws InvalidCastException here, which the catch block
                    // logs.
                    TappedEventArgs tapped = (TappedEventArgs)e;
                    // Convert.ToString turns a null parameter into an empty string rather than
                    // null, so value.TrimEnd() on the next line does not throw for a null
                    // parameter.
                    string value = Convert.ToString(tapped.Parameter);
                    // Only the tapped value has trailing whitespace trimmed; the stored CATNO is
                    // compared as it is, with an ordinal, case-sensitive Equals. With duplicate
                    // catalogue numbers the first entry in lstCart wins. When nothing matches,
                    // cart is null and the first cart.Family access below throws
                    // NullReferenceException. A cart whose CATNO is null makes the Equals call
                    // itself throw.
                    Cart cart = lstCart.FirstOrDefault(s => s.CATNO.Equals(value.TrimEnd()));

                    // The branches compare exact, case-sensitive strings for both Family and
                    // SubFamily. A cart whose pair matches no branch produces no popup and no
                    // error. Only the first matching branch runs, so a new family and sub-family
                    // pair needs its own else-if with its own strings.
                    if (cart.Family == "PQS" && cart.SubFamily == "Reactor")
                    {
                        // A new database accessor is created on every tap and not kept between
                        // taps.
                        var db = new DatabaseSqlLite.ReactorDB();
                        // The lookup passes cart.CATNO, not the trimmed tapped value. If no row is
                        // found and item is null, the next field access throws, and the catch
                        // block keeps the popup hidden.
                        var item = db.GetReactor(cart.CATNO);
                        // Captions are written on every tap together with their values, because
                        // each numbered label pair means something different in each branch. A
                        // branch that set only values would show whatever caption an earlier tap
                        // had left on that row.
                        xLabelText1.Text = "Catlog Number:";
                        // The value shown is the row's own CATNO, read from item rather than from
                        // cart. The row was fetched by cart.CATNO, so how closely the two match
                        // depends on the accessor's lookup, which runs outside this handler.
                        xLabelAssign1.Text = item.CATNO;
                        // MRP sits on row 2 here and in most PQS, Powergear, Controlgear and FDP
                        // layouts. The Wire Accessories, Automation, Panel Accessories and Agri
                        // Products layouts put Description on row 2 and MRP on row 3, so a row
                        // number only has meaning within one branch.
                        xLabelText2.Text = "MRP:";
                        // MRP is converted with ToString here, so in this table it is not already
                        // a string. A null value would throw at this call if MRP is a reference
                        // type.
                        xLabelAssign2.Text = item.MRP.ToString();
                        // The Family caption lands on different rows in different layouts: row 2
                        // for Protection Relays, row 7 for Wire Accessories, row 12 for the rotary
                        // switches. Code that reads a label back by its number would therefore get
                        // a different field depending on which branch ran last.
                        xLabelText3.Text = "Family:";
                        // Family and SubFamily are shown from the cart entry, not from the
                        // database row. They therefore always show the values used to choose this
                        // branch.
                        xLabelAssign3.Text = cart.Family;
                        // The spelling of this caption varies from branch to branch ("SubFamily:",
                        // "Sub Family:", " Sub Family:" and "Sub Family"). Each branch writes its
                        // own literal, so changing the wording in one layout changes only that
                        // branch's popup.
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        // Plain string fields go straight into Text. A null string here gives an
                        // empty label, not an exception. Only a null item, or a null value passed
                        // through ToString, stops the branch before the popup appears.
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        // Voltage is already a string in the Reactor row, so it needs no
                        // conversion. RatingKVAr two rows down does need one.
                        xLabelText6.Text = "Voltage:";
                        xLabelAssign6.Text = item.Voltage;
                        xLabelText7.Text = "Tunning Percentage(%):";
                        // TunningPercentage is assigned without conversion, so the Reactor row
                        // holds it as text. The label shows it exactly as stored, with no number
                        // formatting applied.
                        xLabelAssign7.Text = item.TunningPercentage;
                        xLabelText8.Text = "Rating KVAr:";
                        // ToString() with no format uses the current culture for numeric types. If
                        // RatingKVAr is a double or decimal, a stored 12.5 shows as 12.5 under a
                        // culture with a point separator and as 12,5 under one with a comma
                        // separator.
                        xLabelAssign8.Text = item.RatingKVAr.ToString();
                        xLabelText9.Text = "Features:";
                        // If a field access throws partway through a branch, the labels already
                        // written keep their new text while the popup stays hidden. A later
                        // successful tap overwrites only the rows that its own branch fills.
                        xLabelAssign9.Text = item.Features;
                        // Unused rows are hidden at the level of their containing stacks. The
                        // branches mix two styles: some hide whole xstack rows, others hide each
                        // caption and value label separately. Both leave the rows from this one
                        // downward out of the popup.
                        xstack10.IsVisible = false;
                        // Nine rows are filled, so hiding starts at stack 10 and covers six
                        // stacks, 10 through 15. Adding a tenth field to this branch means
                        // assigning row 10 and removing this line, or the new row would stay out
                        // of the popup.
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        // Stack 15 is the highest stack any branch hides. The Supply Monitors
                        // Voltage branch writes a sixteenth label pair, and no branch ever hides
                        // that pair.
                        xstack15.IsVisible = false;
                        // These four steps come after every field is filled. If any lookup or
                        // assignment throws, the overlay is never shown and the page stays usable.
                        AbsoluteLay.IsVisible = true;
                        // AbsoluteLay is made visible first and FramePopup second, so both the
                        // layer and the frame are visible by the time the handler returns.
                        FramePopup.IsVisible = true;
                        // Disabling mainStack blocks taps on the page behind the popup while it is
                        // open. Without this, the list could raise this handler again underneath
                        // the popup.
                        mainStack.IsEnabled = false;
                        // Opacity 0.1 leaves the page behind at one tenth of its normal opacity,
                        // which is how the dimming is done.
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Protection Relays" && cart.SubFamily == "Protection Relays")
                    {
                        // The Protection Relays branch uses thirteen rows and, unlike the PQS
                        // branches, shows no MRP row.
                        var db = new DatabaseSqlLite.RelaysDB.Relays_PRSqlDB();
                        // Each table's accessor has its own lookup method, here
                        // GetRelays_PRByCatNo under the RelaysDB namespace. A branch copied from
                        // another must change both the class in the new expression and the method
                        // name, or it will not compile or will read the wrong table.
                        var item = db.GetRelays_PRByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        // In the relay layout the cart's Family and SubFamily come straight after
                        // the catalogue number, on rows 2 and 3. The relay's own fields then run
                        // from row 4 down to Features on row 13.
                        xLabelText2.Text = "Family:";
                        xLabelAssign2.Text = cart.Family;
                        xLabelText3.Text = "Sub Family:";
                        xLabelAssign3.Text = cart.SubFamily;
                        xLabelText4.Text = "Type:";
                        // Type, Protections, Phase and every relay field below them are plain
                        // strings, and none goes through ToString. Once item is non-null, none of
                        // these assignments can throw on an empty or null field.
                        xLabelAssign4.Text = item.Type;
                        xLabelText5.Text = "Protections:";
                        xLabelAssign5.Text = item.Protections;
                        xLabelText6.Text = "Phase:";
                        xLabelAssign6.Text = item.Phase;
                        xLabelText7.Text = "Rating Communication:";
                        xLabelAssign7.Text = item.Communication;
                        xLabelText8.Text = "Display:";
                        xLabelAssign8.Text = item.Display;
                        xLabelText9.Text = "Auxiliary Supply:";
                        xLabelAssign9.Text = item.AuxiliarySupply;
                        xLabelText10.Text = "Rating Current Rating:";
                        xLabelAssign10.Text = item.CurrentRating;
                        xLabelText11.Text = "Rating outputs Contacts:";
                        xLabelAssign11.Text = item.OutputContacts;
                        xLabelText12.Text = "Rating Product:";
                        xLabelAssign12.Text = item.Product;
                        xLabelText13.Text = "Features:";
                        xLabelAssign13.Text = item.Features;
                        // Rows 1 to 13 are used here, so only stacks 14 and 15 are hidden.
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        // The reveal lines come last in every branch. A field assignment that can
                        // throw must go above them; placed below them, it would throw after the
                        // overlay is already visible and leave a shown popup with missing values.
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Wire Accessories")
                    {
                        // This branch tests only Family, so any cart with Family "Wire
                        // Accessories" reaches it whatever SubFamily holds, null included. No
                        // earlier branch tests that family, so none can take such a cart first.
                        var db = new DatabaseSqlLite.WireAccessoriesDB.WireAccessoriesSqlDB();
                        // The method name contains List, but the result is used as a single row:
                        // the following lines read CATNO, Description and the other fields
                        // directly from item.
                        var item = db.GetWireAccessoriesDataListByCATNO(cart.CATNO);
                        // This layout uses the "CAT No:" caption, the style shared with the
                        // Automation, Panel Accessories and Agri Products branches, instead of
                        // "Catlog Number:".
                        xLabelText1.Text = "CAT No:";
                        // CATNO goes through ToString in this branch. If the column is already a
                        // string, the call returns the same text, and a null value would throw.
                        xLabelAssign1.Text = item.CATNO.ToString();
                        // The caption keeps a space after the colon. Caption strings are shown
                        // exactly as written, so that space is part of the label text.
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        // MRP is assigned directly, so in this table it is stored as a string
                        // rather than a number.
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Groups:";
                        // Groups, ProductLineColor and ProductType are strings in this table and
                        // fill rows 4 to 6 unchanged.
                        xLabelAssign4.Text = item.Groups;
                        xLabelText5.Text = "Product Line Color:";
                        xLabelAssign5.Text = item.ProductLineColor;
                        xLabelText6.Text = "Product Type:";
                        xLabelAssign6.Text = item.ProductType;
                        // Family is the only cart value shown here. The layout has no SubFamily
                        // row, and the branch condition does not test SubFamily either.
                        xLabelText7.Text = "Family:";
                        xLabelAssign7.Text = cart.Family;
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so the stacks for rows 9 to 15 are hidden.
                        xstack9.IsVisible = false;
                        xstack10.IsVisible = false;
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        // Hiding by stack, as this branch does, and the label-by-label style of
                        // the PQS branches below both take effect before the reveal, so the frame
                        // never appears with the spare rows still showing.
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "PQS" && cart.SubFamily == "APFC Relay")
                    {
                        // APFCRelayDB sits directly under DatabaseSqlLite, like the other PQS
                        // accessors, while the Powergear, Controlgear and FDP accessors sit in
                        // nested namespaces. The full path in the new expression must match where
                        // the class is declared.
                        var db = new DatabaseSqlLite.APFCRelayDB();
                        var item = db.GetAPFC_RelayByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        // MRP goes through ToString in every PQS branch, so it is not a string in
                        // these tables. The Wire Accessories table above holds MRP as text and
                        // assigns it directly.
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        // Steps is assigned without conversion, so the APFC row holds it as a
                        // string.
                        xLabelText6.Text = "Steps:";
                        xLabelAssign6.Text = item.Steps;
                        // With Features on row 7, this is the shortest PQS layout: seven rows,
                        // against eight or nine in the other PQS branches.
                        xLabelText7.Text = "Features:";
                        xLabelAssign7.Text = item.Features;
                        // Seven rows are used, so stacks 8 to 15 are hidden.
                        xstack8.IsVisible = false;
                        xstack9.IsVisible = false;
                        xstack10.IsVisible = false;
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        // The reveal follows the hide lines, so the frame first appears with
                        // stacks 8 to 15 already gone.
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "PQS" && cart.SubFamily == "TSM")
                    {
                        // GetTSM takes the cart's catalogue number. Its result is dereferenced on
                        // the next field read with no null check, so a missing row ends in the
                        // catch.
                        var db = new DatabaseSqlLite.TSMDB();
                        var item = db.GetTSM(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        // MRP and RatingKVAr are the only two converted fields in the TSM layout.
                        // Every other field is assigned as stored.
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        // Row 6 holds Voltage in the TSM and Capacitor layouts, Coil Voltage in
                        // Capacitor Duty Contactor and Wattage in AHF. The row position is shared,
                        // but the field behind it differs by sub-family.
                        xLabelText6.Text = "Voltage:";
                        xLabelAssign6.Text = item.Voltage;
                        xLabelText7.Text = "Rating KVAr:";
                        xLabelAssign7.Text = item.RatingKVAr.ToString();
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // This branch hides the individual labels of rows 9 to 15 instead of their
                        // stacks. Each row's containing stack itself is not changed here.
                        xLabelText9.IsVisible = false;
                        xLabelAssign9.IsVisible = false;
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        // Fourteen assignments, two per row for seven rows, hide rows 9 to 15.
                        // Only the labels' visibility changes; a row hidden this way keeps its
                        // caption and value text from earlier taps.
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "PQS" && cart.SubFamily == "Capacitor")
                    {
                        // This branch runs only when SubFamily equals "Capacitor" exactly.
                        // "Capacitor Duty Contactor" is a different string and goes to the next
                        // branch, and the Agri Products "Capacitors" sub-family also needs a
                        // different Family.
                        var db = new DatabaseSqlLite.CapacitorDB();
                        // The lookup is spelled GetCapacitorbyCatNo, with a lower-case "by", and
                        // the call must match the accessor's method name character for character.
                        var item = db.GetCapacitorbyCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Voltage:";
                        xLabelAssign6.Text = item.Voltage;
                        xLabelText7.Text = "Rating KVAr:";
                        // RatingKVAr is converted here as in the TSM and Reactor layouts. For a
                        // stored whole number such as 25, the label reads "25".
                        xLabelAssign7.Text = item.RatingKVAr.ToString();
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // The Capacitor branch uses the same eight-row layout as the TSM branch,
                        // with the same labels hidden.
                        xLabelText9.IsVisible = false;
                        xLabelAssign9.IsVisible = false;
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "PQS" && cart.SubFamily == "Capacitor Duty Contactor")
                    {
                        // Only a cart whose SubFamily is the full "Capacitor Duty Contactor"
                        // string reaches this branch. The Capacitor test above uses ==, not a
                        // prefix match, so it cannot catch these carts first.
                        var db = new DatabaseSqlLite.CapacitorDutyContactorDB();
                        var item = db.GetCapacitorDutyContactorbyCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        // Coil_Voltage takes the slot that Voltage holds in the other PQS
                        // branches.
                        xLabelText6.Text = "Coil Voltage:";
                        // Coil_Voltage is assigned as a string, the same type Voltage has in the
                        // Capacitor and TSM rows.
                        xLabelAssign6.Text = item.Coil_Voltage;
                        xLabelText7.Text = "Rating KVAr:";
                        xLabelAssign7.Text = item.RatingKVAr.ToString();
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // This hide block repeats the fourteen label assignments of the TSM and
                        // Capacitor branches. The three branches have the same layout shape but
                        // share no code, so a change to one has to be made in each.
                        xLabelText9.IsVisible = false;
                        xLabelAssign9.IsVisible = false;
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "PQS" && cart.SubFamily == "AHF")
                    {
                        // AHFDB is another top-level PQS accessor, and its lookup, GetAHFByCatNo,
                        // is used only in this branch.
                        var db = new DatabaseSqlLite.AHFDB();
                        var item = db.GetAHFByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Wattage:";
                        // Wattage is a string and is assigned without conversion, while Rating_A
                        // on the next row needs ToString.
                        xLabelAssign6.Text = item.Wattage;
                        xLabelText7.Text = "Rating (A):";
                        // Rating_A is converted with ToString, so it is not stored as a string in
                        // this table.
                        xLabelAssign7.Text = item.Rating_A.ToString();
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Rows 9 to 15 are hidden label by label, like the other eight-row PQS
                        // layouts.
                        xLabelText9.IsVisible = false;
                        xLabelAssign9.IsVisible = false;
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Powergear" && cart.SubFamily == "ACB")
                    {
                        // Powergear ACB has two tables, chosen by SubFamilyChildName, a page-level
                        // value rather than a field of the cart. A value other than the two listed
                        // shows no popup for an ACB cart.
                        if (SubFamilyChildName == "Accessories and Spares")
                        {
                            // The accessories accessor sits in PowergearDB.ACBDB, and its lookup,
                            // GetDataAccByCatNo, serves only this table.
                            var db = new DatabaseSqlLite.PowergearDB.ACBDB.ACBDataAccDB();
                            var item = db.GetDataAccByCatNo(cart.CATNO);
                            xLabelText1.Text = "Catlog Number:";
                            xLabelAssign1.Text = item.CATNO;
                            xLabelText2.Text = "MRP:";
                            // MRP is converted here, so the ACB accessories row stores it as a
                            // non-string value, as the PQS tables do.
                            xLabelAssign2.Text = item.MRP.ToString();
                            xLabelText3.Text = "Family:";
                            xLabelAssign3.Text = cart.Family;
                            xLabelText4.Text = "SubFamily:";
                            xLabelAssign4.Text = cart.SubFamily;
                            xLabelText5.Text = "Description:";
                            xLabelAssign5.Text = item.Description;
                            xLabelText6.Text = "Make:";
                            // Make and Acc are plain strings shown on rows 6 and 7, one above
                            // Features.
                            xLabelAssign6.Text = item.Make;
                            xLabelText7.Text = "Accessories:";
                            xLabelAssign7.Text = item.Acc;
                            xLabelText8.Text = "Features:";
                            xLabelAssign8.Text = item.Features;
                            // The accessories layout uses eight rows, so the labels of rows 9 to
                            // 15 are hidden.
                            xLabelText9.IsVisible = false;
                            xLabelAssign9.IsVisible = false;
                            xLabelText10.IsVisible = false;
                            xLabelAssign10.IsVisible = false;
                            xLabelText11.IsVisible = false;
                            xLabelAssign11.IsVisible = false;
                            xLabelText12.IsVisible = false;
                            xLabelAssign12.IsVisible = false;
                            xLabelText13.IsVisible = false;
                            xLabelAssign13.IsVisible = false;
                            xLabelText14.IsVisible = false;
                            xLabelAssign14.IsVisible = false;
                            xLabelText15.IsVisible = false;
                            xLabelAssign15.IsVisible = false;
                            // When SubFamilyChildName is "Accessories and Spares", this block is
                            // the whole handling of the tap, because the else-if skips the Breaker
                            // block below.
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "Breaker")
                        {
                            // The Breaker block looks up the same cart CATNO in a different table,
                            // ACBDataBreakerDB. Which table is read depends only on the page's
                            // SubFamilyChildName, not on anything stored in the cart.
                            var db = new DatabaseSqlLite.PowergearDB.ACBDB.ACBDataBreakerDB();
                            var item = db.GetDataBreakerByCatNo(cart.CATNO);
                            xLabelText1.Text = "Catlog Number:";
                            xLabelAssign1.Text = item.CATNO;
                            xLabelText2.Text = "MRP:";
                            xLabelAssign2.Text = item.MRP.ToString();
                            xLabelText3.Text = "Family:";
                            xLabelAssign3.Text = cart.Family;
                            xLabelText4.Text = "SubFamily:";
                            xLabelAssign4.Text = cart.SubFamily;
                            xLabelText5.Text = "Description:";
                            xLabelAssign5.Text = item.Description;
                            // BreakCap, Make, Type, Release, Control_Voltage and Frame are all
                            // strings, so the only conversion in this layout is MRP.
                            xLabelText6.Text = "BreakCap:";
                            xLabelAssign6.Text = item.BreakCap;
                            xLabelText7.Text = "Make:";
                            xLabelAssign7.Text = item.Make;
                            xLabelText8.Text = "Type:";
                            xLabelAssign8.Text = item.Type;
                            xLabelText9.Text = "Release:";
                            xLabelAssign9.Text = item.Release;
                            xLabelText10.Text = "Control Voltage:";
                            xLabelAssign10.Text = item.Control_Voltage;
                            xLabelText11.Text = "Frame:";
                            xLabelAssign11.Text = item.Frame;
                            xLabelText12.Text = "Features:";
                            xLabelAssign12.Text = item.Features;
                            // Features ends the Breaker layout on row 12, so rows 13 to 15 are
                            // hidden by their labels: six assignments for three rows.
                            xLabelText13.IsVisible = false;
                            xLabelAssign13.IsVisible = false;
                            xLabelText14.IsVisible = false;
                            xLabelAssign14.IsVisible = false;
                            xLabelText15.IsVisible = false;
                            xLabelAssign15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                    }
                    else if (cart.Family == "Powergear" && cart.SubFamily == "MCCB")
                    {
                        // Powergear MCCB also splits by SubFamilyChildName. The MCCB child name
                        // selects the product table, and "Accessories and Spares" selects the
                        // accessories table.
                        if (SubFamilyChildName == "Accessories and Spares")
                        {
                            // The child name "Accessories and Spares" is also used in the ACB
                            // block. Because the outer test has already fixed SubFamily to "MCCB",
                            // the same child name reaches MCCBAccDB here.
                            var db = new DatabaseSqlLite.PowergearDB.MCCBDB.MCCBAccDB();
                            var item = db.GetMCCBAccByCatNo(cart.CATNO);
                            xLabelText1.Text = "Catlog Number:";
                            xLabelAssign1.Text = item.CATNO;
                            xLabelText2.Text = "MRP:";
                            xLabelAssign2.Text = item.MRP.ToString();
                            xLabelText3.Text = "Family:";
                            xLabelAssign3.Text = cart.Family;
                            xLabelText4.Text = "SubFamily:";
                            xLabelAssign4.Text = cart.SubFamily;
                            xLabelText5.Text = "Description:";
                            xLabelAssign5.Text = item.Description;
                            xLabelText6.Text = "Int_Ext:";
                            xLabelAssign6.Text = item.Int_Ext;
                            xLabelText7.Text = "Type:";
                            xLabelAssign7.Text = item.Type;
                            xLabelText8.Text = "Suitable For:";
                            // SuitableFor and Other are strings assigned as read, on rows 8 and 9.
                            xLabelAssign8.Text = item.SuitableFor;
                            xLabelText9.Text = "Other:";
                            xLabelAssign9.Text = item.Other;
                            xLabelText10.Text = "Features:";
                            xLabelAssign10.Text = item.Features;
                            // Ten rows are used, so rows 11 to 15 are hidden.
                            xLabelText11.IsVisible = false;
                            xLabelAssign11.IsVisible = false;
                            xLabelText12.IsVisible = false;
                            xLabelAssign12.IsVisible = false;
                            xLabelText13.IsVisible = false;
                            xLabelAssign13.IsVisible = false;
                            xLabelText14.IsVisible = false;
                            xLabelAssign14.IsVisible = false;
                            xLabelText15.IsVisible = false;
                            xLabelAssign15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "MCCB")
                        {
                            // PGMCCBDB is reached only when SubFamilyChildName equals "MCCB"
                            // exactly. A child name of "mccb" or "MCCB " with a trailing space
                            // matches neither block, and no popup opens.
                            var db = new DatabaseSqlLite.PowergearDB.MCCBDB.PGMCCBDB();
                            var item = db.GetPGMCCBByCatNo(cart.CATNO);
                            xLabelText1.Text = "Catlog Number:";
                            xLabelAssign1.Text = item.CATNO;
                            xLabelText2.Text = "MRP:";
                            xLabelAssign2.Text = item.MRP.ToString();
                            xLabelText3.Text = "Family:";
                            xLabelAssign3.Text = cart.Family;
                            xLabelText4.Text = "SubFamily:";
                            xLabelAssign4.Text = cart.SubFamily;
                            xLabelText5.Text = "Description:";
                            xLabelAssign5.Text = item.Description;
                            // CurrentRating, Poles, ICU, ICS and Release are strings in this
                            // table. Poles is text here, whereas the FDP tables convert their
                            // Poles with ToString.
                            xLabelText6.Text = "Current Rating:";
                            xLabelAssign6.Text = item.CurrentRating;
                            xLabelText7.Text = "Poles:";
                            xLabelAssign7.Text = item.Poles;
                            xLabelText8.Text = "ICU:";
                            xLabelAssign8.Text = item.ICU;
                            xLabelText9.Text = "ICS:";
                            xLabelAssign9.Text = item.ICS;
                            xLabelText10.Text = "Release:";
                            xLabelAssign10.Text = item.Release;
                            xLabelText11.Text = "Features:";
                            xLabelAssign11.Text = item.Features;
                            // Eleven rows are used, so rows 12 to 15 are hidden.
                            xLabelText12.IsVisible = false;
                            xLabelAssign12.IsVisible = false;
                            xLabelText13.IsVisible = false;
                            xLabelAssign13.IsVisible = false;
                            xLabelText14.IsVisible = false;
                            xLabelAssign14.IsVisible = false;
                            xLabelText15.IsVisible = false;
                            xLabelAssign15.IsVisible = false;
                            // The reveal follows the eight hide assignments for rows 12 to 15, the
                            // same order as every other branch.
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                    }
                    else if (cart.Family == "Powergear" && cart.SubFamily == "S-D-F")
                    {
                        // The sub-family test includes the hyphens, so only a cart whose SubFamily
                        // is exactly "S-D-F" reaches SDFDB.
                        var db = new DatabaseSqlLite.PowergearDB.SDFDB();
                        var item = db.GetSDFByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Product:";
                        // Product is assigned as a string, while Version on the next row is
                        // converted.
                        xLabelAssign6.Text = item.Product;
                        xLabelText7.Text = "Version:";
                        // Version, Type_of_Fuse and No_of_Poles are converted with ToString, so in
                        // this table they are not stored as strings.
                        xLabelAssign7.Text = item.Version.ToString();
                        xLabelText8.Text = "Current Rating:";
                        // In this table the current-rating field is Current_Rating, with an
                        // underscore; the ATC, EnclosedATS and other Powergear tables call it
                        // CurrentRating. Each name must match its accessor's row type.
                        xLabelAssign8.Text = item.Current_Rating;
                        xLabelText9.Text = "Type of Fuse:";
                        xLabelAssign9.Text = item.Type_of_Fuse.ToString();
                        xLabelText10.Text = "No. of poles:";
                        xLabelAssign10.Text = item.No_of_Poles.ToString();
                        xLabelText11.Text = "Features:";
                        xLabelAssign11.Text = item.Features;
                        // Eleven rows are used, so the labels of rows 12 to 15 are hidden: eight
                        // assignments.
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Powergear" && cart.SubFamily == "ATC")
                    {
                        // ATC, EnclosedATS and Changeover share a ten-row layout of Product,
                        // Version, Current Rating and a voltage field, but each branch reads from
                        // its own accessor class.
                        var db = new DatabaseSqlLite.PowergearDB.ATCDb();
                        var item = db.GetPowerGear_ATCByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Product:";
                        xLabelAssign6.Text = item.Product;
                        xLabelText7.Text = "Version:";
                        // Version is assigned directly in this table, whereas the S-D-F table
                        // converts it with ToString.
                        xLabelAssign7.Text = item.Version;
                        xLabelText8.Text = "Current Rating:";
                        // CurrentRating and AuxiliaryVoltage are strings and are shown as stored.
                        xLabelAssign8.Text = item.CurrentRating;
                        xLabelText9.Text = "Auxuiliary Voltage:";
                        xLabelAssign9.Text = item.AuxiliaryVoltage;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        // Ten rows are used, so rows 11 to 15 are hidden by label, ten assignments
                        // in all.
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Powergear" && cart.SubFamily == "EnclosedATS")
                    {
                        // "EnclosedATS" is compared without a space, and the comparison is exact.
                        // A cart stored as "Enclosed ATS" would pass through every branch and open
                        // no popup.
                        var db = new DatabaseSqlLite.PowergearDB.EnclosedATSDb();
                        // The lookup name ends in CATno, in mixed case. It returns a row whose
                        // Version is assigned without conversion, as in the ATC table.
                        var item = db.GetEnclosedATSModelByCATno(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Product:";
                        xLabelAssign6.Text = item.Product;
                        xLabelText7.Text = "Version:";
                        xLabelAssign7.Text = item.Version;
                        xLabelText8.Text = "Current Rating:";
                        xLabelAssign8.Text = item.CurrentRating;
                        // This layout repeats the ATC captions row for row, so the two popups
                        // differ only in where their data comes from.
                        xLabelText9.Text = "Auxuiliary Voltage:";
                        xLabelAssign9.Text = item.AuxiliaryVoltage;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Powergear" && cart.SubFamily == "Switch Disconnectors")
                    {
                        // SwitchDisconnectDb serves the "Switch Disconnectors" sub-family.
                        // "Changeover Switch-Disconnector" further down is a different string and
                        // is read through ChangeoverDB.
                        var db = new DatabaseSqlLite.PowergearDB.SwitchDisconnectDb();
                        var item = db.GetSwitchDisconnectModelByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Product:";
                        xLabelAssign6.Text = item.Product;
                        xLabelText7.Text = "Version:";
                        xLabelAssign7.Text = item.Version;
                        xLabelText8.Text = "Current Rating:";
                        xLabelAssign8.Text = item.CurrentRating;
                        xLabelText9.Text = "No Of Poles:";
                        // NoOfPoles is a string here and is assigned directly, whereas the S-D-F
                        // table's No_of_Poles needs ToString.
                        xLabelAssign9.Text = item.NoOfPoles;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Powergear" && cart.SubFamily == "SparesAcc")
                    {
                        // "SparesAcc" is compared as one token with no spaces. It is unrelated to
                        // the "Accessories and Spares" child names, which are tested against
                        // SubFamilyChildName rather than SubFamily.
                        var db = new DatabaseSqlLite.PowergearDB.SparesAccDb();
                        var item = db.GetSparesAccModelByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Product:";
                        xLabelAssign6.Text = item.Product;
                        xLabelText7.Text = "Version:";
                        xLabelAssign7.Text = item.Version;
                        xLabelText8.Text = "Current Rating:";
                        xLabelAssign8.Text = item.CurrentRating;
                        // The SparesAcc layout fills rows 1 to 9, so rows 10 to 15 are hidden
                        // here.
                        xLabelText9.Text = "Features:";
                        xLabelAssign9.Text = item.Features;
                        // Rows 10 to 15 are hidden by label: twelve assignments for six rows.
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Powergear" && cart.SubFamily == "Changeover Switch-Disconnector")
                    {
                        // ChangeoverDB handles "Changeover Switch-Disconnector"; the singular form
                        // and the hyphen are both part of the exact match.
                        var db = new DatabaseSqlLite.PowergearDB.ChangeoverDB();
                        var item = db.GetChangeoverByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Product:";
                        xLabelAssign6.Text = item.Product;
                        xLabelText7.Text = "Version:";
                        // Version is a string in this table and is assigned directly.
                        xLabelAssign7.Text = item.Version;
                        xLabelText8.Text = "Current Rating:";
                        xLabelAssign8.Text = item.CurrentRating;
                        xLabelText9.Text = "Auxillary Voltage:";
                        // Auxillary_Voltage is converted with ToString, so in this table it is not
                        // a string column.
                        xLabelAssign9.Text = item.Auxillary_Voltage.ToString();
                        // Features ends the layout on row 10, so rows 11 to 15 are hidden below.
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Controlgear" && cart.SubFamily == "Contactors")
                    {
                        // Controlgear Contactors has two tables, chosen by SubFamilyChildName. A
                        // child name matching neither leaves the popup closed.
                        if (SubFamilyChildName == "Power Contactors")
                        {
                            // PowerContactorsDB is used only when the cart's SubFamily is
                            // "Contactors" and the page's child name is "Power Contactors". Both
                            // must agree for this block to run.
                            var db = new DatabaseSqlLite.ControlGearDB.PowerContactorsDB();
                            var item = db.GetPowerContactorsByCatNo(cart.CATNO);
                            xLabelText1.Text = "Catlog Number:";
                            xLabelAssign1.Text = item.CATNO;
                            // In the power contactor layout, Description comes before MRP, so the
                            // row order differs from the other Controlgear branches.
                            xLabelText2.Text = "Description:";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP.ToString();
                            xLabelText4.Text = "Family:";
                            xLabelAssign4.Text = cart.Family;
                            xLabelText5.Text = "SubFamily:";
                            // Family and SubFamily fall to rows 4 and 5 here because Description
                            // and MRP take rows 2 and 3.
                            xLabelAssign5.Text = cart.SubFamily;
                            xLabelText6.Text = "Groups:";
                            xLabelAssign6.Text = item.Groups;
                            xLabelText7.Text = "Poles:";
                            xLabelAssign7.Text = item.Poles;
                            xLabelText8.Text = "Ampere Rating:";
                            // Ampere_Rating is numeric in this table and needs ToString. In the
                            // OLR table it is assigned directly as a string.
                            xLabelAssign8.Text = item.Ampere_Rating.ToString();
                            xLabelText9.Text = "AC/DC:";
                            // AC_DC, Coil_Voltage and AuxContacts are strings in the power
                            // contactor table and fill rows 9 to 11.
                            xLabelAssign9.Text = item.AC_DC;
                            xLabelText10.Text = "Coil Voltage:";
                            xLabelAssign10.Text = item.Coil_Voltage;
                            xLabelText11.Text = "Aux Contacts:";
                            xLabelAssign11.Text = item.AuxContacts;
                            xLabelText12.Text = "Features:";
                            xLabelAssign12.Text = item.Features;
                            // Twelve rows are used, so rows 13 to 15 are hidden by label.
                            xLabelText13.IsVisible = false;
                            xLabelAssign13.IsVisible = false;
                            xLabelText14.IsVisible = false;
                            xLabelAssign14.IsVisible = false;
                            xLabelText15.IsVisible = false;
                            xLabelAssign15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "Control Contactors")
                        {
                            // ControlContactorsDB's row names its contact field Auxiliary_Contact,
                            // where the power table uses AuxContacts. Each row type has its own
                            // field names, and they cannot be swapped between branches.
                            var db = new DatabaseSqlLite.ControlGearDB.ControlContactorsDB();
                            var item = db.GetControlContactorsByCatNo(cart.CATNO);
                            xLabelText1.Text = "Catlog Number:";
                            xLabelAssign1.Text = item.CATNO;
                            xLabelText2.Text = "MRP:";
                            xLabelAssign2.Text = item.MRP.ToString();
                            xLabelText3.Text = "Family:";
                            xLabelAssign3.Text = cart.Family;
                            xLabelText4.Text = "Sub Family:";
                            xLabelAssign4.Text = cart.SubFamily;
                            // The Control Contactors layout has no Description row, so Groups
                            // follows SubFamily directly on row 5.
                            xLabelText5.Text = "Groups:";
                            xLabelAssign5.Text = item.Groups;
                            xLabelText6.Text = "Auxiliary Contacts:";
                            xLabelAssign6.Text = item.Auxiliary_Contact;
                            xLabelText7.Text = "AC/DC:";
                            // AC_DC is converted with ToString here, but assigned directly in the
                            // power contactor branch.
                            xLabelAssign7.Text = item.AC_DC.ToString();
                            xLabelText8.Text = "Coil Voltage:";
                            xLabelAssign8.Text = item.Coil_Voltage;
                            xLabelText9.Text = "Features:";
                            xLabelAssign9.Text = item.Features;
                            // Nine rows are used, so rows 10 to 15 are hidden: twelve label
                            // assignments.
                            xLabelText10.IsVisible = false;
                            xLabelAssign10.IsVisible = false;
                            xLabelText11.IsVisible = false;
                            xLabelAssign11.IsVisible = false;
                            xLabelText12.IsVisible = false;
                            xLabelAssign12.IsVisible = false;
                            xLabelText13.IsVisible = false;
                            xLabelAssign13.IsVisible = false;
                            xLabelText14.IsVisible = false;
                            xLabelAssign14.IsVisible = false;
                            xLabelText15.IsVisible = false;
                            xLabelAssign15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                    }
                    else if (cart.Family == "Controlgear" && cart.SubFamily == "OLR")
                    {
                        // Within Controlgear, OLR_RelayDB is picked by SubFamily alone, with no
                        // SubFamilyChildName split for this sub-family.
                        var db = new DatabaseSqlLite.ControlGearDB.OLR_RelayDB();
                        var item = db.GetOLR_RelayByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        // The OLR layout has no Description row, so Frames and Groups follow the
                        // cart fields on rows 5 and 6.
                        xLabelText5.Text = "Frames:";
                        xLabelAssign5.Text = item.Frames;
                        xLabelText6.Text = "Groups:";
                        xLabelAssign6.Text = item.Groups;
                        xLabelText7.Text = "Ampere Rating:";
                        // Ampere_Rating is assigned directly here, so in this table it is a string
                        // column.
                        xLabelAssign7.Text = item.Ampere_Rating;
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so rows 9 to 15 are hidden by label.
                        xLabelText9.IsVisible = false;
                        xLabelAssign9.IsVisible = false;
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Controlgear" && cart.SubFamily == "MPCB")
                    {
                        // This branch matches "MPCB" only. "MPCB Accessories" is a separate string
                        // with its own branch, and because both tests use exact equality the order
                        // of the two else-ifs does not affect which one matches.
                        var db = new DatabaseSqlLite.ControlGearDB.MPCBDB();
                        var item = db.GetMPCBByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Protection:";
                        // Protection, Groups, Rating, Type and Frames are all strings, so MRP is
                        // the only converted field in this layout.
                        xLabelAssign5.Text = item.Protection;
                        xLabelText6.Text = "Groups:";
                        xLabelAssign6.Text = item.Groups;
                        xLabelText7.Text = "Rating:";
                        xLabelAssign7.Text = item.Rating;
                        xLabelText8.Text = "Type:";
                        xLabelAssign8.Text = item.Type;
                        xLabelText9.Text = "Frames:";
                        xLabelAssign9.Text = item.Frames;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        // Ten rows are used, so rows 11 to 15 are hidden by label.
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Controlgear" && cart.SubFamily == "Motor Starters")
                    {
                        // The accessor class is MS_ISDB and its lookup is GetMS_ISByCatNo; both
                        // names are used as declared.
                        var db = new DatabaseSqlLite.ControlGearDB.MS_ISDB();
                        var item = db.GetMS_ISByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Groups:";
                        xLabelAssign5.Text = item.Groups;
                        xLabelText6.Text = "HP Rating:";
                        // Apart from MRP, HP_Rating is the only field in this layout converted
                        // with ToString. A numeric rating such as 7.5 is formatted by the current
                        // culture.
                        xLabelAssign6.Text = item.HP_Rating.ToString();
                        xLabelText7.Text = "Relay Range:";
                        // Relay_Range, Coil_Voltage, Feeder, Contactor_Type and Starter_Type are
                        // strings and fill rows 7 to 11.
                        xLabelAssign7.Text = item.Relay_Range;
                        xLabelText8.Text = "Coil Voltage:";
                        xLabelAssign8.Text = item.Coil_Voltage;
                        xLabelText9.Text = "Feeder:";
                        xLabelAssign9.Text = item.Feeder;
                        xLabelText10.Text = "Contactor Type:";
                        xLabelAssign10.Text = item.Contactor_Type;
                        xLabelText11.Text = "Starter Type:";
                        xLabelAssign11.Text = item.Starter_Type;
                        xLabelText12.Text = "Features:";
                        xLabelAssign12.Text = item.Features;
                        // Twelve rows are used, so rows 13 to 15 are hidden by label.
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Controlgear" && cart.SubFamily == "Controlgear Accessories")
                    {
                        // This is one of the longer layouts: thirteen rows from the catalogue
                        // number to Features, leaving only rows 14 and 15 to hide.
                        var db = new DatabaseSqlLite.ControlGearDB.ControlGear_AccSql();
                        var item = db.GetControlGear_AccByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Groups:";
                        xLabelAssign6.Text = item.Groups;
                        xLabelText7.Text = "Type Of Product:";
                        xLabelAssign7.Text = item.TypeOfProduct;
                        xLabelText8.Text = "Type of Acc:";
                        xLabelAssign8.Text = item.TypeOfAcc;
                        xLabelText9.Text = "Type Of Monting:";
                        xLabelAssign9.Text = item.TypeOfMonting;
                        xLabelText10.Text = "Frames:";
                        // The caption reads "Frames:" but the field is Frame. The MPCB, OLR and
                        // Spares tables name the same kind of field Frames.
                        xLabelAssign10.Text = item.Frame;
                        xLabelText11.Text = "Coil Voltage:";
                        xLabelAssign11.Text = item.CoilVoltage;
                        xLabelText12.Text = "Add On Combination:";
                        xLabelAssign12.Text = item.AddOnCombination;
                        xLabelText13.Text = "Features:";
                        xLabelAssign13.Text = item.Features;
                        // Only rows 14 and 15 are hidden here, four label assignments in all.
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Controlgear" && cart.SubFamily == "MPCB Accessories")
                    {
                        // ControlGear_MPCBAccSql returns the row through
                        // GetControlGear_MPCBAccModelByCatNo; the "Model" in the method name is
                        // part of its identifier.
                        var db = new DatabaseSqlLite.ControlGearDB.ControlGear_MPCBAccSql();
                        var item = db.GetControlGear_MPCBAccModelByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Sub Family:";
                        // Row 6 shows the row's own SubFamily field, in addition to the cart's
                        // SubFamily in row 4.
                        xLabelAssign6.Text = item.SubFamily;
                        xLabelText7.Text = "MPCBAcc Type:";
                        // MPCBAcc_Type, TypeOfAcc, TypeOfMonting, Slot and Voltage are strings and
                        // fill rows 7 to 11.
                        xLabelAssign7.Text = item.MPCBAcc_Type;
                        xLabelText8.Text = "Type of Acc:";
                        xLabelAssign8.Text = item.TypeOfAcc;
                        xLabelText9.Text = "Type Of Monting:";
                        xLabelAssign9.Text = item.TypeOfMonting;
                        xLabelText10.Text = "Slot:";
                        xLabelAssign10.Text = item.Slot;
                        xLabelText11.Text = "Voltage:";
                        xLabelAssign11.Text = item.Voltage;
                        xLabelText12.Text = "Features:";
                        xLabelAssign12.Text = item.Features;
                        // Twelve rows are used, so six label assignments hide rows 13 to 15.
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Controlgear" && cart.SubFamily == "Controlgear Spares")
                    {
                        // The Controlgear Spares layout is ten rows long, from the catalogue
                        // number down to Features on row 10.
                        var db = new DatabaseSqlLite.ControlGearDB.ControlGear_SparesSql();
                        var item = db.GetControlGear_SparesModelByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Sub Family:";
                        // Row 6 shows the table's own SubFamily value next to the cart's SubFamily
                        // in row 4.
                        xLabelAssign6.Text = item.SubFamily;
                        xLabelText7.Text = "Type Of Product:";
                        xLabelAssign7.Text = item.TypeOfProduct;
                        xLabelText8.Text = "Frames:";
                        // Frames and CoilVoltage are strings here. CoilVoltage has no underscore
                        // in this table, while the contactor tables spell the field Coil_Voltage.
                        xLabelAssign8.Text = item.Frames;
                        xLabelText9.Text = "Coil Voltage:";
                        xLabelAssign9.Text = item.CoilVoltage;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        // Ten rows are used, so rows 11 to 15 are hidden by label.
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "MCB")
                    {
                        // The FDP accessors sit in DatabaseSqlLite.FDPDB; the MCB table is queried
                        // through GetMCBByCatNo.
                        var db = new DatabaseSqlLite.FDPDB.MCBDB();
                        var item = db.GetMCBByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "MCB Rating (A):";
                        // MCB_Rating_A is a string and is shown as stored, while Poles on the next
                        // row is converted.
                        xLabelAssign6.Text = item.MCB_Rating_A;
                        xLabelText7.Text = "Poles:";
                        // Poles goes through ToString in the MCB, Isolators, RCCB, RCBO, SPD,
                        // Changeover Switches and FDP MCCB tables. For a pole count of 2 the label
                        // reads "2".
                        xLabelAssign7.Text = item.Poles.ToString();
                        xLabelText8.Text = "Type:";
                        // The Type caption shows the Curve column of the MCB table.
                        xLabelAssign8.Text = item.Curve;
                        xLabelText9.Text = "Features:";
                        xLabelAssign9.Text = item.Features;
                        // Nine rows are used, so rows 10 to 15 are hidden by label.
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "Isolators")
                    {
                        // The Isolators layout hides whole stacks rather than labels, unlike the
                        // FDP branches on either side of it.
                        var db = new DatabaseSqlLite.FDPDB.IsolatorsDB();
                        var item = db.GetIsolatorsByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        // MRP is already a string in the Isolators table, so it is assigned
                        // without conversion.
                        xLabelAssign2.Text = item.MRP;
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Isolators Rating (A):";
                        // Isolators_Rating_A is a string, while Poles on the next row is
                        // converted.
                        xLabelAssign6.Text = item.Isolators_Rating_A;
                        xLabelText7.Text = "Poles:";
                        xLabelAssign7.Text = item.Poles.ToString();
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Rows 1 to 8 are filled and stacks 9 to 15 are hidden.
                        xstack9.IsVisible = false;
                        xstack10.IsVisible = false;
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "SMDB")
                    {
                        // The FDP SMDB sub-family has two tables, chosen by SubFamilyChildName.
                        if (SubFamilyChildName == "SMDB")
                        {
                            // The SMDB product table is read through SMBDClassDB, in the
                            // SMBDDatabase namespace, when SubFamilyChildName equals "SMDB". The
                            // class and namespace names are used as declared.
                            var db = new DatabaseSqlLite.FDPDB.SMBDDatabase.SMBDClassDB();
                            var item = db.GetSMBDClassByCatNo(cart.CATNO);
                            xLabelText1.Text = "Catlog Number:";
                            xLabelAssign1.Text = item.CATNO;
                            xLabelText2.Text = "MRP:";
                            xLabelAssign2.Text = item.MRP.ToString();
                            xLabelText3.Text = "Family:";
                            xLabelAssign3.Text = cart.Family;
                            xLabelText4.Text = "SubFamily:";
                            xLabelAssign4.Text = cart.SubFamily;
                            xLabelText5.Text = "Description:";
                            xLabelAssign5.Text = item.Description;
                            xLabelText6.Text = "SMDB Rating:";
                            // SMBDRating, NoOf250AOutgoing and NoOf100AOutgoing are strings, so
                            // the outgoing counts appear exactly as stored.
                            xLabelAssign6.Text = item.SMBDRating;
                            xLabelText7.Text = "No. of 250A Outgoing:";
                            xLabelAssign7.Text = item.NoOf250AOutgoing;
                            xLabelText8.Text = "No. of 100A Outgoing:";
                            xLabelAssign8.Text = item.NoOf100AOutgoing;
                            xLabelText9.Text = "Features:";
                            xLabelAssign9.Text = item.Features;
                            // Nine rows are used, so rows 10 to 15 are hidden by label.
                            xLabelText10.IsVisible = false;
                            xLabelAssign10.IsVisible = false;
                            xLabelText11.IsVisible = false;
                            xLabelAssign11.IsVisible = false;
                            xLabelText12.IsVisible = false;
                            xLabelAssign12.IsVisible = false;
                            xLabelText13.IsVisible = false;
                            xLabelAssign13.IsVisible = false;
                            xLabelText14.IsVisible = false;
                            xLabelAssign14.IsVisible = false;
                            xLabelText15.IsVisible = false;
                            xLabelAssign15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "SMDB Accessories")
                        {
                            // This accessor's lookup has the same name, GetDBAccessoriesByCatNo,
                            // as the Distribution Boards accessories accessor further down. The
                            // two calls go to different classes and so read different tables.
                            var db = new DatabaseSqlLite.FDPDB.SMBDDatabase.SMDBAccessoriesDB();
                            var item = db.GetDBAccessoriesByCatNo(cart.CATNO);
                            xLabelText1.Text = "Catlog Number:";
                            xLabelAssign1.Text = item.CATNO;
                            xLabelText2.Text = "MRP:";
                            // MRP is a string in the SMDB accessories table, unlike the SMDB table
                            // above it.
                            xLabelAssign2.Text = item.MRP;
                            xLabelText3.Text = "Family:";
                            xLabelAssign3.Text = cart.Family;
                            xLabelText4.Text = "SubFamily:";
                            xLabelAssign4.Text = cart.SubFamily;
                            xLabelText5.Text = "Description:";
                            xLabelAssign5.Text = item.Description;
                            xLabelText6.Text = "Type:";
                            xLabelAssign6.Text = item.Type;
                            xLabelText7.Text = "SMDB Rating (A):";
                            // SMDBRating_A is a string. Both outgoing counts sit one row lower
                            // than in the SMDB layout because Type takes row 6.
                            xLabelAssign7.Text = item.SMDBRating_A;
                            xLabelText8.Text = "No. of 250A Outgoing:";
                            xLabelAssign8.Text = item.NoOf250AOutgoing;
                            xLabelText9.Text = "No. of 100A Outgoing:";
                            xLabelAssign9.Text = item.NoOf100AOutgoing;
                            xLabelText10.Text = "Features:";
                            xLabelAssign10.Text = item.Features;
                            // Ten rows are used, so rows 11 to 15 are hidden by label.
                            xLabelText11.IsVisible = false;
                            xLabelAssign11.IsVisible = false;
                            xLabelText12.IsVisible = false;
                            xLabelAssign12.IsVisible = false;
                            xLabelText13.IsVisible = false;
                            xLabelAssign13.IsVisible = false;
                            xLabelText14.IsVisible = false;
                            xLabelAssign14.IsVisible = false;
                            xLabelText15.IsVisible = false;
                            xLabelAssign15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "RCCB")
                    {
                        // RCCBDB is a top-level FDP accessor, selected by the exact sub-family
                        // "RCCB".
                        var db = new DatabaseSqlLite.FDPDB.RCCBDB();
                        var item = db.GetRCCBByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "RCCB Rating (A):";
                        // RCCB_Rating_A and Sensitivity_mA are strings, and Poles between them is
                        // converted.
                        xLabelAssign6.Text = item.RCCB_Rating_A;
                        xLabelText7.Text = "Poles:";
                        xLabelAssign7.Text = item.Poles.ToString();
                        xLabelText8.Text = "Sensitivity (mA):";
                        xLabelAssign8.Text = item.Sensitivity_mA;
                        xLabelText9.Text = "Type:";
                        xLabelAssign9.Text = item.Type;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        // Ten rows are used, so rows 11 to 15 are hidden by label.
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "RCBO")
                    {
                        // The RCBO layout uses the RCCB captions row for row but reads from the
                        // RCBO table, where the sensitivity field is named Sensitivity with no
                        // unit suffix.
                        var db = new DatabaseSqlLite.FDPDB.RCBODB();
                        var item = db.GetRCBOByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "RCBO Rating (A):";
                        xLabelAssign6.Text = item.RCBO_Rating_A;
                        xLabelText7.Text = "Poles:";
                        xLabelAssign7.Text = item.Poles.ToString();
                        xLabelText8.Text = "Sensitivity (mA):";
                        xLabelAssign8.Text = item.Sensitivity;
                        xLabelText9.Text = "Type:";
                        xLabelAssign9.Text = item.Type;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        // Rows 11 to 15 are hidden by label, as in the RCCB branch above.
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "Accessories")
                    {
                        // This branch needs Family "FDP". Panel Accessories also has a SubFamily
                        // "Accessories", matched by a later branch and split by
                        // SubFamilyChildName, so the two are told apart only by Family.
                        var db = new DatabaseSqlLite.FDPDB.AccessoriesDB();
                        var item = db.GetAccessoriesByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Type:";
                        // Type, Voltage and Suitable are strings and fill rows 6 to 8.
                        xLabelAssign6.Text = item.Type;
                        xLabelText7.Text = "Voltage:";
                        xLabelAssign7.Text = item.Voltage;
                        xLabelText8.Text = "Suitable:";
                        xLabelAssign8.Text = item.Suitable;
                        xLabelText9.Text = "Features:";
                        xLabelAssign9.Text = item.Features;
                        // Nine rows are used, so rows 10 to 15 are hidden by label.
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "Distribution Boards")
                    {
                        // FDP Distribution Boards has two tables, chosen by SubFamilyChildName.
                        // The DB Accessories child comes first.
                        if (SubFamilyChildName == "DB Accessories")
                        {
                            // The type path repeats DBAccessoriesDB: the first part is the
                            // namespace and the second the class.
                            var db = new DatabaseSqlLite.FDPDB.DBAccessoriesDB.DBAccessoriesDB();
                            var item = db.GetDBAccessoriesByCatNo(cart.CATNO);
                            xLabelText1.Text = "Catlog Number:";
                            xLabelAssign1.Text = item.CATNO;
                            xLabelText2.Text = "MRP:";
                            // MRP is assigned without conversion here, so this table holds it as a
                            // string.
                            xLabelAssign2.Text = item.MRP;
                            xLabelText3.Text = "Family:";
                            xLabelAssign3.Text = cart.Family;
                            xLabelText4.Text = "SubFamily:";
                            xLabelAssign4.Text = cart.SubFamily;
                            xLabelText5.Text = "Description:";
                            xLabelAssign5.Text = item.Description;
                            xLabelText6.Text = "Type:";
                            xLabelAssign6.Text = item.Type;
                            xLabelText7.Text = "DB Type:";
                            xLabelAssign7.Text = item.DBType;
                            xLabelText8.Text = "No. Of Ways/Mods:";
                            // NumberOfWays_Mods is a string and fills row 8.
                            xLabelAssign8.Text = item.NumberOfWays_Mods;
                            xLabelText9.Text = "Features:";
                            xLabelAssign9.Text = item.Features;
                            // Nine rows are used, so rows 10 to 15 are hidden by label.
                            xLabelText10.IsVisible = false;
                            xLabelAssign10.IsVisible = false;
                            xLabelText11.IsVisible = false;
                            xLabelAssign11.IsVisible = false;
                            xLabelText12.IsVisible = false;
                            xLabelAssign12.IsVisible = false;
                            xLabelText13.IsVisible = false;
                            xLabelAssign13.IsVisible = false;
                            xLabelText14.IsVisible = false;
                            xLabelAssign14.IsVisible = false;
                            xLabelText15.IsVisible = false;
                            xLabelAssign15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "Distribution Boards")
                        {
                            // The outer SubFamily test and this child name use the same string,
                            // "Distribution Boards", but one is compared on the cart and the other
                            // on the page's SubFamilyChildName.
                            var db = new DatabaseSqlLite.FDPDB.DistributionBoardsDB.DBDistributionBoards();
                            var item = db.GetDistributionBoardsByCatNo(cart.CATNO);
                            xLabelText1.Text = "Catlog Number:";
                            xLabelAssign1.Text = item.CATNO;
                            xLabelText2.Text = "MRP:";
                            // MRP is a string in the Distribution Boards table too and is assigned
                            // directly.
                            xLabelAssign2.Text = item.MRP;
                            xLabelText3.Text = "Family:";
                            xLabelAssign3.Text = cart.Family;
                            xLabelText4.Text = "SubFamily:";
                            xLabelAssign4.Text = cart.SubFamily;
                            xLabelText5.Text = "Description:";
                            xLabelAssign5.Text = item.Description;
                            xLabelText6.Text = "DB Type:";
                            xLabelAssign6.Text = item.DBType;
                            // These captions have no trailing colon, unlike most others in the
                            // popup.
                            xLabelText7.Text = "IP";
                            xLabelAssign7.Text = item.IP;
                            xLabelText8.Text = "Way";
                            // Way and Incoming_Ratingmodules are strings, shown as stored on rows
                            // 8 and 9.
                            xLabelAssign8.Text = item.Way;
                            xLabelText9.Text = "Incoming Rating Modules";
                            xLabelAssign9.Text = item.Incoming_Ratingmodules;
                            xLabelText10.Text = "Features:";
                            xLabelAssign10.Text = item.Features;
                            // Ten rows are used, so rows 11 to 15 are hidden by label.
                            xLabelText11.IsVisible = false;
                            xLabelAssign11.IsVisible = false;
                            xLabelText12.IsVisible = false;
                            xLabelAssign12.IsVisible = false;
                            xLabelText13.IsVisible = false;
                            xLabelAssign13.IsVisible = false;
                            xLabelText14.IsVisible = false;
                            xLabelAssign14.IsVisible = false;
                            xLabelText15.IsVisible = false;
                            xLabelAssign15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "Communication Solutions")
                    {
                        // Communication Solutions is an eight-row FDP layout, with Type and
                        // Voltage between Description and Features.
                        var db = new DatabaseSqlLite.FDPDB.CommSolutionsDB();
                        var item = db.GetCommSolutionsByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Type:";
                        xLabelAssign6.Text = item.Type;
                        xLabelText7.Text = "Voltage:";
                        xLabelAssign7.Text = item.Voltage;
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so rows 9 to 15 are hidden by label.
                        xLabelText9.IsVisible = false;
                        xLabelAssign9.IsVisible = false;
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "SPDs")
                    {
                        // "SPDs" is compared exactly, lower-case s included.
                        var db = new DatabaseSqlLite.FDPDB.SPDDB();
                        var item = db.GetSPDsByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "SPD Type:";
                        // SPDType is a string, while Poles and the discharge current on rows 7 and
                        // 8 are converted.
                        xLabelAssign6.Text = item.SPDType;
                        xLabelText7.Text = "Poles:";
                        xLabelAssign7.Text = item.Poles.ToString();
                        xLabelText8.Text = "MAX DischargeCurrent (kA):";
                        // MAXDischargeCurrent_kA is numeric and converted with ToString.
                        xLabelAssign8.Text = item.MAXDischargeCurrent_kA.ToString();
                        xLabelText9.Text = "Features:";
                        xLabelAssign9.Text = item.Features;
                        // Nine rows are used, so rows 10 to 15 are hidden by label.
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "ACCL")
                    {
                        // ACCLDB serves the exact sub-family "ACCL".
                        var db = new DatabaseSqlLite.FDPDB.ACCLDB();
                        var item = db.GetACCLByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Type:";
                        xLabelAssign6.Text = item.Type;
                        xLabelText7.Text = "Main GensetRating:";
                        // Main_GensetRating is a string and fills row 7.
                        xLabelAssign7.Text = item.Main_GensetRating;
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so rows 9 to 15 are hidden by label.
                        xLabelText9.IsVisible = false;
                        xLabelAssign9.IsVisible = false;
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "Changeover Switches")
                    {
                        // FDP "Changeover Switches" and Powergear "Changeover Switch-Disconnector"
                        // differ in both Family and SubFamily, so a cart can match only one of
                        // them.
                        var db = new DatabaseSqlLite.FDPDB.COSwitchesDB();
                        var item = db.GetCOSwitchesByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "ChangeOver Switch Rating:";
                        // ChangeOverSwitcheRating is a string, while Poles on the next row is
                        // converted.
                        xLabelAssign6.Text = item.ChangeOverSwitcheRating;
                        xLabelText7.Text = "Poles:";
                        xLabelAssign7.Text = item.Poles.ToString();
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so rows 9 to 15 are hidden by label.
                        xLabelText9.IsVisible = false;
                        xLabelAssign9.IsVisible = false;
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "Modular Contactor")
                    {
                        // ModularContactorDB serves "Modular Contactor", singular, matched
                        // exactly.
                        var db = new DatabaseSqlLite.FDPDB.ModularContactorDB();
                        var item = db.GetModularContactorByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Modular Contactor Rating:";
                        xLabelAssign6.Text = item.ModularContactorRating;
                        xLabelText7.Text = "No. of No/NC Contacts:";
                        // NumberOfNo_NCContacts is a string and fills row 7.
                        xLabelAssign7.Text = item.NumberOfNo_NCContacts;
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so rows 9 to 15 are hidden by label.
                        xLabelText9.IsVisible = false;
                        xLabelAssign9.IsVisible = false;
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "Time Switches")
                    {
                        // FDP Time Switches uses FDPDB.TimeSwitchesDB. The Panel Accessories
                        // branch with the same SubFamily string uses a different accessor, chosen
                        // by the Family test.
                        var db = new DatabaseSqlLite.FDPDB.TimeSwitchesDB();
                        var item = db.GetTimeSwitchesByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Time Switch Type:";
                        // TimeSwitchType and Voltage are strings and fill rows 6 and 7.
                        xLabelAssign6.Text = item.TimeSwitchType;
                        xLabelText7.Text = "Voltage:";
                        xLabelAssign7.Text = item.Voltage;
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so rows 9 to 15 are hidden by label.
                        xLabelText9.IsVisible = false;
                        xLabelAssign9.IsVisible = false;
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "Indicating Lights")
                    {
                        // The sub-family is "Indicating Lights", but the accessor is
                        // IndicatingLampsDB. The Panel Accessories sub-family "Indicating Lamps"
                        // reaches a different accessor.
                        var db = new DatabaseSqlLite.FDPDB.IndicatingLampsDB();
                        var item = db.GetIndicatingLampsByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Color:";
                        // Color is a string and is the only product field between Description and
                        // Features.
                        xLabelAssign6.Text = item.Color;
                        xLabelText7.Text = "Features:";
                        xLabelAssign7.Text = item.Features;
                        // Seven rows are used, so the labels of rows 8 to 15 are hidden.
                        xLabelText8.IsVisible = false;
                        xLabelAssign8.IsVisible = false;
                        xLabelText9.IsVisible = false;
                        xLabelAssign9.IsVisible = false;
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "Loose Plug & Socket")
                    {
                        // The sub-family string contains an ampersand, "Loose Plug & Socket", and
                        // must match exactly, spaces included.
                        var db = new DatabaseSqlLite.FDPDB.LoosePnSDB();
                        var item = db.GetLoosePnSByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Type:";
                        xLabelAssign6.Text = item.Type;
                        xLabelText7.Text = "Rating (A):";
                        // Rating_A is assigned as a string here, whereas the AHF table converts
                        // its Rating_A with ToString.
                        xLabelAssign7.Text = item.Rating_A;
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so rows 9 to 15 are hidden by label.
                        xLabelText9.IsVisible = false;
                        xLabelAssign9.IsVisible = false;
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "FDP" && cart.SubFamily == "MCCB")
                    {
                        // SubFamily "MCCB" also appears under Powergear, and the Family test sends
                        // FDP carts here and Powergear carts to the MCCB block above.
                        var db = new DatabaseSqlLite.FDPDB.FDP_MCCBDB();
                        var item = db.GetFDP_MCCBByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        xLabelAssign3.Text = cart.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = cart.SubFamily;
                        xLabelText5.Text = "MCCB Type:";
                        // This layout has no Description row, so MCCBType takes row 5 and
                        // CurrentRating row 6.
                        xLabelAssign5.Text = item.MCCBType;
                        xLabelText6.Text = "Current Rating:";
                        xLabelAssign6.Text = item.CurrentRating;
                        xLabelText7.Text = "Poles:";
                        xLabelAssign7.Text = item.Poles.ToString();
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so rows 9 to 15 are hidden by label.
                        xLabelText9.IsVisible = false;
                        xLabelAssign9.IsVisible = false;
                        xLabelText10.IsVisible = false;
                        xLabelAssign10.IsVisible = false;
                        xLabelText11.IsVisible = false;
                        xLabelAssign11.IsVisible = false;
                        xLabelText12.IsVisible = false;
                        xLabelAssign12.IsVisible = false;
                        xLabelText13.IsVisible = false;
                        xLabelAssign13.IsVisible = false;
                        xLabelText14.IsVisible = false;
                        xLabelAssign14.IsVisible = false;
                        xLabelText15.IsVisible = false;
                        xLabelAssign15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "EMS" && cart.SubFamily == "DPM")
                    {
                        // The DPM branch reads Family and SubFamily from the database row rather
                        // than from the cart, unlike the other branches.
                        var db = new DatabaseSqlLite.EMSDB.DPMPricingAppDB();
                        // GetDPMPricingAppByCatNo is the lookup for the EMS DPM table and is used
                        // only in this branch.
                        var item = db.GetDPMPricingAppByCatNo(cart.CATNO);
                        xLabelText1.Text = "Catlog Number:";
                        xLabelAssign1.Text = item.CATNO;
                        xLabelText2.Text = "MRP:";
                        // MRP is converted here, as in the other EMS-free layouts that hold it as
                        // a number.
                        xLabelAssign2.Text = item.MRP.ToString();
                        xLabelText3.Text = "Family:";
                        // The Family and SubFamily shown come from item, so they can differ from
                        // the cart values used to choose this branch.
                        xLabelAssign3.Text = item.Family;
                        xLabelText4.Text = "SubFamily:";
                        xLabelAssign4.Text = item.SubFamily;
                        xLabelText5.Text = "Description:";
                        xLabelAssign5.Text = item.Description;
                        xLabelText6.Text = "Display:";
                        // Display through Digital_Output are all strings, so MRP is the only
                        // converted field on the fifteen rows.
                        xLabelAssign6.Text = item.Display;
                        xLabelText7.Text = "Series Name:";
                        xLabelAssign7.Text = item.Series_Name;
                        xLabelText8.Text = "Class:";
                        xLabelAssign8.Text = item.Class;
                        xLabelText9.Text = "Communication Port:";
                        xLabelAssign9.Text = item.Communication_Port;
                        xLabelText10.Text = "Pulse Output:";
                        xLabelAssign10.Text = item.Pulse_Output;
                        xLabelText11.Text = "Analog Input:";
                        xLabelAssign11.Text = item.Analog_Input;
                        xLabelText12.Text = "Analog Output:";
                        xLabelAssign12.Text = item.Analog_Output;
                        xLabelText13.Text = "Digital Input:";
                        xLabelAssign13.Text = item.Digital_Input;
                        xLabelText14.Text = "Digital Output:";
                        xLabelAssign14.Text = item.Digital_Output;
                        xLabelText15.Text = "Features:";
                        // Features on row 15 uses the last label pair that the other branches'
                        // hide steps reach, which leaves this branch nothing to hide.
                        xLabelAssign15.Text = item.Features;
                        // All fifteen rows are filled, so nothing is hidden before the popup is
                        // shown.
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Automation" && cart.SubFamily == "AC Drives")
                    {
                        // Automation AC Drives has two tables, chosen by SubFamilyChildName. The
                        // accessory table is checked first.
                        if (SubFamilyChildName == "Drives Accessories")
                        {
                            // AcDriversDB serves "Drives Accessories". Its lookup has List in its
                            // name but returns one row, whose fields are read directly.
                            var db = new DatabaseSqlLite.AutomationDB.AcDriversDB();
                            var item = db.GetAutomation_ACDriversListByCATNO(cart.CATNO);
                            // Automation and Panel Accessories branches use the "CAT No:" caption
                            // and place Family and SubFamily after the product fields.
                            xLabelText1.Text = "CAT No:";
                            // A null CATNO throws at this ToString, so a row without a catalogue
                            // number never reaches the popup.
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            // MRP is a string in the Automation tables and is assigned without
                            // conversion.
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Acessory/Option Type:";
                            // Accessory_OptionType and SuitableForDrive are strings and fill rows
                            // 4 and 5.
                            xLabelAssign4.Text = item.Accessory_OptionType;
                            xLabelText5.Text = "Suitable for Drive:";
                            xLabelAssign5.Text = item.SuitableForDrive;
                            xLabelText6.Text = "Family:";
                            // Family and SubFamily sit on rows 6 and 7 here, after the product
                            // fields, with Features on row 8.
                            xLabelAssign6.Text = cart.Family;
                            xLabelText7.Text = "Sub Family:";
                            xLabelAssign7.Text = cart.SubFamily;
                            xLabelText8.Text = "Features:";
                            xLabelAssign8.Text = item.Features;
                            // Eight rows are used, so the stacks for rows 9 to 15 are hidden:
                            // seven stacks.
                            xstack9.IsVisible = false;
                            xstack10.IsVisible = false;
                            xstack11.IsVisible = false;
                            xstack12.IsVisible = false;
                            xstack13.IsVisible = false;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "Drives")
                        {
                            // The Drives child uses Automation_AC_DrivesSql, and its lookup name
                            // starts with Getobj; it is called exactly as declared.
                            var db = new DatabaseSqlLite.AutomationDB.Automation_AC_DrivesSql();
                            var item = db.GetobjAutomation_AC_DrivesByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "MotorKw:";
                            // MotorKw, DriveType, KeypadSelection, Series, InputVoltage and
                            // Enclosure are strings and fill rows 4 to 9.
                            xLabelAssign4.Text = item.MotorKw;
                            xLabelText5.Text = "DriveType:";
                            xLabelAssign5.Text = item.DriveType;
                            xLabelText6.Text = "Keypad Selection:";
                            xLabelAssign6.Text = item.KeypadSelection;
                            xLabelText7.Text = "Series:";
                            xLabelAssign7.Text = item.Series;
                            xLabelText8.Text = "InputVoltage:";
                            xLabelAssign8.Text = item.InputVoltage;
                            xLabelText9.Text = "Enclosure:";
                            xLabelAssign9.Text = item.Enclosure;
                            xLabelText10.Text = "Family:";
                            // In the Drives layout, the cart's Family and SubFamily fall to rows
                            // 10 and 11 because six product fields come before them.
                            xLabelAssign10.Text = cart.Family;
                            xLabelText11.Text = "Sub Family:";
                            xLabelAssign11.Text = cart.SubFamily;
                            xLabelText12.Text = "Features:";
                            xLabelAssign12.Text = item.Features;
                            // Twelve rows are used, so stacks 13 to 15 are hidden.
                            xstack13.IsVisible = false;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                    }
                    else if (cart.Family == "Automation" && cart.SubFamily == "Soft Starters")
                    {
                        // Automation Soft Starters has two tables, chosen by SubFamilyChildName.
                        if (SubFamilyChildName == "Soft Starters Acc")
                        {
                            // "Soft Starters Acc" uses SoftStarterAccDB through
                            // GetAutomation_SoftStartersListByCATNO. The product block below calls
                            // GetAutomation_SoftStartListByCATNO, a name only a few letters
                            // different, so the two calls must not be swapped.
                            var db = new DatabaseSqlLite.AutomationDB.SoftStarterAccDB();
                            var item = db.GetAutomation_SoftStartersListByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Acessory/Option Type:";
                            xLabelAssign4.Text = item.Accessory_OptionType;
                            xLabelText5.Text = "Suitable for Drive:";
                            // The SuitableForSoftStarter value is shown under the caption
                            // "Suitable for Drive:".
                            xLabelAssign5.Text = item.SuitableForSoftStarter;
                            xLabelText6.Text = "Family:";
                            xLabelAssign6.Text = cart.Family;
                            xLabelText7.Text = "Sub Family:";
                            xLabelAssign7.Text = cart.SubFamily;
                            xLabelText8.Text = "Features:";
                            xLabelAssign8.Text = item.Features;
                            // Eight rows are used, so stacks 9 to 15 are hidden.
                            xstack9.IsVisible = false;
                            xstack10.IsVisible = false;
                            xstack11.IsVisible = false;
                            xstack12.IsVisible = false;
                            xstack13.IsVisible = false;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "Soft Starters")
                        {
                            // SoftStarterDB is reached only for child name "Soft Starters", the
                            // same string as the outer SubFamily test.
                            var db = new DatabaseSqlLite.AutomationDB.SoftStarterDB();
                            var item = db.GetAutomation_SoftStartListByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Installation:";
                            // Installation and ByPassContactor are strings and fill rows 4 and 5.
                            xLabelAssign4.Text = item.Installation;
                            xLabelText5.Text = "By Pass Contactor:";
                            xLabelAssign5.Text = item.ByPassContactor;
                            xLabelText6.Text = "Family:";
                            xLabelAssign6.Text = cart.Family;
                            xLabelText7.Text = "Sub Family:";
                            xLabelAssign7.Text = cart.SubFamily;
                            xLabelText8.Text = "Features:";
                            xLabelAssign8.Text = item.Features;
                            // Features sits in row 8 here, and the model and AM rows follow it in
                            // rows 9 to 12.
                            xLabelText9.Text = "Model:";
                            // Model and the three AM fields are strings, assigned without
                            // conversion.
                            xLabelAssign9.Text = item.Model;
                            xLabelText10.Text = "AM 3 Times:";
                            xLabelAssign10.Text = item.AM3Times;
                            xLabelText11.Text = "AM 3.5 Times:";
                            xLabelAssign11.Text = item.AM35_Times;
                            xLabelText12.Text = "AM 4 Times:";
                            xLabelAssign12.Text = item.AM4_Times;
                            xstack13.IsVisible = false;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                    }
                    else if (cart.Family == "Automation" && cart.SubFamily == "PLC")
                    {
                        // PLCDB serves the exact sub-family "PLC" within Automation.
                        var db = new DatabaseSqlLite.AutomationDB.PLCDB();
                        var item = db.GetAutomation_PLCListByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Model Type:";
                        // The Model Type caption shows the Module_Type column.
                        xLabelAssign4.Text = item.Module_Type;
                        xLabelText5.Text = "Model:";
                        // Model is a string and fills row 5, below the Module_Type row.
                        xLabelAssign5.Text = item.Model;
                        xLabelText6.Text = "Family:";
                        xLabelAssign6.Text = cart.Family;
                        xLabelText7.Text = "Sub Family:";
                        xLabelAssign7.Text = cart.SubFamily;
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so seven stacks, 9 to 15, are hidden.
                        xstack9.IsVisible = false;
                        xstack10.IsVisible = false;
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Automation" && cart.SubFamily == "HML")
                    {
                        // The sub-family string tested is "HML", and the accessor class is HMLDB
                        // under AutomationDB.
                        var db = new DatabaseSqlLite.AutomationDB.HMLDB();
                        // The HML branch reads through a method named for HMI; both names are used
                        // as they stand.
                        var item = db.GetAutomation_HMIListByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Type:";
                        // Type and Size are strings and fill rows 4 and 5.
                        xLabelAssign4.Text = item.Type;
                        xLabelText5.Text = "Size:";
                        xLabelAssign5.Text = item.Size;
                        xLabelText6.Text = "Family:";
                        xLabelAssign6.Text = cart.Family;
                        xLabelText7.Text = "Sub Family:";
                        xLabelAssign7.Text = cart.SubFamily;
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so stacks 9 to 15 are hidden.
                        xstack9.IsVisible = false;
                        xstack10.IsVisible = false;
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "Accessories")
                    {
                        // Panel Accessories Accessories has four tables, chosen by
                        // SubFamilyChildName. A child name matching none of them leaves the popup
                        // closed.
                        if (SubFamilyChildName == "Lens Cap")
                        {
                            // Lens Cap reads from LensCapDB in PannelAcc_DB.AccessoriesDB.
                            // PannelAcc is part of the type path as declared and must be written
                            // that way.
                            var db = new DatabaseSqlLite.PannelAcc_DB.AccessoriesDB.LensCapDB();
                            var item = db.GetLensCapByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Color:";
                            xLabelAssign4.Text = item.Color;
                            xLabelText5.Text = "General Decription: ";
                            // GeneralDescription is a string. Its caption here ends in a colon and
                            // a space, while the Metal Plate, Miscellaneous and Shroud Boot
                            // captions for the same field have no colon.
                            xLabelAssign5.Text = item.GeneralDescription;
                            xLabelText6.Text = "Family:";
                            xLabelAssign6.Text = cart.Family;
                            xLabelText7.Text = "Sub Family:";
                            xLabelAssign7.Text = cart.SubFamily;
                            xLabelText8.Text = "Features:";
                            xLabelAssign8.Text = item.Features;
                            // Eight rows are used, so stacks 9 to 15 are hidden.
                            xstack9.IsVisible = false;
                            xstack10.IsVisible = false;
                            xstack11.IsVisible = false;
                            xstack12.IsVisible = false;
                            xstack13.IsVisible = false;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "Metal Plate")
                        {
                            // Metal Plate reads its row from MetalPlateDB through
                            // GetMetalPlateByCATNO.
                            var db = new DatabaseSqlLite.PannelAcc_DB.AccessoriesDB.MetalPlateDB();
                            var item = db.GetMetalPlateByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Size:";
                            // Size takes row 4 in Metal Plate, where Lens Cap shows Color.
                            xLabelAssign4.Text = item.Size;
                            xLabelText5.Text = "General Decription";
                            xLabelAssign5.Text = item.GeneralDescription;
                            xLabelText6.Text = "Family:";
                            xLabelAssign6.Text = cart.Family;
                            xLabelText7.Text = "Sub Family:";
                            xLabelAssign7.Text = cart.SubFamily;
                            xLabelText8.Text = "Features:";
                            xLabelAssign8.Text = item.Features;
                            // Eight rows are used, so stacks 9 to 15 are hidden.
                            xstack9.IsVisible = false;
                            xstack10.IsVisible = false;
                            xstack11.IsVisible = false;
                            xstack12.IsVisible = false;
                            xstack13.IsVisible = false;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "Miscellaneous")
                        {
                            // Miscellaneous reads its row from MiscellaneousDB through
                            // GetMiscellaneousByCATNO.
                            var db = new DatabaseSqlLite.PannelAcc_DB.AccessoriesDB.MiscellaneousDB();
                            var item = db.GetMiscellaneousByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "General Decription";
                            // With no product-specific field before GeneralDescription, Family
                            // moves up to row 5 and Features to row 7.
                            xLabelAssign4.Text = item.GeneralDescription;
                            xLabelText5.Text = "Family:";
                            xLabelAssign5.Text = cart.Family;
                            xLabelText6.Text = "Sub Family:";
                            xLabelAssign6.Text = cart.SubFamily;
                            xLabelText7.Text = "Features:";
                            xLabelAssign7.Text = item.Features;
                            // Seven rows are used, so stacks 8 to 15 are hidden.
                            xstack8.IsVisible = false;
                            xstack9.IsVisible = false;
                            xstack10.IsVisible = false;
                            xstack11.IsVisible = false;
                            xstack12.IsVisible = false;
                            xstack13.IsVisible = false;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "Shroud Boot")
                        {
                            // The Shroud Boot child reads from ShroudBootActuatorsDB through
                            // GetShroudBootByCATNO.
                            var db = new DatabaseSqlLite.PannelAcc_DB.AccessoriesDB.ShroudBootActuatorsDB();
                            var item = db.GetShroudBootByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "General Decription";
                            xLabelAssign4.Text = item.GeneralDescription;
                            xLabelText5.Text = "Color";
                            // Color sits on row 5 here, after GeneralDescription, the reverse of
                            // the Lens Cap order.
                            xLabelAssign5.Text = item.Color;
                            xLabelText6.Text = "Family:";
                            xLabelAssign6.Text = cart.Family;
                            xLabelText7.Text = "Sub Family:";
                            xLabelAssign7.Text = cart.SubFamily;
                            xLabelText8.Text = "Features:";
                            xLabelAssign8.Text = item.Features;
                            // Eight rows are used, so stacks 9 to 15 are hidden.
                            xstack9.IsVisible = false;
                            xstack10.IsVisible = false;
                            xstack11.IsVisible = false;
                            xstack12.IsVisible = false;
                            xstack13.IsVisible = false;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "Load Break Switches")
                    {
                        // Load Break Switches reads the same set of rotary-switch fields as the AC
                        // Rotary Switches branch below, through its own accessor.
                        var db = new DatabaseSqlLite.PannelAcc_DB.LoadBrreakSwitchsDB.LBS_ACRotarySqlDB();
                        // The row is fetched by the cart's catalogue number. Apart from CATNO,
                        // every field read from it is assigned without conversion.
                        var item = db.GetPanelAcc_LoadSwitchListByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Color:";
                        xLabelAssign4.Text = item.Color;
                        xLabelText5.Text = "Rotary Switch";
                        // RotarySwitch, Functions, ProgrameeCode, CurrentInA, Type, Mounting and
                        // Knob fill rows 5 to 11.
                        xLabelAssign5.Text = item.RotarySwitch;
                        xLabelText6.Text = "Functions:";
                        xLabelAssign6.Text = item.Functions;
                        xLabelText7.Text = "ProgrameeCode:";
                        xLabelAssign7.Text = item.ProgrameeCode;
                        xLabelText8.Text = "Current In A:";
                        xLabelAssign8.Text = item.CurrentInA;
                        xLabelText9.Text = "Type:";
                        xLabelAssign9.Text = item.Type;
                        xLabelText10.Text = "Mounting:";
                        xLabelAssign10.Text = item.Mounting;
                        xLabelText11.Text = "Knob:";
                        xLabelAssign11.Text = item.Knob;
                        xLabelText12.Text = "Family:";
                        // The cart's Family and SubFamily go on rows 12 and 13, so Features lands
                        // on row 14.
                        xLabelAssign12.Text = cart.Family;
                        xLabelText13.Text = "Sub Family:";
                        xLabelAssign13.Text = cart.SubFamily;
                        xLabelText14.Text = "Features:";
                        xLabelAssign14.Text = item.Features;
                        // Fourteen rows are used, so only stack 15 is hidden.
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "Push Buttons")
                    {
                        // Panel Accessories Push Buttons has two tables, chosen by
                        // SubFamilyChildName.
                        if (SubFamilyChildName == "Actuators & Push Buttons")
                        {
                            // "Actuators & Push Buttons" uses ActuatorDB under PushButtonDB, and
                            // the ampersand is part of the exact child-name comparison.
                            var db = new DatabaseSqlLite.PannelAcc_DB.PushButtonDB.ActuatorDB();
                            var item = db.GetActuatorsListByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Color:";
                            xLabelAssign4.Text = item.Color;
                            xLabelText5.Text = "Product";
                            xLabelAssign5.Text = item.Product;
                            xLabelText6.Text = "Family:";
                            xLabelAssign6.Text = cart.Family;
                            // This caption starts with a space, unlike the other Sub Family
                            // captions.
                            xLabelText7.Text = " Sub Family:";
                            xLabelAssign7.Text = cart.SubFamily;
                            xLabelText8.Text = "Illumination/Non-Illumination:";
                            // This table calls the field IlluminatedOrNonIlluminated, while the
                            // Entegral table calls it Illuminated_NonIlluminated. Both go to row 8
                            // under the same caption.
                            xLabelAssign8.Text = item.IlluminatedOrNonIlluminated;
                            xLabelText9.Text = "Head:";
                            xLabelAssign9.Text = item.Head;
                            xLabelText10.Text = "Handle:";
                            xLabelAssign10.Text = item.Handle;
                            xLabelText11.Text = "Features:";
                            xLabelAssign11.Text = item.Features;
                            // Eleven rows are used, so stacks 12 to 15 are hidden.
                            xstack12.IsVisible = false;
                            xstack13.IsVisible = false;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "Entegral")
                        {
                            // The child name compared is "Entegral", the accessor is IngegralDB
                            // and the lookup is GetIntegralByCATNO. Each string and identifier is
                            // used exactly as it stands.
                            var db = new DatabaseSqlLite.PannelAcc_DB.PushButtonDB.IngegralDB();
                            var item = db.GetIntegralByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Color:";
                            xLabelAssign4.Text = item.Color;
                            xLabelText5.Text = "Product";
                            xLabelAssign5.Text = item.Product;
                            xLabelText6.Text = "Family:";
                            xLabelAssign6.Text = cart.Family;
                            xLabelText7.Text = "Sub Family:";
                            xLabelAssign7.Text = cart.SubFamily;
                            xLabelText8.Text = "Illumination/Non-Illumination:";
                            xLabelAssign8.Text = item.Illuminated_NonIlluminated;
                            xLabelText9.Text = "Head:";
                            xLabelAssign9.Text = item.Head;
                            xLabelText10.Text = "Handle:";
                            xLabelAssign10.Text = item.Handle;
                            xLabelText11.Text = "Contact Arrangement:";
                            // ContactArrangement is a string and fills row 11.
                            xLabelAssign11.Text = item.ContactArrangement;
                            xLabelText12.Text = "T:";
                            // T is converted with ToString, so it is not a string column.
                            xLabelAssign12.Text = item.T.ToString();
                            xLabelText13.Text = "CA:";
                            xLabelAssign13.Text = item.CA;
                            xLabelText14.Text = "Number:";
                            // Number is a string and fills row 14.
                            xLabelAssign14.Text = item.Number;
                            // All fifteen rows are filled, so no stack is hidden in this branch.
                            xLabelText15.Text = "Features:";
                            xLabelAssign15.Text = item.Features;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "Rotary Switches")
                    {
                        // Panel Accessories Rotary Switches has two tables, chosen by
                        // SubFamilyChildName.
                        if (SubFamilyChildName == "AC Rotary Switches")
                        {
                            // AC Rotary Switches uses RS_ACRotrayDB in RotratSwitchesDB. Its
                            // captions and fields match the Load Break Switches layout row for
                            // row.
                            var db = new DatabaseSqlLite.PannelAcc_DB.RotratSwitchesDB.RS_ACRotrayDB();
                            var item = db.GetRS_ACRotaryByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Color:";
                            xLabelAssign4.Text = item.Color;
                            xLabelText5.Text = "Rotary Switch";
                            xLabelAssign5.Text = item.RotarySwitch;
                            xLabelText6.Text = "Functions:";
                            xLabelAssign6.Text = item.Functions;
                            xLabelText7.Text = "ProgrameeCode:";
                            // ProgrameeCode is a string, spelled as the AC table declares it.
                            xLabelAssign7.Text = item.ProgrameeCode;
                            xLabelText8.Text = "Current In A:";
                            xLabelAssign8.Text = item.CurrentInA;
                            xLabelText9.Text = "Type:";
                            xLabelAssign9.Text = item.Type;
                            xLabelText10.Text = "Mounting:";
                            xLabelAssign10.Text = item.Mounting;
                            xLabelText11.Text = "Knob:";
                            xLabelAssign11.Text = item.Knob;
                            xLabelText12.Text = "Family:";
                            xLabelAssign12.Text = cart.Family;
                            xLabelText13.Text = "Sub Family:";
                            xLabelAssign13.Text = cart.SubFamily;
                            xLabelText14.Text = "Features:";
                            xLabelAssign14.Text = item.Features;
                            // Only stack 15 is hidden, because fourteen of the fifteen rows carry
                            // data.
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "DC Rotary Switches")
                        {
                            // The DC table's programme field is ProgrammeCode, with a doubled m,
                            // and its current field is Currents. The AC table calls them
                            // ProgrameeCode and CurrentInA.
                            var db = new DatabaseSqlLite.PannelAcc_DB.RotratSwitchesDB.RS_DCRotaryDB();
                            var item = db.GetRS_DCRotaryByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Color:";
                            xLabelAssign4.Text = item.Color;
                            xLabelText5.Text = "Rotary Switch";
                            // Under the "Rotary Switch" caption, the DC table supplies its Product
                            // column.
                            xLabelAssign5.Text = item.Product;
                            xLabelText6.Text = "Functions:";
                            xLabelAssign6.Text = item.Functions;
                            xLabelText7.Text = "ProgrammeCode:";
                            xLabelAssign7.Text = item.ProgrammeCode;
                            xLabelText8.Text = "Current:";
                            xLabelAssign8.Text = item.Currents;
                            xLabelText9.Text = "Voltage:";
                            // Voltage takes row 9 in the DC layout, where the AC layout shows
                            // Type.
                            xLabelAssign9.Text = item.Voltage;
                            xLabelText10.Text = "Mounting:";
                            xLabelAssign10.Text = item.Mounting;
                            xLabelText11.Text = "Knob:";
                            xLabelAssign11.Text = item.Knob;
                            xLabelText12.Text = "Family:";
                            xLabelAssign12.Text = cart.Family;
                            xLabelText13.Text = "Sub Family:";
                            xLabelAssign13.Text = cart.SubFamily;
                            xLabelText14.Text = "Features:";
                            xLabelAssign14.Text = item.Features;
                            // As in the AC block, only stack 15 is hidden.
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "Supply Monitors")
                    {
                        // Panel Accessories Supply Monitors has four tables, chosen by
                        // SubFamilyChildName. The child names are compared exactly, including
                        // "ELR/CBCT".
                        if (SubFamilyChildName == "CurrentMonitoringRelay")
                        {
                            // The supply monitor accessors live under the DatabaseSqlLite.Model
                            // namespace, unlike most other accessors.
                            var db = new DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB.CurrentMonitroingDB();
                            // GetCurrentMonitoringListByCATNO returns one row for the cart's
                            // catalogue number. The class name CurrentMonitroingDB is used as
                            // declared.
                            var item = db.GetCurrentMonitoringListByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Product:";
                            xLabelAssign4.Text = item.Product;
                            xLabelText5.Text = "Function";
                            // Functions, Phase, Voltage, FunctionTwo, Output and DeepFamily are
                            // strings and fill rows 5 to 10.
                            xLabelAssign5.Text = item.Functions;
                            xLabelText6.Text = "Phase:";
                            xLabelAssign6.Text = item.Phase;
                            xLabelText7.Text = "Voltage:";
                            xLabelAssign7.Text = item.Voltage;
                            xLabelText8.Text = "Function Two:";
                            xLabelAssign8.Text = item.FunctionTwo;
                            xLabelText9.Text = "Output:";
                            xLabelAssign9.Text = item.Output;
                            xLabelText10.Text = "Deep Family:";
                            xLabelAssign10.Text = item.DeepFamily;
                            xLabelText11.Text = "Family:";
                            // The cart's Family and SubFamily sit on rows 11 and 12 with Features
                            // on row 13, which leaves stacks 14 and 15 to hide.
                            xLabelAssign11.Text = cart.Family;
                            xLabelText12.Text = "Sub Family:";
                            xLabelAssign12.Text = cart.SubFamily;
                            xLabelText13.Text = "Features:";
                            xLabelAssign13.Text = item.Features;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "ELR/CBCT")
                        {
                            // ELRCBCT_DB reads this child's table. Its layout has Dimension on row
                            // 8, where the current-monitoring layout has FunctionTwo.
                            var db = new DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB.ELRCBCT_DB();
                            var item = db.GetELRCBCTListByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Product:";
                            xLabelAssign4.Text = item.Product;
                            xLabelText5.Text = "Function";
                            xLabelAssign5.Text = item.Functions;
                            xLabelText6.Text = "Voltage:";
                            xLabelAssign6.Text = item.Voltage;
                            xLabelText7.Text = "Output:";
                            xLabelAssign7.Text = item.Output;
                            xLabelText8.Text = "Dimension:";
                            xLabelAssign8.Text = item.Dimension;
                            xLabelText9.Text = "Family:";
                            xLabelAssign9.Text = cart.Family;
                            xLabelText10.Text = "Sub Family:";
                            xLabelAssign10.Text = cart.SubFamily;
                            xLabelText11.Text = "Features:";
                            xLabelAssign11.Text = item.Features;
                            // Eleven rows are used, so stacks 12 to 15 are hidden.
                            xstack12.IsVisible = false;
                            xstack13.IsVisible = false;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "FrequencyAndTemp")
                        {
                            // FrequencyAndTempratureDB serves child name "FrequencyAndTemp", a
                            // single token compared exactly.
                            var db = new DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB.FrequencyAndTempratureDB();
                            var item = db.GetFrequencyAndTempratureListByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Product:";
                            xLabelAssign4.Text = item.Product;
                            xLabelText5.Text = "Function";
                            xLabelAssign5.Text = item.Functions;
                            xLabelText6.Text = "Voltage:";
                            xLabelAssign6.Text = item.Voltage;
                            xLabelText7.Text = "Output:";
                            xLabelAssign7.Text = item.Output;
                            xLabelText8.Text = "Deep Family:";
                            // DeepFamily is a string on row 8, followed by the cart's Family and
                            // SubFamily.
                            xLabelAssign8.Text = item.DeepFamily;
                            xLabelText9.Text = "Family:";
                            xLabelAssign9.Text = cart.Family;
                            xLabelText10.Text = "Sub Family:";
                            xLabelAssign10.Text = cart.SubFamily;
                            xLabelText11.Text = "Features:";
                            xLabelAssign11.Text = item.Features;
                            // Eleven rows are used, so stacks 12 to 15 are hidden.
                            xstack12.IsVisible = false;
                            xstack13.IsVisible = false;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "Voltage")
                        {
                            // VoltageMonitoringDB serves child name "Voltage", a single word
                            // compared exactly.
                            var db = new DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB.VoltageMonitoringDB();
                            var item = db.GetVoltageMonitoringDBListByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Product:";
                            xLabelAssign4.Text = item.Product;
                            xLabelText5.Text = "Function";
                            xLabelAssign5.Text = item.Functions;
                            xLabelText6.Text = "Protection Parameters:";
                            // ProtectionParameters through Asymmetry are strings and fill rows 6
                            // to 13.
                            xLabelAssign6.Text = item.ProtectionParameters;
                            xLabelText7.Text = "Type:";
                            xLabelAssign7.Text = item.Type;
                            xLabelText8.Text = "Deep family:";
                            xLabelAssign8.Text = item.DeepFamily;
                            xLabelText9.Text = "Voltage:";
                            xLabelAssign9.Text = item.Voltage;
                            xLabelText10.Text = "Output:";
                            xLabelAssign10.Text = item.Output;
                            xLabelText11.Text = "On Delay:";
                            xLabelAssign11.Text = item.OnDelay;
                            xLabelText12.Text = "Off Delay:";
                            xLabelAssign12.Text = item.OffDelay;
                            xLabelText13.Text = "Asymmetry:";
                            xLabelAssign13.Text = item.Asymmetry;
                            xLabelText14.Text = "Family:";
                            // Family and SubFamily take rows 14 and 15, which pushes Features
                            // beyond the fifteen rows used by the other branches.
                            xLabelAssign14.Text = cart.Family;
                            xLabelText15.Text = "Sub Family:";
                            xLabelAssign15.Text = cart.SubFamily;
                            // This branch fills a sixteenth row. It is the only branch that uses
                            // xLabelText16 and xLabelAssign16, and it hides no rows.
                            xLabelText16.Text = "Features:";
                            xLabelAssign16.Text = item.Features;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "Timers")
                    {
                        // Panel Accessories Timers has two tables, chosen by SubFamilyChildName.
                        if (SubFamilyChildName == "Timers")
                        {
                            // PannelAcc_TimersDB is used for child name "Timers". The outer
                            // SubFamily test is also "Timers", so both the cart and the page state
                            // name the same thing here.
                            var db = new DatabaseSqlLite.Model.PannelAcc_DB.TimersDB.PannelAcc_TimersDB();
                            var item = db.GetTimersByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Product Family:";
                            // ProductFamily is a string and fills row 4, above Functions.
                            xLabelAssign4.Text = item.ProductFamily;
                            xLabelText5.Text = "Function";
                            xLabelAssign5.Text = item.Functions;
                            xLabelText6.Text = "Deep Family:";
                            xLabelAssign6.Text = item.DeepFamily;
                            xLabelText7.Text = "Timing Range:";
                            xLabelAssign7.Text = item.TimingRange;
                            xLabelText8.Text = "OutPut:";
                            xLabelAssign8.Text = item.Output;
                            xLabelText9.Text = "Family:";
                            xLabelAssign9.Text = cart.Family;
                            xLabelText10.Text = "Sub Family:";
                            xLabelAssign10.Text = cart.SubFamily;
                            xLabelText11.Text = "Features:";
                            xLabelAssign11.Text = item.Features;
                            // Eleven rows are used, so stacks 12 to 15 are hidden.
                            xstack12.IsVisible = false;
                            xstack13.IsVisible = false;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                        else if (SubFamilyChildName == "EM1000")
                        {
                            // EM1000 reads from PannelAcc_EM1000DB, and its child name is compared
                            // exactly as "EM1000".
                            var db = new DatabaseSqlLite.Model.PannelAcc_DB.TimersDB.PannelAcc_EM1000DB();
                            var item = db.GetEM1000ByCATNO(cart.CATNO);
                            xLabelText1.Text = "CAT No:";
                            xLabelAssign1.Text = item.CATNO.ToString();
                            xLabelText2.Text = "Description: ";
                            xLabelAssign2.Text = item.Description;
                            xLabelText3.Text = "MRP:";
                            xLabelAssign3.Text = item.MRP;
                            xLabelText4.Text = "Product Family:";
                            xLabelAssign4.Text = item.ProductFamily;
                            xLabelText5.Text = "Timing Range";
                            // TimingRange, Voltage, Contact, Mounting and Delay are strings and
                            // fill rows 5 to 9.
                            xLabelAssign5.Text = item.TimingRange;
                            xLabelText6.Text = "Voltage:";
                            xLabelAssign6.Text = item.Voltage;
                            xLabelText7.Text = "Contact:";
                            xLabelAssign7.Text = item.Contact;
                            xLabelText8.Text = "Mounting:";
                            xLabelAssign8.Text = item.Mounting;
                            xLabelText9.Text = "Delay:";
                            xLabelAssign9.Text = item.Delay;
                            xLabelText10.Text = "Family:";
                            xLabelAssign10.Text = cart.Family;
                            xLabelText11.Text = "Sub Family:";
                            xLabelAssign11.Text = cart.SubFamily;
                            xLabelText12.Text = "Features:";
                            xLabelAssign12.Text = item.Features;
                            // Twelve rows are used, so stacks 13 to 15 are hidden.
                            xstack13.IsVisible = false;
                            xstack14.IsVisible = false;
                            xstack15.IsVisible = false;
                            AbsoluteLay.IsVisible = true;
                            FramePopup.IsVisible = true;
                            mainStack.IsEnabled = false;
                            mainStack.Opacity = 0.1;
                        }
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "Buzzer")
                    {
                        // BuzzerSqlDb serves the exact sub-family "Buzzer".
                        var db = new DatabaseSqlLite.PannelAcc_DB.BuzzerDB.BuzzerSqlDb();
                        var item = db.GetBuzzerByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Product:";
                        xLabelAssign4.Text = item.Product;
                        xLabelText5.Text = "Voltage";
                        xLabelAssign5.Text = item.Voltage;
                        xLabelText6.Text = "Square Round:";
                        // Square_Round and ProductFamily are strings and fill rows 6 and 7.
                        xLabelAssign6.Text = item.Square_Round;
                        xLabelText7.Text = "Product Family:";
                        xLabelAssign7.Text = item.ProductFamily;
                        xLabelText8.Text = "Family:";
                        xLabelAssign8.Text = cart.Family;
                        xLabelText9.Text = "Sub Family:";
                        xLabelAssign9.Text = cart.SubFamily;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        // Ten rows are used, so the five stacks 11 to 15 are hidden.
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "Cable Ducts")
                    {
                        // CableDuctsSqlDB serves "Cable Ducts", matched with its space.
                        var db = new DatabaseSqlLite.PannelAcc_DB.CableDuctsDB.CableDuctsSqlDB();
                        var item = db.GetCableDuctsByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Product:";
                        xLabelAssign4.Text = item.Product;
                        xLabelText5.Text = "Size";
                        xLabelAssign5.Text = item.Size;
                        xLabelText6.Text = "Slots:";
                        xLabelAssign6.Text = item.Slots;
                        xLabelText7.Text = "Product Type:";
                        // The "Product Type:" caption shows the Type column, "Product Cut Length:"
                        // shows CutLength and "Product Color:" shows Color.
                        xLabelAssign7.Text = item.Type;
                        xLabelText8.Text = "Product Cut Length:";
                        xLabelAssign8.Text = item.CutLength;
                        xLabelText9.Text = "Product Color:";
                        xLabelAssign9.Text = item.Color;
                        xLabelText10.Text = "Family:";
                        xLabelAssign10.Text = cart.Family;
                        xLabelText11.Text = "Sub Family:";
                        xLabelAssign11.Text = cart.SubFamily;
                        xLabelText12.Text = "Features:";
                        xLabelAssign12.Text = item.Features;
                        // Twelve rows are used, so stacks 13 to 15 are hidden.
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "Contact Block")
                    {
                        // ContactBlockSqlDB serves the exact sub-family "Contact Block".
                        var db = new DatabaseSqlLite.PannelAcc_DB.ContactBlockDB.ContactBlockSqlDB();
                        var item = db.GetContactBlockByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Product:";
                        xLabelAssign4.Text = item.Product;
                        xLabelText5.Text = "Functions:";
                        xLabelAssign5.Text = item.Functions;
                        // In this layout the Family and Sub Family captions on rows 6 and 7 have
                        // no colon.
                        xLabelText6.Text = "Family";
                        xLabelAssign6.Text = cart.Family;
                        xLabelText7.Text = "Sub Family";
                        xLabelAssign7.Text = cart.SubFamily;
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so stacks 9 to 15 are hidden.
                        xstack9.IsVisible = false;
                        xstack10.IsVisible = false;
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "Hour Meter and Counters")
                    {
                        // HoursMeterSqlDB, in the Hourmeter namespace, serves "Hour Meter and
                        // Counters". The whole phrase, "and" included, must match.
                        var db = new DatabaseSqlLite.PannelAcc_DB.Hourmeter.HoursMeterSqlDB();
                        var item = db.GetHourMeterByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Product Family:";
                        xLabelAssign4.Text = item.ProductFamily;
                        xLabelText5.Text = "Functions";
                        xLabelAssign5.Text = item.Functions;
                        xLabelText6.Text = "Bezel:";
                        // Bezel and Voltage are strings and fill rows 6 and 7.
                        xLabelAssign6.Text = item.Bezel;
                        xLabelText7.Text = "Voltage:";
                        xLabelAssign7.Text = item.Voltage;
                        xLabelText8.Text = "Family:";
                        xLabelAssign8.Text = cart.Family;
                        xLabelText9.Text = "Sub Family:";
                        xLabelAssign9.Text = cart.SubFamily;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        // Ten rows are used, so stacks 11 to 15 are hidden.
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "Indicating Lamps")
                    {
                        // Panel Accessories "Indicating Lamps" reads from LEDIntegratorSqlDB,
                        // while the FDP "Indicating Lights" branch uses a different accessor.
                        var db = new DatabaseSqlLite.PannelAcc_DB.IndicatingLampsDB.LEDIntegratorSqlDB();
                        var item = db.GetLEDIntegratorByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Product :";
                        xLabelAssign4.Text = item.Product;
                        xLabelText5.Text = "Diameter";
                        // Diameter is a string and fills row 5.
                        xLabelAssign5.Text = item.Diameter;
                        xLabelText6.Text = "Voltage:";
                        xLabelAssign6.Text = item.Voltage;
                        xLabelText7.Text = "Color:";
                        xLabelAssign7.Text = item.Color;
                        xLabelText8.Text = "Family:";
                        xLabelAssign8.Text = cart.Family;
                        xLabelText9.Text = "Sub Family:";
                        xLabelAssign9.Text = cart.SubFamily;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        // Ten rows are used, so stacks 11 to 15 are hidden.
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "LED Holder")
                    {
                        // LEDHolderSqlDB serves "LED Holder", singular.
                        var db = new DatabaseSqlLite.PannelAcc_DB.LEDHoldersDB.LEDHolderSqlDB();
                        var item = db.GetLEDHoldersByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Product :";
                        xLabelAssign4.Text = item.Product;
                        xLabelText5.Text = "Diameter";
                        // Under the "Diameter" caption, this branch shows the row's Family column.
                        xLabelAssign5.Text = item.Family;
                        xLabelText6.Text = "Voltage:";
                        // Voltage and Color are strings on rows 6 and 7. This layout repeats the
                        // Indicating Lamps captions one for one.
                        xLabelAssign6.Text = item.Voltage;
                        xLabelText7.Text = "Color:";
                        xLabelAssign7.Text = item.Color;
                        xLabelText8.Text = "Family:";
                        xLabelAssign8.Text = cart.Family;
                        xLabelText9.Text = "Sub Family:";
                        xLabelAssign9.Text = cart.SubFamily;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        // Ten rows are used, so stacks 11 to 15 are hidden.
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "Push Button Station")
                    {
                        // PushButtonStationSqlDB serves "Push Button Station", which differs from
                        // the "Push Buttons" sub-family above and so gets its own branch.
                        var db = new DatabaseSqlLite.PannelAcc_DB.PushButtonStationsDB.PushButtonStationSqlDB();
                        var item = db.GetPushButtonStationsListByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Product Family :";
                        xLabelAssign4.Text = item.ProductFamily;
                        xLabelText5.Text = "Series";
                        xLabelAssign5.Text = item.Series;
                        xLabelText6.Text = "Stations Holes:";
                        // Series and Stations_Holes are strings and fill rows 5 and 6.
                        xLabelAssign6.Text = item.Stations_Holes;
                        xLabelText7.Text = "Family:";
                        xLabelAssign7.Text = cart.Family;
                        xLabelText8.Text = "Sub Family:";
                        xLabelAssign8.Text = cart.SubFamily;
                        xLabelText9.Text = "Features:";
                        xLabelAssign9.Text = item.Features;
                        // Nine rows are used, so stacks 10 to 15 are hidden.
                        xstack10.IsVisible = false;
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Panel Accessories" && cart.SubFamily == "Time Switches")
                    {
                        // The Panel Accessories time-switch accessor comes from the Model
                        // namespace, separate from the FDP time-switch accessor above.
                        var db = new DatabaseSqlLite.Model.PannelAcc_DB.TimerSwitchesDB.TimeSwitchesSqlDB();
                        // GetTimeSwitchesByCATNO here belongs to the Panel Accessories accessor,
                        // not to the FDP accessor with a similar lookup.
                        var item = db.GetTimeSwitchesByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Product Family :";
                        xLabelAssign4.Text = item.ProductFamily;
                        xLabelText5.Text = "Digital/Analog";
                        // DigitalAnalog, Functions and Output are strings and fill rows 5 to 7.
                        xLabelAssign5.Text = item.DigitalAnalog;
                        xLabelText6.Text = "Functions:";
                        xLabelAssign6.Text = item.Functions;
                        xLabelText7.Text = "Output:";
                        xLabelAssign7.Text = item.Output;
                        xLabelText8.Text = "Family:";
                        xLabelAssign8.Text = cart.Family;
                        xLabelText9.Text = "Sub Family:";
                        xLabelAssign9.Text = cart.SubFamily;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        // Ten rows are used, so stacks 11 to 15 are hidden.
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Agri Products" && cart.SubFamily == "Timers")
                    {
                        // Agri Products accessors sit under DatabaseSqlLite.AgriProducts.
                        // AgriTimersDB is reached only when Family is "Agri Products", so Panel
                        // Accessories carts with SubFamily "Timers" never land here.
                        var db = new DatabaseSqlLite.AgriProducts.AgriTimersDB();
                        var item = db.GetAgriTimersByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Product:";
                        xLabelAssign4.Text = item.Product;
                        xLabelText5.Text = "On Delay Time";
                        // On_Delay_Time is a string and fills row 5.
                        xLabelAssign5.Text = item.On_Delay_Time;
                        xLabelText6.Text = "Family:";
                        xLabelAssign6.Text = cart.Family;
                        xLabelText7.Text = "Sub Family:";
                        xLabelAssign7.Text = cart.SubFamily;
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so stacks 9 to 15 are hidden.
                        xstack9.IsVisible = false;
                        xstack10.IsVisible = false;
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Agri Products" && cart.SubFamily == "Capacitors")
                    {
                        // GetCapacitorsByCAtNo is called with its mixed-case name as declared. The
                        // SubFamily here is "Capacitors", plural, so it differs from PQS
                        // "Capacitor" in spelling as well as in Family.
                        var db = new DatabaseSqlLite.AgriProducts.CapacitorsDB();
                        var item = db.GetCapacitorsByCAtNo(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Product:";
                        xLabelAssign4.Text = item.Product;
                        xLabelText5.Text = "Type";
                        xLabelAssign5.Text = item.Type;
                        xLabelText6.Text = "Rating";
                        // Type, Rating and Voltage are strings and fill rows 5 to 7.
                        xLabelAssign6.Text = item.Rating;
                        xLabelText7.Text = "Voltage";
                        xLabelAssign7.Text = item.Voltage;
                        xLabelText8.Text = "Family:";
                        xLabelAssign8.Text = cart.Family;
                        xLabelText9.Text = "Sub Family:";
                        xLabelAssign9.Text = cart.SubFamily;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        // Ten rows are used, so stacks 11 to 15 are hidden.
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Agri Products" && cart.SubFamily == "Communication Device")
                    {
                        // CommunicationDeviceDB serves "Communication Device", singular.
                        var db = new DatabaseSqlLite.AgriProducts.CommunicationDeviceDB();
                        var item = db.GetCommunicationDeviceByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Product:";
                        xLabelAssign4.Text = item.Product;
                        xLabelText5.Text = "Region";
                        // Region is a string and, together with Product, makes up the product
                        // fields between MRP and Family.
                        xLabelAssign5.Text = item.Region;
                        xLabelText6.Text = "Family:";
                        xLabelAssign6.Text = cart.Family;
                        xLabelText7.Text = "Sub Family:";
                        xLabelAssign7.Text = cart.SubFamily;
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // Eight rows are used, so stacks 9 to 15 are hidden.
                        xstack9.IsVisible = false;
                        xstack10.IsVisible = false;
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Agri Products" && cart.SubFamily == "Submersible cables")
                    {
                        // "Submersible cables" has a lower-case c and is compared exactly. Its
                        // accessor is FlatCableDB.
                        var db = new DatabaseSqlLite.AgriProducts.FlatCableDB();
                        var item = db.GetFlatCableByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Type:";
                        xLabelAssign4.Text = item.Type;
                        xLabelText5.Text = "Rating";
                        xLabelAssign5.Text = item.Rating;
                        xLabelText6.Text = "Meter";
                        // Meter is a string on row 6.
                        xLabelAssign6.Text = item.Meter;
                        xLabelText7.Text = "Family:";
                        xLabelAssign7.Text = cart.Family;
                        xLabelText8.Text = "Sub Family:";
                        xLabelAssign8.Text = cart.SubFamily;
                        xLabelText9.Text = "Features:";
                        xLabelAssign9.Text = item.Features;
                        // Nine rows are used, so stacks 10 to 15 are hidden.
                        xstack10.IsVisible = false;
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Agri Products" && cart.SubFamily == "1 Phase Starters/Controllers")
                    {
                        // The sub-family string starts with the digit 1 and contains a slash.
                        // Phase1DB serves it.
                        var db = new DatabaseSqlLite.AgriProducts.Phase1DB();
                        var item = db.GetPhase1ByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Phase:";
                        // The fields on rows 4 to 11 are all assigned without conversion.
                        xLabelAssign4.Text = item.Phase;
                        xLabelText5.Text = "HP";
                        xLabelAssign5.Text = item.HP;
                        xLabelText6.Text = "Type";
                        xLabelAssign6.Text = item.Type;
                        xLabelText7.Text = "Relay:";
                        xLabelAssign7.Text = item.Relay;
                        xLabelText8.Text = "Coil:";
                        xLabelAssign8.Text = item.Coil;
                        xLabelText9.Text = "Start Cap:";
                        xLabelAssign9.Text = item.Start_Cap;
                        xLabelText10.Text = "Run Cap:";
                        xLabelAssign10.Text = item.Run_Cap;
                        xLabelText11.Text = "Meter:";
                        xLabelAssign11.Text = item.Meter;
                        xLabelText12.Text = "Family:";
                        xLabelAssign12.Text = cart.Family;
                        xLabelText13.Text = "Sub Family:";
                        xLabelAssign13.Text = cart.SubFamily;
                        xLabelText14.Text = "Features:";
                        xLabelAssign14.Text = item.Features;
                        // Fourteen rows are used, so only stack 15 is hidden.
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Agri Products" && cart.SubFamily == "3 Phase Starters/Controllers")
                    {
                        // "3 Phase Starters/Controllers" differs from the 1 Phase string only in
                        // its first character, and the exact test keeps the two apart.
                        var db = new DatabaseSqlLite.AgriProducts.Phase3DB();
                        var item = db.GetPhase3ByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Phase:";
                        xLabelAssign4.Text = item.Phase;
                        xLabelText5.Text = "Starting Method";
                        xLabelAssign5.Text = item.Starting_Method;
                        xLabelText6.Text = "HP";
                        xLabelAssign6.Text = item.HP;
                        xLabelText7.Text = "Type";
                        xLabelAssign7.Text = item.Type;
                        xLabelText8.Text = "Duty";
                        // Family and SubFamily fall on rows 9 and 10, with Relay and Coil after
                        // them on rows 11 and 12 and Features on row 13.
                        xLabelAssign8.Text = item.Duty;
                        xLabelText9.Text = "Family:";
                        xLabelAssign9.Text = cart.Family;
                        xLabelText10.Text = "Sub Family:";
                        xLabelAssign10.Text = cart.SubFamily;
                        xLabelText11.Text = "Relay:";
                        xLabelAssign11.Text = item.Relay;
                        xLabelText12.Text = "Coil:";
                        xLabelAssign12.Text = item.Coil;
                        xLabelText13.Text = "Features:";
                        xLabelAssign13.Text = item.Features;
                        // Thirteen rows are used, so stacks 14 and 15 are hidden.
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Agri Products" && cart.SubFamily == "SCPD")
                    {
                        // SCPDDB serves the exact sub-family "SCPD".
                        var db = new DatabaseSqlLite.AgriProducts.SCPDDB();
                        var item = db.GetSCPDByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "SCPD:";
                        xLabelAssign4.Text = item.SCPD;
                        xLabelText5.Text = "Curve";
                        // Curve, Pole and Rating are strings and fill rows 5 to 7.
                        xLabelAssign5.Text = item.Curve;
                        xLabelText6.Text = "Pole";
                        xLabelAssign6.Text = item.Pole;
                        xLabelText7.Text = "Rating";
                        xLabelAssign7.Text = item.Rating;
                        xLabelText8.Text = "Family";
                        xLabelAssign8.Text = cart.Family;
                        xLabelText9.Text = "Sub Family:";
                        xLabelAssign9.Text = cart.SubFamily;
                        xLabelText10.Text = "Features:";
                        xLabelAssign10.Text = item.Features;
                        // Ten rows are used, so stacks 11 to 15 are hidden.
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Agri Products" && cart.SubFamily == "Spares")
                    {
                        // Agri Spares is a different family from Controlgear Spares and Powergear
                        // SparesAcc. SparesDB is picked only for Family "Agri Products" with
                        // SubFamily "Spares".
                        var db = new DatabaseSqlLite.AgriProducts.SparesDB();
                        var item = db.GetSparesByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Family:";
                        // Family and Sub Family come early in this layout, on rows 4 and 5.
                        xLabelAssign4.Text = cart.Family;
                        xLabelText5.Text = "Sub Family";
                        xLabelAssign5.Text = cart.SubFamily;
                        xLabelText6.Text = "Spare";
                        xLabelAssign6.Text = item.Spare;
                        xLabelText7.Text = "Relay Range";
                        xLabelAssign7.Text = item.Relay_Range;
                        xLabelText8.Text = "Contact";
                        xLabelAssign8.Text = item.Contact;
                        xLabelText9.Text = "Voltage:";
                        xLabelAssign9.Text = item.Voltage;
                        xLabelText10.Text = "Range:";
                        xLabelAssign10.Text = item.Range;
                        xLabelText11.Text = "Features:";
                        xLabelAssign11.Text = item.Features;
                        // Eleven rows are used, so stacks 12 to 15 are hidden.
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Agri Products" && cart.SubFamily == "SPPR")
                    {
                        // SPPRDB serves the exact sub-family "SPPR".
                        var db = new DatabaseSqlLite.AgriProducts.SPPRDB();
                        var item = db.GetSPPRByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Product:";
                        xLabelAssign4.Text = item.Product;
                        xLabelText5.Text = "Sub Type";
                        // The "Sub Type" caption shows the table's Type column.
                        xLabelAssign5.Text = item.Type;
                        xLabelText6.Text = "Voltage";
                        xLabelAssign6.Text = item.Voltage;
                        xLabelText7.Text = "Connector";
                        xLabelAssign7.Text = item.Connector;
                        xLabelText8.Text = "Method";
                        xLabelAssign8.Text = item.Method;
                        xLabelText9.Text = "Family:";
                        xLabelAssign9.Text = cart.Family;
                        xLabelText10.Text = "SubFamily:";
                        xLabelAssign10.Text = cart.SubFamily;
                        xLabelText11.Text = "Features:";
                        xLabelAssign11.Text = item.Features;
                        // Eleven rows are used, so stacks 12 to 15 are hidden.
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                    else if (cart.Family == "Agri Products" && cart.SubFamily == "Water Level Controller")
                    {
                        // WaterLevelDB serves "Water Level Controller", matched in full.
                        var db = new DatabaseSqlLite.AgriProducts.WaterLevelDB();
                        var item = db.GetWaterLevelByCATNO(cart.CATNO);
                        xLabelText1.Text = "CAT No:";
                        xLabelAssign1.Text = item.CATNO.ToString();
                        xLabelText2.Text = "Description: ";
                        xLabelAssign2.Text = item.Description;
                        xLabelText3.Text = "MRP:";
                        xLabelAssign3.Text = item.MRP;
                        xLabelText4.Text = "Product:";
                        // The "Product:" caption shows the Application column, and the "Sub Type"
                        // caption on row 5 shows the Voltage column.
                        xLabelAssign4.Text = item.Application;
                        xLabelText5.Text = "Sub Type";
                        xLabelAssign5.Text = item.Voltage;
                        xLabelText6.Text = "Family:";
                        xLabelAssign6.Text = cart.Family;
                        xLabelText7.Text = "SubFamily:";
                        xLabelAssign7.Text = cart.SubFamily;
                        xLabelText8.Text = "Features:";
                        xLabelAssign8.Text = item.Features;
                        // This is the last branch. A cart whose Family and SubFamily match none of
                        // the tests passes through the whole chain, and the handler returns with
                        // the popup unchanged.
                        xstack9.IsVisible = false;
                        xstack10.IsVisible = false;
                        xstack11.IsVisible = false;
                        xstack12.IsVisible = false;
                        xstack13.IsVisible = false;
                        xstack14.IsVisible = false;
                        xstack15.IsVisible = false;
                        AbsoluteLay.IsVisible = true;
                        FramePopup.IsVisible = true;
                        mainStack.IsEnabled = false;
                        mainStack.Opacity = 0.1;
                    }
                }
            }
            catch (Exception ex)
            {
                // This name comes from the method's declaring type by reflection. GetType().Name
                // on the next line comes from the runtime type of the page. Both are passed to the
                // logger.
                string className = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                // The exception is logged and not rethrown, so a failed tap leaves the page as it
                // was with no message to the user. Convert.ToString turns a null InnerException
                // into an empty string.
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, className, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
