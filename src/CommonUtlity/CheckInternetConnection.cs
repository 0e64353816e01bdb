/*
 * Reports whether the Connectivity plugin currently sees a network connection, returning true only
 * when IsConnected is true.
 */
using Plugin.Connectivity;

namespace CyleRa.CommonUtlity
{
    public class CheckInternetConnection
    {
        public bool CheckInternetConnectivity()
        {
            if (CrossConnectivity.Current.IsConnected == true)
            {
                return true;
            }
            return false;
        }
    }
}
