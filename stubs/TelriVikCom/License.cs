// Stand-in for the maker's licence check. It stays in force: the stand-in always refuses.
namespace TelriVikCom.License.Confirm
{
    public class ConfirmLicense
    {
        public bool IsLicense()
        {
            return false;
        }
    }
}
