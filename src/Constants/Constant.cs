/*
 * Groups fixed strings: Constant holds user-facing messages, and ConstantValue holds the FDP
 * family code and the ACCL sub-family code.
 */
namespace CyleRa.Constants
{
    public static class Constant
    {
        public const string itemAddedtoCartSuccessfully = "Item is added to cart successfully";
        public const string noDataInACCL = "No Data in ACCL";
    }

    public static class ConstantValue
    {
        public const string FDPFamily = "FDP";
        public const string ACCLsubFamily = "ACCL";
    }
}
