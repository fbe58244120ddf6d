/*
 * Wires one IniFile, a fixed database folder, a year repository that answers with the given year
 * directory, and a console error reporter into both account stores, so the stores share one
 * FORETAG.INI. With ten account values on the command line it saves them first. In every valid run
 * it then reads both sets back into a fresh container and prints ten lines.
 */
using System;
using CompanyInformationObjects;
using DataLayer;
using Edison.DataLayer.DataLayer;
using Edison.Model;
using Edison.Repositories.Potens;

namespace Example
{
    /// <summary>
    /// Saves a company's VAT and interim accounts through the two stores, when they are given, and
    /// then reads both sets back and prints them.
    /// </summary>
    public static class Program
    {
        private const string Usage = "Usage: dotnet run --project Example -- DIR COMPANY YEAR [Skuld Fordran IngMoms UtgMoms1 UtgMoms2 UtgMoms3 Fbet_int Fbet_kost Uppl_int Uppl_kost]";

        public static int Main(string[] args)
        {
            // Three arguments only read; thirteen add the six VAT and then the four interim values
            // in Usage's order. Any other count prints Usage and exits with 1.
            if (args.Length != 3 && args.Length != 13)
            {
                Console.WriteLine(Usage);
                return 1;
            }

            // The id doubles as the name; only the id takes part in the file path.
            var company = new Company(args[1], args[1]);
            var iniFile = new IniFile();
            var databasePath = new DatabasePath(args[0]);
            var fiscalYears = new FiscalYearRepository(args[2]);
            var errorReporter = new ConsoleErrorReporter();
            var vatAccountStorage = new VatAccountStorage(iniFile, databasePath, fiscalYears, errorReporter);
            var interimskontoStorage = new InterimskontoStorage(iniFile, databasePath, fiscalYears, errorReporter);

            // Values are saved as typed but read back through the digit filter, so a saved "12a"
            // prints as a blank line.
            if (args.Length == 13)
            {
                var toSave = new CompanyInformationContainer
                {
                    Momskonto = new Momskonto
                    {
                        Skuld = args[3],
                        Fordran = args[4],
                        IngMoms = args[5],
                        UtgMoms1 = args[6],
                        UtgMoms2 = args[7],
                        UtgMoms3 = args[8]
                    },
                    Interimskonto = new Interimskonto
                    {
                        Fbet_Int = args[9],
                        Fbet_kost = args[10],
                        Uppl_Int = args[11],
                        Uppl_kost = args[12]
                    }
                };
                vatAccountStorage.SaveAllNonStandardVatAccounts(toSave, company);
                interimskontoStorage.SaveAllNonStandardInterimskont(toSave, company);
            }

            // A new container means the printed values come from the file, not from toSave.
            var read = new CompanyInformationContainer();
            vatAccountStorage.GetAllNonStandardMomskonto(read, company);
            interimskontoStorage.GetAllNonStandardInterimskonto(read, company);

            Console.WriteLine("Skuld: " + read.Momskonto.Skuld);
            Console.WriteLine("Fordran: " + read.Momskonto.Fordran);
            Console.WriteLine("IngMoms: " + read.Momskonto.IngMoms);
            Console.WriteLine("UtgMoms1: " + read.Momskonto.UtgMoms1);
            Console.WriteLine("UtgMoms2: " + read.Momskonto.UtgMoms2);
            Console.WriteLine("UtgMoms3: " + read.Momskonto.UtgMoms3);
            Console.WriteLine("Fbet_int: " + read.Interimskonto.Fbet_Int);
            Console.WriteLine("Fbet_kost: " + read.Interimskonto.Fbet_kost);
            Console.WriteLine("Uppl_int: " + read.Interimskonto.Uppl_Int);
            Console.WriteLine("Uppl_kost: " + read.Interimskonto.Uppl_kost);
            // Returns 0 even when errors were reported, since the stores only print them.
            return 0;
        }

        private class DatabasePath : IDatabasePath
        {
            public DatabasePath(string path)
            {
                Path = path;
            }

            public string Path { get; }
        }

        /// <summary>
        /// Ignores the company and returns the year given on the command line, so args[2] names the
        /// year directory directly.
        /// </summary>
        private class FiscalYearRepository : IFiscalYearRepository
        {
            private readonly string _year;

            public FiscalYearRepository(string year)
            {
                _year = year;
            }

            public string GetFirstActiveYearDirectory(Company company)
            {
                return _year;
            }
        }

        private class ConsoleErrorReporter : IFatalErrorReporter
        {
            /// <summary>
            /// Ignores the error type and prints the code with its message.
            /// </summary>
            public void FatalError(int code, string message, FatalErrorType type)
            {
                Console.WriteLine($"Fatal error {code}: {message}");
            }
        }
    }
}
