namespace CompanyInformationObjects
{
    /// <summary>
    /// A company's VAT accounts, as kept in the MOMSKONTON section of FORETAG.INI.
    /// </summary>
    public class Momskonto
    {
        public string Skuld { get; set; }

        public string Fordran { get; set; }

        public string IngMoms { get; set; }

        public string UtgMoms1 { get; set; }

        public string UtgMoms2 { get; set; }

        public string UtgMoms3 { get; set; }
    }
}
