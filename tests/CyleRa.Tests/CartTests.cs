// The cart page: pending rows (status false) seeded as a selection page's Add to Cart stores them,
// then listed, changed, removed and shared through the page.
using System;
using System.IO;
using System.Linq;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.Host;
using CyleRa.View.CartView;
using Xamarin.Forms;
using Xunit;

namespace CyleRa.Tests
{
    /// <summary>
    /// In the App collection, since each test here starts the app.
    /// </summary>
    [Collection("App")]
    public class CartTests
    {
        // Starts the app on a fresh data folder, stores the rows and opens the cart page.
        static void OpenCart(params Cart[] rows)
        {
            // Points the app at port 9 on the local machine; these tests start no server of their
            // own.
            Environment.SetEnvironmentVariable("CYLERA_API_URL", "http://127.0.0.1:9/api/");
            // A new temporary data folder per call gives each test an empty database.
            Environment.SetEnvironmentVariable("CYLERA_DATA", Directory.CreateTempSubdirectory("cylera-cart-").FullName);
            Headless.Start();
            Headless.Run(() =>
            {
                // Rows go in through CartDB before the page is built, so the page lists them when
                // it loads.
                foreach (var row in rows) new CartDB().AddToCart(row);
                Headless.App.MainPage = new NavigationPage(new CartWindow());
            });
            Assert.IsType<CartWindow>(Headless.Current);
        }

        /// <summary>
        /// status true marks a row as already shared, and the cart page hides those.
        /// </summary>
        static Cart Row(string catNo, bool shared = false) => new Cart
        {
            CATNO = catNo, Description = "MCB, " + catNo, MRP = "250", Quantity = 2, DiscountPercentage = 5,
            ProjectName = "Plant A", SectionName = "Panel 1", ItemAddedDate = DateTime.Now, status = shared,
        };

        /// <summary>
        /// Sorted by Id so the tests can index the stored rows in a fixed order.
        /// </summary>
        static Cart[] Stored() => Headless.Run(() => new CartDB().GetCartlist().OrderBy(c => c.Id).ToArray());

        [Fact]
        public void AddedItem_ShowsInCart_SharedOnesDoNot()
        {
            OpenCart(Row("BB10060C"), Row("OLD1", shared: true));

            var page = Headless.Describe();
            Assert.Contains("CATNO: BB10060C | MCB, BB10060C | MRP: 250 | Qty: 2 | Discount: 5%", page);
            Assert.DoesNotContain("OLD1", page);
            // The list groups rows under "Project / Section"; with one pending row there is
            // exactly one group.
            Assert.Equal("Plant A / Panel 1", Headless.Run(() =>
                ((System.Collections.IEnumerable)Headless.Find<ListView>("CartList").ItemsSource).Cast<IGrouping<string, Cart>>().Single().Key));
            // The badge counts only the pending row, not the shared one.
            Assert.Equal("1", Headless.Badge);
        }

        [Fact]
        public void QuantityChangeAndRemoval_AreStored()
        {
            OpenCart(Row("A1"), Row("A2"));

            Headless.Row("CartList", 0, 0);
            // Quantity 7 is confirmed with Ok and must reach both the database and the row's text.
            Headless.Run(() => Headless.Find<Stepper>("StepperQty").Value = 7);
            Headless.Tap("Ok");
            Assert.Equal(7, Stored()[0].Quantity);
            Assert.Contains("Qty: 7", Headless.Describe());

            Headless.Row("CartList", 1, 0);
            // Removing the second row leaves A1 and drops the badge to 1.
            Headless.Tap("Remove");
            Assert.Equal(new[] { "A1" }, Stored().Select(c => c.CATNO));
            Assert.Equal("1", Headless.Badge);
            Assert.Empty(Headless.Errors);
        }

        [Fact]
        public void Share_TwoItems_WritesFileSharesItAndMarksThemShared()
        {
            OpenCart(Row("A1"), Row("A2"));

            Headless.Tap("Share");
            Headless.Settle();

            var share = Assert.Single(Headless.Shares);
            // The share text ends with " / " and the file path, so the last part is the CSV to
            // read.
            var file = File.ReadAllLines(share.Split(" / ").Last());
            Assert.Equal("CATNO,Description,MRP,Quantity,Discount(%),Project,Section", file[0]);
            // Every field is quoted, which keeps the comma in "MCB, A1" inside one column.
            Assert.Equal("\"A1\",\"MCB, A1\",\"250\",\"2\",\"5\",\"Plant A\",\"Panel 1\"", file[1]);
            Assert.StartsWith("\"A2\"", file[2]);
            // Sharing marks every row shared, so the page then shows none.
            Assert.All(Stored(), c => Assert.True(c.status));
            Assert.Contains("There are no items in the cart", Headless.Describe());
        }

        [Fact]
        public void Share_EmptyCart_ShowsMessage()
        {
            OpenCart(Row("OLD1", shared: true));

            Headless.Tap("Share");
            Headless.Settle();

            // The alert is recorded as title, message, buttons and the button chosen.
            Assert.Contains("Warning: No items in cart to share [Ok] -> Ok", Headless.Alerts);
            Assert.Empty(Headless.Shares);
        }
    }
}
