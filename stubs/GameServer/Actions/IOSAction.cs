// Part of the game-server stand-in: the commands of the client's IOSAction.
namespace GameServer
{
    /// <summary>
    /// IOSAction: an app-store purchase sent for verification. No store is reachable here to verify
    /// a receipt, so it is credited only when a test has itself confirmed that payment (see
    /// PlayerAction.ConfirmPayment); otherwise RECHARGE_NOT_PAID and nothing is credited.
    /// </summary>
    public class IOSAction : ActionHandler
    {
        /// <summary>
        /// recharge(transactionId, receiptData, bundleId, productId, rmb, deviceId, deviceType,
        /// clientTag): PRODUCT_NOT_FOUND, CARD_RENEWAL_REFUSED, RECHARGE_NOT_PAID. Answers the player.
        /// </summary>
        public object[] recharge(Request request)
        {
            request.Get("transactionId");
            request.Get("receiptData");
            PlayerAction.Credit(request, request.Get("productId"));
            return new object[] { request.Player };
        }
    }
}
