/*
 * Moves a company's four interim account numbers between the Interimskonto part of a
 * CompanyInformationContainer and the IKONTON section of the company's FORETAG.INI. The file is
 * found through the database path, the company id and the first active year directory. Reading
 * keeps only values made of ASCII digits, while saving writes the fields as they are. Neither
 * method throws: failures go to the error reporter under their own codes.
 */
using System;
using System.Linq;
using CompanyInformationObjects;
using Edison.Model;
using Edison.Repositories.Potens;

namespace Edison.DataLayer.DataLayer
{
    /// <summary>
    /// Reads and saves a company's interim accounts in the IKONTON section of its FORETAG.INI.
    /// </summary>
    public class InterimskontoStorage
    {
        private const string Section = "IKONTON";

        private readonly IIniFile _iniFile;
        private readonly IDatabasePath _databasePath;
        private readonly IFiscalYearRepository _fiscalYearRepository;
        private readonly IFatalErrorReporter _fatalErrorReporter;

        public InterimskontoStorage(IIniFile iniFile, IDatabasePath databasePath, IFiscalYearRepository fiscalYearRepository, IFatalErrorReporter fatalErrorReporter)
        {
            _iniFile = iniFile;
            _databasePath = databasePath;
            _fiscalYearRepository = fiscalYearRepository;
            _fatalErrorReporter = fatalErrorReporter;
        }

        /// <summary>
        /// Reads the four interim accounts into the container; a value that is not a number is kept blank.
        /// </summary>
        public void GetAllNonStandardInterimskonto(CompanyInformationContainer companyInformation, Company company)
        {
            // Any exception, such as one from the year lookup, becomes error 12027; fields read
            // before it stay set and later ones keep their earlier values.
            try
            {
                var file = IniFilePath(company);
                var interimskonto = companyInformation.Interimskonto;
                interimskonto.Fbet_Int = ReadAccount(file, "Fbet_int");
                interimskonto.Fbet_kost = ReadAccount(file, "Fbet_kost");
                interimskonto.Uppl_Int = ReadAccount(file, "Uppl_int");
                interimskonto.Uppl_kost = ReadAccount(file, "Uppl_kost");
            }
            catch (Exception e)
            {
                _fatalErrorReporter.FatalError(12027, "The interim accounts could not be read: " + e.Message, FatalErrorType.Error);
            }
        }

        /// <summary>
        /// Writes the four interim accounts, stopping at the first write that fails.
        /// </summary>
        public void SaveAllNonStandardInterimskont(CompanyInformationContainer companyInformation, Company company)
        {
            try
            {
                var file = IniFilePath(company);
                var interimskonto = companyInformation.Interimskonto;
                // The || chain stops writing after a failed key, while keys written before it stay
                // changed in the file; one code, 12025, covers whichever key failed. With IniFile
                // a null field is written as "key=" and so reads back blank.
                if (!_iniFile.WriteString(file, Section, "Fbet_int", interimskonto.Fbet_Int)
                    || !_iniFile.WriteString(file, Section, "Fbet_kost", interimskonto.Fbet_kost)
                    || !_iniFile.WriteString(file, Section, "Uppl_int", interimskonto.Uppl_Int)
                    || !_iniFile.WriteString(file, Section, "Uppl_kost", interimskonto.Uppl_kost))
                {
                    _fatalErrorReporter.FatalError(12025, "The interim accounts could not be written to " + file, FatalErrorType.Error);
                }
            }
            catch (Exception e)
            {
                _fatalErrorReporter.FatalError(12026, "The interim accounts could not be saved: " + e.Message, FatalErrorType.Error);
            }
        }

        private string IniFilePath(Company company)
        {
            // Joined with backslashes: database path "C:\Db", id "7" and year directory "2" give
            // C:\Db\7\2\FORETAG.INI.
            return _databasePath.Path + "\\" + company.Id + "\\" + _fiscalYearRepository.GetFirstActiveYearDirectory(company) + "\\FORETAG.INI";
        }

        private string ReadAccount(string file, string key)
        {
            var value = _iniFile.ReadString(file, Section, key) ?? "";
            // An empty value passes the digit test unchanged, while "12a", "-5" or "1.5" turn
            // blank; a null read is treated as blank without a report.
            return value.All(char.IsAsciiDigit) ? value : "";
        }
    }
}
