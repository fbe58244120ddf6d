/*
 * Holds four interim account numbers as strings and gives two such objects value equality, an
 * ordinal field-by-field order and a one-line text form; it reads and writes nothing itself.
 */
using System;

namespace DataLayer
{
    /// <summary>
    /// A company's four interim accounts.
    /// </summary>
    public class InterimskontoInformation : IEquatable<InterimskontoInformation>, IComparable<InterimskontoInformation>
    {
        public string Fbet_int { get; set; }

        public string Fbet_kost { get; set; }

        public string Uppl_int { get; set; }

        public string Uppl_kost { get; set; }

        /// <summary>
        /// Orders field by field: Fbet_int, Fbet_kost, Uppl_int, then Uppl_kost.
        /// </summary>
        public int CompareTo(InterimskontoInformation other)
        {
            // Ordinal order goes by character code, not numeric value: "999" sorts after "1000"
            // because '9' is above '1', and a null field sorts before any string.
            var result = string.CompareOrdinal(Fbet_int, other.Fbet_int);
            if (result == 0)
            {
                result = string.CompareOrdinal(Fbet_kost, other.Fbet_kost);
            }
            if (result == 0)
            {
                result = string.CompareOrdinal(Uppl_int, other.Uppl_int);
            }
            if (result == 0)
            {
                result = string.CompareOrdinal(Uppl_kost, other.Uppl_kost);
            }
            return result;
        }

        public bool Equals(InterimskontoInformation other)
        {
            // String == is case-sensitive and treats two null fields as equal.
            return other != null
                && Fbet_int == other.Fbet_int
                && Fbet_kost == other.Fbet_kost
                && Uppl_int == other.Uppl_int
                && Uppl_kost == other.Uppl_kost;
        }

        public override string ToString()
        {
            return $"Fbet_int {Fbet_int}, Fbet_kost {Fbet_kost}, Uppl_int {Uppl_int}, Uppl_kost {Uppl_kost}";
        }
    }
}
