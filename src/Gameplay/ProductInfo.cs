/*
 * Plain data holder for a product's display name and amount.
 */
namespace Gameplay
{
    public sealed class ProductInfo : ObClassBase
    {
        public string DisplayName;
        public uint Amount;

        public ProductInfo()
        {
        }
    }
}
