// Stand-in for the Elvavex platform (Elvavex.Helpers.ElvavexViewHelper): helpers for views.
namespace Elvavex.Helpers
{
    public static class ElvavexViewHelper
    {
        /// <summary>The URL of the image at the given size (mode: how it is fitted).</summary>
        public static string GetCachedImageUrl(string url, int width, int height, string mode = null)
        {
            return Elvavex.Services.ServiceFactory.ImageService.GetCachedImageUrl(url, width, height);
        }
    }
}
