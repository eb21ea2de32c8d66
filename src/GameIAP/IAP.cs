/*
 * Picks the in-app purchase worker for the build's channel and turns the purchase table into items
 * and JSON. IAP's static constructor chooses one IAPWorkerBase from ClientDef.ChannelType on first
 * access, and Instance only returns that worker. IAPUtil.LoadPurchaseItem builds one PurchaseItem
 * per InAppDefray row, choosing the product key by channel and the price and currency code by
 * currency type. PurchaseItemList2Json turns such a list into a JSON array of objects whose keys
 * are the Define constants.
 */
namespace GameIAP
{
    using System;
    using System.Collections.Generic;
    using A;

    //============================================================================
    // Class : IAP
    //============================================================================
    public class IAP
    {
        /// <summary>
        /// Chosen once in the static constructor and never replaced afterwards.
        /// </summary>
        static IAPWorkerBase mInstance;

        static IAP()
        {
            // Channels not listed below get IAPWorkerDefault.
            switch(ClientDef.ChannelType)
           {
                case EChannelType.eChannelGooglePlay: 
                {
                    mInstance = new IAPWorkerGooglePlay() ;
                    break ;
                }

                case EChannelType.eChannelXiaomi:   
                case EChannelType.eChannelComUH:    
                {
                    mInstance = new IAPWorkerCommon() ;
                    break ;
                }

                case EChannelType.eChannelAppStoreIOS:
                case EChannelType.eChannelAppStoreTW:
                {
                    mInstance = new IAPWorkerAppStore() ;
                    break ;
                }
                
                case EChannelType.eChannelEx:
                case EChannelType.eChannelInner:
                {
                    mInstance = new IAPWorkerDevTest() ;
                    break ;
                }

                default:
                {
                    mInstance = new IAPWorkerDefault() ;
                    break ;
                }
            }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static IAPWorkerBase Instance
        {
            get
            {
                return mInstance;
            }
        }
    }

    //============================================================================
    // Class : PurchaseItem
    //============================================================================
    public class PurchaseItem
    {
        //道具ID
        public uint ProductId;
    
        //用于区分不同产品的key
        public string ProductKey;

        //商品名
        public string Name;

        //币种缩写如 CNY
        public string CurrencyCode;

        //价格
        public float Price;

        //产品类型
        public ItemType ProductType;
        /// <summary>
        /// Diamond is 0 and MonthCard is 1. LoadPurchaseItem maps any table type other than Diamond
        /// to MonthCard.
        /// </summary>
        public enum ItemType
        {
            //钻石
            Diamond = 0,
            //月卡
            MonthCard = 1, 
        }
        //商品拥有的钻石数
        public int DiamondCount;

        //描述
        public string Description;
    }

    
    //============================================================================
    // Class : IAPUtil
    //============================================================================
    public class IAPUtil
    {
        //获取当前用户的币种
        public static string GetCurrencyTypeString(CurrencyType type)
        {
            switch(type)
            {
                case CurrencyType.CurrencyTypeCNY: 
                {
                    return Define.CurrencyType_CNY;
                }

                case CurrencyType.CurrencyTypeUSD:
                {
                    return Define.CurrencyType_USD;
                }

                // Any currency other than CNY and USD falls back to the CNY string, matching the
                // price fallback in LoadPurchaseItem.
                default: 
                {
                    return Define.CurrencyType_CNY;
                }
            }
        }

        //从csv到PurchaseItem
        //针对不同环境，选取相应的产品key，选取相应的产品价格
        public static List<PurchaseItem> LoadPurchaseItem(EChannelType channelType, CurrencyType currencyType)
        {
            List<PurchaseItem> items = new List<PurchaseItem>();

            // Items follow the table dictionary's value order, one PurchaseItem per row.
            foreach (var aItem in CSVData.InAppDefray.Instance.Dic.Values)
            {
                PurchaseItem item = new PurchaseItem();

                item.ProductId = aItem.ProductId;

                //区分key，在iPhone上需要加上包名前缀
                {
                    // The chain after this block assigns ProductKey for every channel, so the key
                    // that remains for iOS and TW is slot 1.
                    if(EChannelType.eChannelAppStoreIOS == channelType)
                    {
                        if(ClientMain.Version == ClientMain.InstallVersion)
                        {
                            item.ProductKey = aItem.ProductKeyList[0];
                        }
                        else
                        {
                            item.ProductKey = aItem.ProductKeyList[0];
                        }
                    }
                    else if(EChannelType.eChannelAppStoreTW == channelType)
                    {
                        item.ProductKey = aItem.ProductKeyList[2];
                    }
                }

                if(EChannelType.eChannelXiaomi == channelType)
                {
                    item.ProductKey = aItem.ProductKeyList[2];
                }

                else if(EChannelType.eChannelComUH == channelType)
                {
                    item.ProductKey = aItem.ProductKeyList[2];
                }
                else if (EChannelType.eChannelAppStoreIOS == channelType
                        || EChannelType.eChannelAppStoreTW == channelType
						 || EChannelType.eChannelGooglePlay == channelType)
                {
                    item.ProductKey = aItem.ProductKeyList[1];
                }
                else
                {
                    // Channels without a key slot use the id as text; for example, ProductId 101
                    // gives "101".
                    item.ProductKey = aItem.ProductId.ToString();
                }

             

                item.Name = aItem.ProductName;

                item.CurrencyCode = GetCurrencyTypeString(currencyType);

                // The price follows the same currency choice as CurrencyCode, with CNY used for
                // anything else.
                if(CurrencyType.CurrencyTypeCNY == currencyType)
                {
                    item.Price = aItem.Price_CNY;
                }
                else if(CurrencyType.CurrencyTypeUSD == currencyType)
                {
                    item.Price = aItem.Price_USD;
                }
                else
                {
                    item.Price = aItem.Price_CNY;
                }
                item.ProductType = (PurchaseItem.ItemType.Diamond == aItem.Type ? 
                                    PurchaseItem.ItemType.Diamond : PurchaseItem.ItemType.MonthCard);
                // Count from the table is cast to int.
                item.DiamondCount = (int)aItem.Count;

                item.Description = aItem.ProductName;

                items.Add(item);
            }

            return items;
        }

        //将从服务器下发的PurchaseItemList转化为Json字符串<表格:SDK的需要>
        public static string PurchaseItemList2Json(List<PurchaseItem> list)
        {
            //先用通用的JsonData数据结构
            LitJson.JsonData rootJsonData = new LitJson.JsonData();
            // Setting the type to Array makes the root serialise as a JSON array even when the
            // list is empty.
            rootJsonData.SetJsonType(LitJson.JsonType.Array);

            for(int i = 0; i< list.Count; ++i)
            {
                PurchaseItem item = list[i];
                LitJson.JsonData childJsonData = new LitJson.JsonData();
                
                // Each item becomes one object with seven fields. Price is stored as a float and
                // the ids as numbers.
                childJsonData[Define.ProductId] = item.ProductId;
                childJsonData[Define.ProductKey] = item.ProductKey;
                childJsonData[Define.ProductName] = item.Name;
                childJsonData[Define.CurrencyCode] = item.CurrencyCode;
                childJsonData[Define.Price] = item.Price;
                childJsonData[Define.DiamondCount] = item.DiamondCount;
                childJsonData[Define.IapDescription] = item.Description;
                
                rootJsonData.Add(childJsonData);
            }
            // For example, two items give a string of the form [{...},{...}].
            return rootJsonData.ToJson();
        }
    }
}
