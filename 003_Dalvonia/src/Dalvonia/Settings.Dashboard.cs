using System.IO;
using Platforms;

namespace Dalvonia
{
    public partial class Settings
    {
        #region Dashboard switches from the features
        /// <summary>The settings page shows the button to the mobile apps.</summary>
        public bool IsShowMobileApps() { return FeatureBool("AppConfig:ShowMobileApps", true); }

        /// <summary>The build carries the maker's own brand (no branding over it).</summary>
        public bool IsGenie9Brand()
        {
            return !_brandingVars.IsBranded;
        }

        /// <summary>The folder beside the program that holds a branded build's images.</summary>
        public string GetBrandImagesPath()
        {
            return Path.Combine(Platform.GetExecutableDir(), FeatureString("Branding:ImagesFolder", "Images"));
        }
        #endregion
    }
}
