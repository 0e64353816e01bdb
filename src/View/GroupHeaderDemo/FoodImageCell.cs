/*
 * Image cell that casts its binding context to a Food whenever the context changes.
 */
using Xamarin.Forms;

namespace CyleRa.View.GroupHeaderDemo
{
    class FoodImageCell : ImageCell
    {
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A null context casts to null, but a non-null object that is not a Food throws
            // InvalidCastException.
            var food = (Food)BindingContext;
        }
    }
}
