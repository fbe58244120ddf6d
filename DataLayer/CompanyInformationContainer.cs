namespace CompanyInformationObjects
{
    /// <summary>
    /// The company information that the stores read into and save from.
    /// </summary>
    public class CompanyInformationContainer
    {
        public Interimskonto Interimskonto { get; set; } = new Interimskonto();

        public Momskonto Momskonto { get; set; } = new Momskonto();
    }
}
