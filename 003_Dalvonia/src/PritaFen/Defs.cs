
/*
 * Constant strings shared in this namespace: two name constants and three file names, one of them
 * an XML file.
 */
namespace PritaFen
{
    internal static class Defs
    {
        public const string COMPANY_NAME = "Zenmevio";
        public const string PRODUCT_NAME = "Dalvonia";
        public const string LOG_ON_FAILURE_FILE = "logonfail";
        public const string SESSION_INFO_FILE_NAME = "_sinf.xml";
        public const string SERVER_CRED_NAME = "params.genc";
    }
}
