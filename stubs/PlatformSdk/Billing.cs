// Stand-in for the app-store billing worker: no store is reachable here, so nothing is ever paid.
// The game only starts, ticks, resumes and stops it.
namespace IAP
{
    public class IAP
    {
        public static readonly IAP Instance = new IAP();

        public void Init() { }
        public void Uninit() { }
        public void Tick() { }
        public void OnApplicationResume() { }
    }
}
