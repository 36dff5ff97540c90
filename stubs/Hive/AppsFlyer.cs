// Stand-in for the maker's attribution service (its wrapper of AppsFlyer). Nothing is tracked here.
namespace Hive.AppsFlyer
{
    public static class AppsFlyer
    {
        public static void Start()
        {
        }
    }
}
