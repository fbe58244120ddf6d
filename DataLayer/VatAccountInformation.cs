/*
 * Holds a VAT account whose name, rate kind, account and percentage are fixed by the constructor,
 * together with six settable linked account numbers. It gives two such objects value equality, a
 * field-by-field order and a one-line text form.
 */
using System;
using Edison.Model;

namespace DataLayer
{
    /// <summary>
    /// A VAT account: its name, rate kind, account and percentage, with its six linked accounts.
    /// </summary>
    public class VatAccountInformation : IEquatable<VatAccountInformation>, IComparable<VatAccountInformation>
    {
        /// <summary>
        /// Nothing is checked; the six linked account strings stay null until set.
        /// </summary>
        public VatAccountInformation(string name, MomsSats typ, IAccount konto, double procentsats)
        {
            Name = name;
            Typ = typ;
            Konto = konto;
            Procentsats = procentsats;
        }

        public string Name { get; }

        public MomsSats Typ { get; }

        public IAccount Konto { get; }

        public double Procentsats { get; }

        public string Skuld { get; set; }

        public string Fordran { get; set; }

        public string IngMoms { get; set; }

        public string UtgMoms1 { get; set; }

        public string UtgMoms2 { get; set; }

        public string UtgMoms3 { get; set; }

        /// <summary>
        /// Orders field by field in ToString's order. Konto takes no part, as accounts have no order.
        /// </summary>
        public int CompareTo(VatAccountInformation other)
        {
            var result = string.CompareOrdinal(Name, other.Name);
            if (result == 0)
            {
                // Enum order follows the declared values, so Oreducerad sorts before Reducerad.
                result = Typ.CompareTo(other.Typ);
            }
            if (result == 0)
            {
                // double.CompareTo counts NaN as equal to NaN and below every other number.
                result = Procentsats.CompareTo(other.Procentsats);
            }
            if (result == 0)
            {
                result = string.CompareOrdinal(Skuld, other.Skuld);
            }
            if (result == 0)
            {
                result = string.CompareOrdinal(Fordran, other.Fordran);
            }
            if (result == 0)
            {
                result = string.CompareOrdinal(IngMoms, other.IngMoms);
            }
            if (result == 0)
            {
                result = string.CompareOrdinal(UtgMoms1, other.UtgMoms1);
            }
            if (result == 0)
            {
                result = string.CompareOrdinal(UtgMoms2, other.UtgMoms2);
            }
            if (result == 0)
            {
                result = string.CompareOrdinal(UtgMoms3, other.UtgMoms3);
            }
            return result;
        }

        public bool Equals(VatAccountInformation other)
        {
            // Konto is matched with static object.Equals: two nulls or the same reference match,
            // otherwise the account's own Equals decides. Since CompareTo skips Konto, two objects
            // that differ only there compare as 0 yet are not equal.
            return other != null
                && Name == other.Name
                && Typ == other.Typ
                && Equals(Konto, other.Konto)
                && Procentsats == other.Procentsats
                && Skuld == other.Skuld
                && Fordran == other.Fordran
                && IngMoms == other.IngMoms
                && UtgMoms1 == other.UtgMoms1
                && UtgMoms2 == other.UtgMoms2
                && UtgMoms3 == other.UtgMoms3;
        }

        public override string ToString()
        {
            // Interpolation formats Procentsats with the current culture, so 12.5 may print as
            // 12,5, and a null Konto or linked account prints as nothing.
            return $"{Name} (Typ: {Typ}, Konto: {Konto}, Procentsats: {Procentsats}, Skuld: {Skuld}, Fordran: {Fordran}, " +
                $"IngMoms: {IngMoms}, UtgMoms1: {UtgMoms1}, UtgMoms2: {UtgMoms2}, UtgMoms3: {UtgMoms3})";
        }
    }
}
