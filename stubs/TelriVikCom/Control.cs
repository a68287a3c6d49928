// Stand-in for the maker's common library: the release texts that owners carry.
namespace TelriVikCom.Control
{
    public class RelNumSetting
    {
        public static readonly string ModuleName = ".";
        public static readonly string RelNumAll = " [" + typeof(RelNumSetting).Assembly.GetName().Version + "]";
    }
}
