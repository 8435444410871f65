// Stand-in for the Google Mobile Ads plug-in: only its namespaces, which the scripts name in a using.
namespace GoogleMobileAds
{
    internal static class Namespace { }
}

namespace GoogleMobileAds.Api
{
    internal static class Namespace { }
}
