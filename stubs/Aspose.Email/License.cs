/*
 * A stand-in for Aspose.Email's License. The stand-in has no evaluation mode, so there is nothing
 * to unlock: SetLicense accepts any file name, also one that does not exist, and does nothing.
 */
namespace Aspose.Email
{
    public class License
    {
        public void SetLicense(string licenseName)
        {
        }
    }
}
