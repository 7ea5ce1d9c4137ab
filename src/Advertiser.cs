/*
 * Groups one ad provider's script with its mediation settings and per-platform settings so they
 * serialize as a single entry.
 */
using System;
using System.Collections.Generic;
using GleyMobileAds;

[Serializable]
public class Advertiser
{
    public ICustomAds advertiserScript;
    public SupportedAdvertisers advertiser;
    public MediationSettings mediationSettings;
    public List<PlatformSettings> platformSettings;


    public Advertiser(ICustomAds advertiserScript, MediationSettings mediationSettings, List<PlatformSettings> platformSettings)
    {
        this.advertiserScript = advertiserScript;
        this.mediationSettings = mediationSettings;
        this.platformSettings = platformSettings;
        // The provider field is copied from mediationSettings, so a null mediationSettings throws
        // here.
        advertiser = mediationSettings.advertiser;
    }
}
