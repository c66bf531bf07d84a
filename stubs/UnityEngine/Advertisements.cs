// Stand-in for the Unity Ads service, which can't be reached here: showing an ad only prints so.
namespace UnityEngine.Advertisements {
    public static class Advertisement {
        public static void Show() {
            System.Console.WriteLine("[ad shown]");
        }
    }
}
