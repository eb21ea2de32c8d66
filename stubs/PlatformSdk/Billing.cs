// Stand-in for the app-store billing worker: no store is reachable here, so nothing is ever paid.
// The game starts, ticks, resumes and stops it, and asks it to pay for a product.
namespace IAP
{
    public class IAP
    {
        public static readonly IAP Instance = new IAP();

        public void Init() { }
        public void Uninit() { }
        public void Tick() { }
        public void OnApplicationResume() { }

        /// <summary>Asks the store to pay for the product; no store answers here, so the purchase ends unpaid.</summary>
        public void Purchase(uint productId, System.Action<uint, bool> onFinish)
        {
            onFinish(productId, false);
        }
    }
}
