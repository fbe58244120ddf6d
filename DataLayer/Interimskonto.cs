namespace CompanyInformationObjects
{
    /// <summary>
    /// A company's interim accounts, as kept in the IKONTON section of FORETAG.INI.
    /// </summary>
    public class Interimskonto
    {
        public string Fbet_Int { get; set; }

        public string Fbet_kost { get; set; }

        public string Uppl_Int { get; set; }

        public string Uppl_kost { get; set; }
    }
}
