/*
 * Fills a VIP list row: the title formats a localized string with the VIP level, and each "<n>" in
 * the description becomes a line break.
 */
using System;
using UnityEngine;

public class VipFeatureDescItem : EndlessItem
{
    public UILabel Title;

    public UILabel Content;

    public override void SetData(IEndlessDataProvider dataOffer)
    {
        CSVData.CharVip.VipInfo vipInfo = dataOffer as CSVData.CharVip.VipInfo;
        Title.text = String.Format(StaticText.LoadString(StaticText.TextType.RMBShopTypeWord), vipInfo.VIP);
        Content.text = vipInfo.VipDesc.Replace("<n>", "\n");
    }
}
