using System.Collections.Generic;

namespace CSVData
{
    /// <summary>
    /// The recharge products: table "InAppDefray", one row a product in the order the recharge
    /// window lists them, with its id (column "ProductId"), the money it gives ("Count") and its
    /// price ("Price_CNY").
    /// </summary>
    public class InAppDefray : CSVBase<InAppDefray>
    {
        public class Product
        {
            public uint ProductId;
            public uint Count;
            public float Price_CNY;
        }

        public List<Product> Products = new List<Product>();

        protected override void Load()
        {
            foreach (CSVTable.RowData row in CSVTableBundle.Load("InAppDefray").Records)
            {
                Product product = new Product();
                product.ProductId = CastUtil.ParseUint(row["ProductId"], 0);
                product.Count = CastUtil.ParseUint(row["Count"], 0);
                product.Price_CNY = CastUtil.ParseFloat(row["Price_CNY"], 0f);
                Products.Add(product);
            }
        }
    }
}
