// Stand-in, not EPPlus code: EPPlus 5 and newer have ExcelPackage.LicenseContext and the enum
// LicenseContext, and those versions are not served here. EPPlus 4.5.3.3 does the Excel work and
// needs no licence setting, so this only gives ZakazPage's line something to set.
namespace OfficeOpenXml
{
    public enum LicenseContext
    {
        NonCommercial,
        Commercial
    }

    public static class ExcelPackageLicenseContext
    {
        private static LicenseContext? licenseContext;

        extension(ExcelPackage)
        {
            public static LicenseContext? LicenseContext
            {
                get => licenseContext;
                set => licenseContext = value;
            }
        }
    }
}
