/*
 * Unit tests for DataLayer.VatAccountStorage, which moves the six Momskonto account fields between
 * a CompanyInformationContainer and an ini file through IIniFile. The read tests use FakeItEasy to
 * make IIniFile.ReadString return one value for every key, then check all six fields. The write
 * test uses a real IniFile on disk and reads the saved keys back. The error tests make ReadString
 * or WriteString fail, then check which code reaches IFatalErrorReporter.FatalError; MSTest runs
 * Setup before each test, so each one starts from new fakes.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

using Edison.Model;
using Edison.Repositories.Potens;
using log4net;
using CompanyInformationObjects;
using FakeItEasy;

namespace DataLayerTest
{
    [TestClass]
    public class VatAccountStorageTest
    {
        #region Variables

        /// <summary>
        /// Fixed id and name for the shared test company. The id also becomes a folder name in the
        /// write test's ini path.
        /// </summary>
        private const string Testdata_CompanyId = "fakeCompanyId";
        private const string Testdata_CompanyName = "fakeCompanyName";

        /// <summary>
        /// The first four tests pass this company to every VatAccountStorage call. The error tests
        /// build their own company with a blank id and name.
        /// </summary>
        private readonly Company _testdata_Company = new Company(Testdata_CompanyId, Testdata_CompanyName);

        #endregion

        #region Setup

        /// <summary>
        /// Setup builds this from the fakes, and the three read tests use it. The later tests
        /// construct their own instance.
        /// </summary>
        private DataLayer.VatAccountStorage _target;

        /// <summary>
        /// Stands in for the ini file that the storage reads and writes. Tests stub ReadString and
        /// WriteString on it.
        /// </summary>
        private IIniFile IniFileFake { get; set; }

        /// <summary>
        /// Supplies the database root folder. The write test stubs its Path to the desktop folder.
        /// </summary>
        private IDatabasePath EdisonDatabasePathFake { get; set; }

        private IEdisonTableFactory EdisonTableFactoryFake { get; set; }

        /// <summary>
        /// In the write test, the result of GetFirstActiveYearDirectory becomes the year folder
        /// under the company folder.
        /// </summary>
        private IFiscalYearRepository FiscalYearRepositoryFake { get; set; }

        private ILog LogFake { get; set; }

        private IJitMaker JitMakerFake { get; set; }

        private IFileIO FileIOFake { get; set; }

        /// <summary>
        /// Receives the FatalError calls. The error tests assert on the numeric code passed as its
        /// first argument.
        /// </summary>
        private IFatalErrorReporter FatalErrorReporterFake { get; set; }

        /// <summary>
        /// Runs before every test, so stubs set up in one test do not carry over into the next.
        /// </summary>
        [TestInitialize]
        public void Setup()
        {
            EdisonTableFactoryFake = A.Fake<IEdisonTableFactory>();
            EdisonDatabasePathFake = A.Fake<IDatabasePath>();
            FiscalYearRepositoryFake = A.Fake<IFiscalYearRepository>();
            IniFileFake = A.Fake<IIniFile>();
            LogFake = A.Fake<ILog>();
            JitMakerFake = A.Fake<IJitMaker>();
            FileIOFake = A.Fake<IFileIO>();
            FatalErrorReporterFake = A.Fake<IFatalErrorReporter>();

            // Four of the fakes reach the constructor, in this order: ini file, database path,
            // fiscal year repository, fatal error reporter.
            _target = new DataLayer.VatAccountStorage(IniFileFake, EdisonDatabasePathFake, FiscalYearRepositoryFake, FatalErrorReporterFake);
        }
        #endregion

        [TestMethod]
        public void WhenGettingDataFromRepositoryWillReturnCorrectAccounts()
        {
            // Arrange
            const string vatAccount = "1010";
            // Every ReadString call returns 1010, whatever the file, section or key, so each of
            // the six fields should end up as 1010.
            A.CallTo(() => IniFileFake.ReadString(A<string>.Ignored, A<string>.Ignored, A<string>.Ignored)).Returns(vatAccount);
            var companyInformation = new CompanyInformationContainer();

            // Act
            _target.GetAllNonStandardMomskonto(companyInformation, _testdata_Company);

            // Assert
            Assert.AreEqual(companyInformation.Momskonto.Skuld, vatAccount);
            Assert.AreEqual(companyInformation.Momskonto.Fordran, vatAccount);
            Assert.AreEqual(companyInformation.Momskonto.IngMoms, vatAccount);
            Assert.AreEqual(companyInformation.Momskonto.UtgMoms1, vatAccount);
            Assert.AreEqual(companyInformation.Momskonto.UtgMoms2, vatAccount);
            Assert.AreEqual(companyInformation.Momskonto.UtgMoms3, vatAccount);
        }

        [TestMethod]
        public void WhenGettingDataFromRepositoryAndIniFileIsMissingWillReturnAccountNoBlank()
        {
            // Arrange
            A.CallTo(() => IniFileFake.ReadString(A<string>.Ignored, A<string>.Ignored, A<string>.Ignored)).Returns("");
            // An empty ReadString result must leave every field as an empty string.
            var companyInformation = new CompanyInformationContainer();

            // Act
            _target.GetAllNonStandardMomskonto(companyInformation, _testdata_Company);

            // Assert
            Assert.AreEqual(companyInformation.Momskonto.Skuld, "");
            Assert.AreEqual(companyInformation.Momskonto.Fordran, "");
            Assert.AreEqual(companyInformation.Momskonto.IngMoms, "");
            Assert.AreEqual(companyInformation.Momskonto.UtgMoms1, "");
            Assert.AreEqual(companyInformation.Momskonto.UtgMoms2, "");
            Assert.AreEqual(companyInformation.Momskonto.UtgMoms3, "");
        }

        [TestMethod]
        public void WhenGettingDataFromRepositoryAndIniFileContainsNonNumericAccountsWillReturnAccountNoBlank()
        {
            // Arrange
            A.CallTo(() => IniFileFake.ReadString(A<string>.Ignored, A<string>.Ignored, A<string>.Ignored)).Returns("kcuf");
            // Text that is not a number must not be copied into the container. Each field is
            // expected to be empty instead of holding the text that was read.
            var companyInformation = new CompanyInformationContainer();

            // Act
            _target.GetAllNonStandardMomskonto(companyInformation, _testdata_Company);

            // Assert
            Assert.AreEqual(companyInformation.Momskonto.Skuld, "");
            Assert.AreEqual(companyInformation.Momskonto.Fordran, "");
            Assert.AreEqual(companyInformation.Momskonto.IngMoms, "");
            Assert.AreEqual(companyInformation.Momskonto.UtgMoms1, "");
            Assert.AreEqual(companyInformation.Momskonto.UtgMoms2, "");
            Assert.AreEqual(companyInformation.Momskonto.UtgMoms3, "");
        }

        [TestMethod]
        public void WhenWritingDataToRepository_InformationIsSavedInIniFile()
        {
            // Arrange
            const string fakeWorkingYear = "1201";

            // The test uses the real desktop folder as the database root, so it writes to the file
            // system. It relies on the finally block below to remove what it creates.
            var fakeDatabasePath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

            var fakeCompanyDirectoryPath = fakeDatabasePath + "\\" + Testdata_CompanyId;
            var fakeYearDirectoryPath = fakeCompanyDirectoryPath + "\\" + fakeWorkingYear;
            // Expected layout is database path, company id, first active year, then FORETAG.INI.
            // Here that gives a path ending in fakeCompanyId\1201\FORETAG.INI.
            var fakeCompanyIniFilePath = fakeYearDirectoryPath + "\\FORETAG.INI";

            // A real ini file
            var iniFile = new IniFile();

            // These two stubs give the storage the database root and year folder it needs to build
            // the path above.
            A.CallTo(() => FiscalYearRepositoryFake.GetFirstActiveYearDirectory(_testdata_Company)).Returns(fakeWorkingYear);
            A.CallTo(() => EdisonDatabasePathFake.Path).Returns(fakeDatabasePath);
            
            // The year folder is created first, so the save has a directory to write FORETAG.INI
            // into.
            if (!System.IO.Directory.Exists(fakeYearDirectoryPath))
            {
                System.IO.Directory.CreateDirectory(fakeYearDirectoryPath);
            }
            
            // Each field gets its own value, so a field saved under the wrong key fails its
            // assertion.
            var companyInformation = new CompanyInformationContainer
            {
                Momskonto = new Momskonto()
                {
                    Skuld = "1010",
                    Fordran = "2020",
                    IngMoms = "3030",
                    UtgMoms1 = "4040",
                    UtgMoms2 = "5050",
                    UtgMoms3 = "6060"
                }
            };

            // A real IniFile is injected instead of IniFileFake, so the assertions read back what
            // was actually written to disk.
            var target = new DataLayer.VatAccountStorage(iniFile, EdisonDatabasePathFake, FiscalYearRepositoryFake, FatalErrorReporterFake);

            try
            {
                // Act
                target.SaveAllNonStandardVatAccounts(companyInformation, _testdata_Company);

                //  Assert
                Assert.AreEqual("1010", iniFile.ReadString(fakeCompanyIniFilePath, "MOMSKONTON", "Skuld"));
                // Each key in section MOMSKONTON is read from the same file path the storage is
                // expected to have written.
                Assert.AreEqual("2020", iniFile.ReadString(fakeCompanyIniFilePath, "MOMSKONTON", "Fordran"));
                Assert.AreEqual("3030", iniFile.ReadString(fakeCompanyIniFilePath, "MOMSKONTON", "IngMoms"));
                Assert.AreEqual("4040", iniFile.ReadString(fakeCompanyIniFilePath, "MOMSKONTON", "UtgMoms1"));
                Assert.AreEqual("5050", iniFile.ReadString(fakeCompanyIniFilePath, "MOMSKONTON", "UtgMoms2"));
                Assert.AreEqual("6060", iniFile.ReadString(fakeCompanyIniFilePath, "MOMSKONTON", "UtgMoms3"));
            }
            finally
            {
                // Finally delete the ini file and the mock folders, also when an assertion fails
                System.IO.File.Delete(fakeCompanyIniFilePath);
                // A recursive delete removes the year folder and anything still inside it.
                if (System.IO.Directory.Exists(fakeYearDirectoryPath))
                {
                    System.IO.Directory.Delete(fakeYearDirectoryPath, true);
                }

                // The company folder is removed after its year folder, and only if it still
                // exists.
                if (System.IO.Directory.Exists(fakeCompanyDirectoryPath))
                {
                    System.IO.Directory.Delete(fakeCompanyDirectoryPath, true);
                }
            }
        }

        [TestMethod]
        public void SaveAllNonStandardVatAccounts_CatchesWriteOperationFailedException_12028()
        {
            // Replaces the fakes from Setup with new ones, and this test builds its own target
            // around them.
            EdisonTableFactoryFake = A.Fake<IEdisonTableFactory>();
            EdisonDatabasePathFake = A.Fake<IDatabasePath>();
            FiscalYearRepositoryFake = A.Fake<IFiscalYearRepository>();
            IniFileFake = A.Fake<IIniFile>();
            LogFake = A.Fake<ILog>();
            JitMakerFake = A.Fake<IJitMaker>();
            FileIOFake = A.Fake<IFileIO>();
            FatalErrorReporterFake = A.Fake<IFatalErrorReporter>();

            // Arrange
            var compInfoToUpdate = new CompanyInformationContainer();
            var testCompany = new Company("", "");

            // WriteString returning false, rather than throwing, must produce exactly one
            // FatalError with code 12028, not one per account.
            A.CallTo(() => IniFileFake.WriteString(A<string>.Ignored, A<string>.Ignored, A<string>.Ignored, A<string>.Ignored))
                .Returns(false);

            // Act
            var target = new DataLayer.VatAccountStorage(IniFileFake, EdisonDatabasePathFake, FiscalYearRepositoryFake, FatalErrorReporterFake);
            // If an exception escaped this call, the test would fail before the assertion. The
            // failure must surface only as a FatalError report.
            target.SaveAllNonStandardVatAccounts(compInfoToUpdate, testCompany);

            // We expect a write-exception
            A.CallTo(() => FatalErrorReporterFake.FatalError(12028, A<string>.Ignored, A<FatalErrorType>.Ignored)).MustHaveHappenedOnceExactly();
        }

        [TestMethod]
        public void SaveAllNonStandardVatAccounts_CatchesException_12029()
        {
            EdisonTableFactoryFake = A.Fake<IEdisonTableFactory>();
            EdisonDatabasePathFake = A.Fake<IDatabasePath>();
            FiscalYearRepositoryFake = A.Fake<IFiscalYearRepository>();
            IniFileFake = A.Fake<IIniFile>();
            LogFake = A.Fake<ILog>();
            JitMakerFake = A.Fake<IJitMaker>();
            FileIOFake = A.Fake<IFileIO>();
            FatalErrorReporterFake = A.Fake<IFatalErrorReporter>();

            // Arrange
            var compInfoToUpdate = new CompanyInformationContainer();
            var testCompany = new Company("", "");

            // A thrown exception takes a different path from a false return. It must produce code
            // 12029 exactly once.
            A.CallTo(() => IniFileFake.WriteString(A<string>.Ignored, A<string>.Ignored, A<string>.Ignored, A<string>.Ignored))
                .Throws(new Exception("This is a fake Exception"));


            // Act
            var target = new DataLayer.VatAccountStorage(IniFileFake, EdisonDatabasePathFake, FiscalYearRepositoryFake, FatalErrorReporterFake);
            target.SaveAllNonStandardVatAccounts(compInfoToUpdate, testCompany);

            // We expect a write-exception
            A.CallTo(() => FatalErrorReporterFake.FatalError(12029, A<string>.Ignored, A<FatalErrorType>.Ignored)).MustHaveHappenedOnceExactly();
        }

        [TestMethod]
        public void SaveAllNonStandardVatAccounts_CatchesException_12030()
        {
            EdisonTableFactoryFake = A.Fake<IEdisonTableFactory>();
            EdisonDatabasePathFake = A.Fake<IDatabasePath>();
            FiscalYearRepositoryFake = A.Fake<IFiscalYearRepository>();
            IniFileFake = A.Fake<IIniFile>();
            LogFake = A.Fake<ILog>();
            JitMakerFake = A.Fake<IJitMaker>();
            FileIOFake = A.Fake<IFileIO>();
            FatalErrorReporterFake = A.Fake<IFatalErrorReporter>();

            // Arrange
            var compInfoToUpdate = new CompanyInformationContainer();
            var testCompany = new Company("", "");

            // An exception from ReadString must be reported once with code 12030, and
            // GetAllNonStandardMomskonto must still return normally.
            A.CallTo(() => IniFileFake.ReadString(A<string>.Ignored, A<string>.Ignored, A<string>.Ignored))
                .Throws(new Exception("This is a fake Exception"));

            // Act
            var target = new DataLayer.VatAccountStorage(IniFileFake, EdisonDatabasePathFake, FiscalYearRepositoryFake, FatalErrorReporterFake);
            target.GetAllNonStandardMomskonto(compInfoToUpdate, testCompany);

            // We expect a read-exception
            A.CallTo(() => FatalErrorReporterFake.FatalError(12030, A<string>.Ignored, A<FatalErrorType>.Ignored)).MustHaveHappenedOnceExactly();
        }

        [TestMethod]
        public void ReadAccount_CatchesException_12032()
        {
            EdisonTableFactoryFake = A.Fake<IEdisonTableFactory>();
            EdisonDatabasePathFake = A.Fake<IDatabasePath>();
            FiscalYearRepositoryFake = A.Fake<IFiscalYearRepository>();
            IniFileFake = A.Fake<IIniFile>();
            LogFake = A.Fake<ILog>();
            JitMakerFake = A.Fake<IJitMaker>();
            FileIOFake = A.Fake<IFileIO>();
            FatalErrorReporterFake = A.Fake<IFatalErrorReporter>();

            // Arrange
            var compInfoToUpdate = new CompanyInformationContainer();
            var testCompany = new Company("", "");

            // A null result, unlike the empty string in the earlier test, must be reported with
            // code 12032.
            A.CallTo(() => IniFileFake.ReadString(A<string>.Ignored, A<string>.Ignored, A<string>.Ignored))
                .Returns(null as string);

            // Act
            var target = new DataLayer.VatAccountStorage(IniFileFake, EdisonDatabasePathFake, FiscalYearRepositoryFake, FatalErrorReporterFake);
            // The check below uses MustHaveHappenedOnceOrMore, so it also passes if each of the
            // six null reads produces its own report.
            target.GetAllNonStandardMomskonto(compInfoToUpdate, testCompany);

            // We expect a read-exception
            A.CallTo(() => FatalErrorReporterFake.FatalError(12032, A<string>.Ignored, A<FatalErrorType>.Ignored)).MustHaveHappenedOnceOrMore();
        }

    }
}
