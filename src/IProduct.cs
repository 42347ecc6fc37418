using UnityEngine;

/// <summary>
/// One store item as the platform reports it. json holds the item's data in serialized form.
/// </summary>
public interface IProduct
{
    string identifier { get; } // 平台给你的id
    string title { get; } // 展示的名字
    string description { get; } // 描述
    double price { get; } // 价钱
    string json { get; set; } // 将这个product的信息json化
    /// <summary>
    /// Returns the price already formatted for display, as opposed to the raw price value above.
    /// </summary>
    string getPriceText();
}
