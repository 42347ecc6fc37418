/// <summary>
/// Shared constants for platform and payment handling: platform tags in long and short form, JSON
/// keys of product and transaction records, product type values, a stored-transactions key and
/// config attribute names. CREDIT_NAME is read from StringConstants.PLAYER_ATTRIBUTE_NAME at index
/// 9 when the class's statics first initialize. The private constructor means nothing outside can
/// create an instance, so every member is reached through the type.
/// </summary>
public class PlatformConstants
{
	public static readonly string CREDIT_NAME = StringConstants.PLAYER_ATTRIBUTE_NAME[9];

	public const string ANDROID_TAG = "ANDROID";

	public const string ANDROID_TAG_SHORT = "A";

	public const string IOS_TAG = "IOS";

	public const string IOS_TAG_SHORT = "I";

	public const double RMB_CREDIT_RATE = 10.0;

	public const string PRODUCT_JSON_KEY_ID = "id";

	public const string PRODUCT_JSON_KEY_ORDER = "order";

	public const string PRODUCT_JSON_KEY_TITLE = "title";

	public const string PRODUCT_JSON_KEY_DESC = "desc";

	public const string PRODUCT_JSON_KEY_RMB = "rmb";

	public const string PRODUCT_JSON_KEY_TYPE = "type";

	public const string PRODUCT_JSON_KEY_RECOMMEND = "recommend";

	public const string PRODUCT_JSON_KEY_LIMIT = "limit";

	public const string PRODUCT_JSON_KEY_LIMITED_DESC = "limitedDesc";

	public const string PRODUCT_TYPE_MONTH_CARD = "month_card";

	public const string PRODUCT_TYPE_CREDIT = "credit";

	public const string IOS_LOCAL_TRANSACTIONS = "IOS_LOCAL_TRANSACTIONS";

	public const string TRANS_JSON_KEY_TRANSACTION_ID = "trans_id";

	public const string TRANS_JSON_KEY_PRODUCT_ID = "prod_id";

	public const string TRANS_JSON_KEY_RECEIPT = "receipt";

	public const string TRANS_JSON_KEY_TIMESTAMP = "timestamp";

	public const string TRANS_JSON_KEY_PAY_RESULT = "pay_result";

	public const string TRANS_JSON_KEY_DURATION = "duration";

	public const string CONFIG_ATTR_SHOW_VIP = "showvip";

	public const string CONFIG_ATTR_SHOW_AD = "showad";

	private PlatformConstants()
	{
	}
}
