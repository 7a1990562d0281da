// Stand-in for the Google Mobile Ads SDK's classes that src/GoogleMobileAds/Common/ClientInterfaces.cs names;
// no ad network is reached from these machines.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest {}
	public class AdSize {}
	public class AdFailedToLoadEventArgs : EventArgs {}
	public class CustomNativeEventArgs : EventArgs {}
}
