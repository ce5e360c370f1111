// Model class to hold purchase data

public class Purchase {
    /// <summary>
    /// Field names follow the store purchase JSON so it can be deserialized directly.
    /// </summary>
    public string orderId;
    public string packageName;
    public string productId;
    public long purchaseTime;
    public int purchaseState;
    public string developerPayload;
    public string purchaseToken;
}
