//広告の種類
public enum AdType
{
    /// <summary>
    /// Cast to int as GTAdEvent.Send's first argument.
    /// </summary>
    Interstitial,
    Movie
}
