// Stand-in for the types of the Gley mobile ads plug-in that Advertiser names: plain data, no ad network.
namespace GleyMobileAds
{
    public interface ICustomAds { }

    public enum SupportedAdvertisers { Admob, Custom }

    public class MediationSettings
    {
        public SupportedAdvertisers advertiser;
    }

    public class PlatformSettings { }
}
