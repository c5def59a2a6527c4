namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// The product's names as the features file gives them (section "Branding"); a branded build
    /// shows its own names in place of the maker's.
    /// </summary>
    public class BrandingVars
    {
        public enum BrandType
        {
            ZENMEVIO = 0,
            BT_POWERED_BY = 1
        }

        public bool IsBranded = false;
        public BrandType brandType = BrandType.ZENMEVIO;
        public string CompanyName = "Zenmevio";
        public string ProductName = "Dalvonia";
        public string ProductExeName = "Dalvonia.exe";
        public string RestoreExeName = "DalvoniaRestore.exe";
        public bool ShowSignupButton = true;
    }
}
