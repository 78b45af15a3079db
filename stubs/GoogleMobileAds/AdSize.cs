// Stand-in for the Google Mobile Ads plug-in: GoogleMobileAds.Api.AdSize, a banner's size in
// density-independent pixels. The code uses no other type of it: its ads go through MMBannerPlugin.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize MediumRectangle = new AdSize(300, 250);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }
}
