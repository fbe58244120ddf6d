namespace Edison.Model
{
    /// <summary>
    /// The VAT rate kind of a VAT account.
    /// </summary>
    public enum MomsSats
    {
        Oreducerad,
        Reducerad
    }
}
