// Stand-in for the SQLiteNetExtensions package (no registry here serves it): only the members CyleRa calls.
// [TextBlob] derives from SQLite's [Ignore], so sqlite-net leaves the property out of the table.
namespace SQLiteNetExtensions.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class TextBlobAttribute : SQLite.IgnoreAttribute
    {
        public TextBlobAttribute(string textProperty)
        {
            TextProperty = textProperty;
        }

        public string TextProperty { get; }
    }
}

namespace SQLiteNetExtensions.Extensions
{
    // A `using` names this namespace; no extension method is called. A namespace is only visible
    // from another assembly if it holds a type.
    static class NamespaceMarker { }
}
