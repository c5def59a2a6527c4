namespace Dalvonia
{
    public partial class Settings
    {
        /// <summary>The folder of the brand's own images (beside the brand options).</summary>
        public string GetBrandImagesPath()
        {
            return _DalvoniaPaths.RootDirectory + "Res/Images/";
        }
    }
}
