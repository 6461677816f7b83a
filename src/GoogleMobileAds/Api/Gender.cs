namespace GoogleMobileAds.Api
{
  // An enum that represents the gender associated with the publisher's user.
  public enum Gender
  {
    // Corresponds to kGADGenderUnknown.
    Unknown,

    // Corresponds to kGADGenderMale.
    Male,

    // Corresponds to kGADGenderFemale.
    Female
  }
}
