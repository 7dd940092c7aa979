// How a store item is paid for.
public enum PaymentType
{
    Free,
    Coin,
    Gem,
    Cash,
    Ads
}
