namespace GoogleMobileAds.Api
{
  // An enumeration of the types of native ads.
  public enum NativeAdType
  {
    // A custom format defined by the publisher.
    CustomTemplate
  }
}
