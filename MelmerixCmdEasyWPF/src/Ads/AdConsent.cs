namespace Melmerix.CmdEasy.WPF.Ads
{
    /// <summary>
    /// Whether the user agreed to personalised ads.
    /// </summary>
    public enum AdConsent
    {
        No,
        Yes
    }
}
