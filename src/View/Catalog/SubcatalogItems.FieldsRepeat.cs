// The rest of SubcatalogItems.SubFamilyImages.cs: its copies of three fields that SubcatalogItems.xaml.cs
// declares (with initialisers) and builds. A repeat, out of the build.
using Xamarin.Forms;

namespace CyleRa.View.Catalog
{
    public partial class SubcatalogItems : ContentPage
    {
        /// <summary>
        /// This must be assigned before SubFamilyImageData runs. A null here throws only when a
        /// branch is taken, and the throw ends in the catch and the error log.
        /// </summary>
        DatabaseSqlLite.SubFamilyChildTableDB objSubFamilyChildTableDB;
        /// <summary>
        /// This must be assigned before SubFamilyImageData runs, for the same reason as the child
        /// table reference above.
        /// </summary>
        DatabaseSqlLite.SubProductFamilyDB objSubProductFamily;

        /// <summary>
        /// The family name used to filter rows. It is read separately from the FamilyName argument
        /// that picks the branch.
        /// </summary>
        private string FamilyNameTemp;
    }
}
