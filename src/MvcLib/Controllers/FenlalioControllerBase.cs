using System.Web;
using Fenlalio.CommonLibrary.Common;

namespace Fenlalio.CommonLibrary.MvcLib.Controllers
{
    /// <summary>
    /// The controller of a page. The application sets its properties when it creates it.
    /// </summary>
    public class FenlalioControllerBase
    {
        public ControllerType ControllerType { get; set; }

        /// <summary>The request that the page answers.</summary>
        public HttpRequest Request { get; set; }

        /// <summary>The code of the screen that the page shows.</summary>
        public string ScreenCode { get; set; }

        /// <summary>The application's path, for example "/shop".</summary>
        public string ApplicationPath { get; set; }

        /// <summary>The code of the current skin, which names its folder under Skins.</summary>
        public string SkinCode { get; set; }

        /// <summary>The public application's URL, or null when there is none.</summary>
        public string PublicApplicationUrl { get; set; }

        public UserContext CurrentUserContext { get; } = new UserContext();

        /// <summary>The URL of a file in the current skin's folder.</summary>
        public string GenerateSkinUrl(string path)
        {
            return GenerateUrl(@"Skins\" + SkinCode + @"\" + path);
        }

        /// <summary>The URL of a file in the content folder that all skins share.</summary>
        public string GenerateContentUrl(string path)
        {
            return GenerateUrl(@"Content\" + path);
        }

        /// <summary>The URL of a path under the application's path.</summary>
        public string GenerateUrl(string path)
        {
            return (ApplicationPath.TrimEnd('/') + "/" + path).Replace('\\', '/');
        }
    }

    /// <summary>
    /// What the application knows of the signed-in user.
    /// </summary>
    public class UserContext
    {
        /// <summary>The skin the user came with.</summary>
        public string OriginalSkinCode { get; set; }
    }
}
