/*
 * Public ad types: banner anchor positions, user gender, the in-app purchase contract and the
 * results a purchase can end with.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6,
    }

    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
    }

    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        /// <summary>
        /// Takes one of the PurchaseResolutionType values declared below.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    public enum NativeAdType
    {
        CustomTemplate = 0,
    }

    public enum PurchaseResolutionType
    {
        Failure = 0,
        Success = 1,
        Cancelled = 2,
        InvalidProduct = 3,
    }
}
