/*
 * Supplies screen size in device-independent units through one shared, lazily created instance
 * that keeps each last-read value in its property.
 */
namespace CyleRa.CommonUtlity
{
    public sealed class ScreenheightWidth
    {
        static ScreenheightWidth _instance;
        public double PhoneHeight { get; set; }
        public double PhoneWidth { get; set; }

        private ScreenheightWidth() { }

        public double GetScreenWidth()
        {
           var displayInfo = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo;
           // Pixels divided by density, e.g. 1080 px at density 3 gives 360; PhoneWidth keeps its
           // previous value until this method runs.
           PhoneWidth = displayInfo.Width / displayInfo.Density;
           return PhoneWidth;
        }
        public double GetScreenHeight()
        {
            var displayInfo = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo;
            PhoneHeight = displayInfo.Height / displayInfo.Density;
            return PhoneHeight;
        }
        public static ScreenheightWidth Instance
        {
            get
            {
                // The first access creates the instance, and every later access returns that same
                // object.
                if(_instance == null)
                {
                    _instance = new ScreenheightWidth();
                }
                return _instance;
            }
        }
    }
}
