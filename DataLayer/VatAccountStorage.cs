/*
 * Moves a company's six VAT account numbers between the Momskonto part of a
 * CompanyInformationContainer and the MOMSKONTON section of the company's FORETAG.INI. Given the
 * same path and year repository, this is the same file the interim store uses. Reads keep only
 * all-digit values, and saves write fields as given. Problems go to the error reporter under codes
 * 12028 to 12032 instead of being thrown, so both methods return normally either way.
 */
using System;
using System.Linq;
using CompanyInformationObjects;
using Edison.Model;
using Edison.Repositories.Potens;

namespace DataLayer
{
    /// <summary>
    /// Reads and saves a company's VAT accounts in the MOMSKONTON section of its FORETAG.INI.
    /// </summary>
    public class VatAccountStorage
    {
        private const string Section = "MOMSKONTON";

        private readonly IIniFile _iniFile;
        private readonly IDatabasePath _databasePath;
        private readonly IFiscalYearRepository _fiscalYearRepository;
        private readonly IFatalErrorReporter _fatalErrorReporter;

        public VatAccountStorage(IIniFile iniFile, IDatabasePath databasePath, IFiscalYearRepository fiscalYearRepository, IFatalErrorReporter fatalErrorReporter)
        {
            _iniFile = iniFile;
            _databasePath = databasePath;
            _fiscalYearRepository = fiscalYearRepository;
            _fatalErrorReporter = fatalErrorReporter;
        }

        /// <summary>
        /// Reads the six VAT accounts into the container; a value that is not a number is kept blank.
        /// </summary>
        public void GetAllNonStandardMomskonto(CompanyInformationContainer companyInformation, Company company)
        {
            // An exception, such as one from the year lookup, becomes error 12030, and fields set
            // before it keep their new values. A single call may also report 12032 once for each
            // key that reads as null.
            try
            {
                var file = IniFilePath(company);
                var momskonto = companyInformation.Momskonto;
                momskonto.Skuld = ReadAccount(file, "Skuld");
                momskonto.Fordran = ReadAccount(file, "Fordran");
                momskonto.IngMoms = ReadAccount(file, "IngMoms");
                momskonto.UtgMoms1 = ReadAccount(file, "UtgMoms1");
                momskonto.UtgMoms2 = ReadAccount(file, "UtgMoms2");
                momskonto.UtgMoms3 = ReadAccount(file, "UtgMoms3");
            }
            catch (Exception e)
            {
                _fatalErrorReporter.FatalError(12030, "The VAT accounts could not be read: " + e.Message, FatalErrorType.Error);
            }
        }

        /// <summary>
        /// Writes the six VAT accounts, stopping at the first write that fails.
        /// </summary>
        public void SaveAllNonStandardVatAccounts(CompanyInformationContainer companyInformation, Company company)
        {
            try
            {
                var file = IniFilePath(company);
                var momskonto = companyInformation.Momskonto;
                // Each IniFile.WriteString reads and rewrites the whole file, so a full save
                // rewrites it six times. The chain stops after the first false, leaving earlier
                // keys written, and 12028 names the file but not the key.
                if (!_iniFile.WriteString(file, Section, "Skuld", momskonto.Skuld)
                    || !_iniFile.WriteString(file, Section, "Fordran", momskonto.Fordran)
                    || !_iniFile.WriteString(file, Section, "IngMoms", momskonto.IngMoms)
                    || !_iniFile.WriteString(file, Section, "UtgMoms1", momskonto.UtgMoms1)
                    || !_iniFile.WriteString(file, Section, "UtgMoms2", momskonto.UtgMoms2)
                    || !_iniFile.WriteString(file, Section, "UtgMoms3", momskonto.UtgMoms3))
                {
                    _fatalErrorReporter.FatalError(12028, "The VAT accounts could not be written to " + file, FatalErrorType.Error);
                }
            }
            catch (Exception e)
            {
                _fatalErrorReporter.FatalError(12029, "The VAT accounts could not be saved: " + e.Message, FatalErrorType.Error);
            }
        }

        private string IniFilePath(Company company)
        {
            // Uses the same layout as the interim store: path, company id and year directory
            // joined by backslashes, ending in FORETAG.INI.
            return _databasePath.Path + "\\" + company.Id + "\\" + _fiscalYearRepository.GetFirstActiveYearDirectory(company) + "\\FORETAG.INI";
        }

        private string ReadAccount(string file, string key)
        {
            var value = _iniFile.ReadString(file, Section, key);
            // Only an IIniFile that returns null reaches this report. IniFile gives "" for a
            // missing file, section or key, so with it a missing key reads as blank without a
            // report.
            if (value == null)
            {
                _fatalErrorReporter.FatalError(12032, "The VAT account " + key + " could not be read from " + file, FatalErrorType.Error);
                return "";
            }
            // Empty stays empty and "2611" is kept, while "2611 " with a trailing space would turn
            // blank unless the reader trims it, as IniFile does.
            return value.All(char.IsAsciiDigit) ? value : "";
        }
    }
}
