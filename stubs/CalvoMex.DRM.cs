// Stand-in for CalvoMex.DRM, the maker's licence library, which no registry serves here.
// It stands for a machine with no licence: every value it gives is "?", so nothing made
// here passes a licence check.
namespace CalvoMex.DRM
{
    public enum Product
    {
        EzMotion
    }

    public class ProductChecker
    {
        private const string NoLicense = "?";

        public ProductChecker(Product product)
        {
        }

        public string DeviceId_string => NoLicense;
        public string Key_LicType_string => NoLicense;
        public string Key_OrgName => NoLicense;
        public string Key_UserName => NoLicense;
        public string Key_Email => NoLicense;
        public string Key_CustomerId => NoLicense;
        public string Key_ExpirationDate_string => NoLicense;
        public string Key_InstancesNumber => NoLicense;
        public string Key_DevicesNumber => NoLicense;
        public string Key_Licenses_string => NoLicense;
    }
}
