/*
 * Unit tests for InterimskontoStorage, which reads and writes four interim account numbers for a
 * company through an ini-file interface. Setup builds fresh FakeItEasy fakes before each test, and
 * the target takes four of them: ini file, database path, fiscal year repository and fatal error
 * reporter. The read tests stub ReadString and check what lands in the container's Interimskonto
 * fields: numeric values are copied, while empty or non-numeric values come back as empty strings.
 * One write test uses the real IniFile on a folder under the desktop and deletes it afterwards.
 * The other tests make reading or writing fail and check which error code is reported.
 */
using System;
using System.IO;
using CompanyInformationObjects;
using Edison.DataLayer.DataLayer;
using Edison.Model;
using Edison.Repositories.Potens;
using FakeItEasy;
using FakeItEasy.Core;
using log4net;
using Microsoft.VisualStudio.TestTools.UnitTesting;


namespace DataLayerTest
{
    [TestClass]
    public class InterimskontoStorageTest
    {
        /// <summary>
        /// The company id becomes a directory name in the write test, between the database path and
        /// the year folder.
        /// </summary>
        private const string Testdata_CompanyId = "fakeCompanyId";
        private const string Testdata_CompanyName = "fakeCompanyName";

        private readonly Company _testdata_Company = new Company(Testdata_CompanyId, Testdata_CompanyName);

        /// <summary>
        /// Rebuilt in Setup before every test; several tests replace it with an instance wired to
        /// fakes they configure themselves.
        /// </summary>
        private InterimskontoStorage _target;

        /// <summary>
        /// Tests stub ReadString and WriteString on this fake to control what the storage sees when
        /// it reads or writes account values.
        /// </summary>
        private IIniFile IniFileFake { get; set; }
        private IDatabasePath EdisonDatabasePathFake { get; set; }
        private IEdisonTableFactory EdisonTableFactoryFake { get; set; }
        private IFiscalYearRepository FiscalYearRepositoryFake { get; set; }
        private ILog LogFake { get; set; }
        private IJitMaker JitMakerFake { get; set; }
        private IFileIO FileIOFake { get; set; }
        /// <summary>
        /// Tests check calls to FatalError on this fake to confirm which numeric error code the
        /// storage reports and how often.
        /// </summary>
        private IFatalErrorReporter FatalErrorReporterFake { get; set; }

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

            // Only four of the fakes go into the constructor; the table factory, log, jit maker
            // and file IO fakes are not passed to it.
            _target = new InterimskontoStorage(IniFileFake, EdisonDatabasePathFake, FiscalYearRepositoryFake, FatalErrorReporterFake);
        }

        [TestMethod]
        public void WhenGettingDataFromRepositoryWillReturnCorrectAccounts()
        {
            // Given
            const string expectedReturn = "1010";

            // Any file, section and key returns "1010", so every field reads the same value. The
            // test therefore shows that all four fields are filled, not which key feeds which
            // field.
            A.CallTo(() => IniFileFake.ReadString(A<string>.Ignored, A<string>.Ignored, A<string>.Ignored)).Returns(expectedReturn);

            var companyContainer = new CompanyInformationContainer();

            // When
            _target.GetAllNonStandardInterimskonto(companyContainer, _testdata_Company);

            // Then
            Assert.AreEqual(companyContainer.Interimskonto.Fbet_Int, expectedReturn);
            Assert.AreEqual(companyContainer.Interimskonto.Fbet_kost, expectedReturn);
            Assert.AreEqual(companyContainer.Interimskonto.Uppl_Int, expectedReturn);
            Assert.AreEqual(companyContainer.Interimskonto.Uppl_kost, expectedReturn);
        }

        [TestMethod]
        public void WhenGettingDataFromRepositoryAndIniFileIsMissingWillReturnAccountNoBlank()
        {
            // Given
            const string expectedReturn = "";

            // ReadString returns an empty string for every key, the case the test name ties to a
            // missing ini file; each field is expected to stay empty.
            A.CallTo(() => IniFileFake.ReadString(A<string>.Ignored, A<string>.Ignored, A<string>.Ignored)).Returns(expectedReturn);

            var companyContainer = new CompanyInformationContainer();

            // When
            _target.GetAllNonStandardInterimskonto(companyContainer, _testdata_Company);

            // Then
            Assert.AreEqual(companyContainer.Interimskonto.Fbet_Int, expectedReturn);
            Assert.AreEqual(companyContainer.Interimskonto.Fbet_kost, expectedReturn);
            Assert.AreEqual(companyContainer.Interimskonto.Uppl_Int, expectedReturn);
            Assert.AreEqual(companyContainer.Interimskonto.Uppl_kost, expectedReturn);
        }

        [TestMethod]
        public void WhenGettingDataFromRepositoryAndIniFileContainsNonNumericAccountsWillReturnAccountNoBlank()
        {
            // Given
            const string expectedReturn = "";

            // A non-numeric string is read for every key, yet the expected result is empty, so the
            // storage must reject non-numeric values rather than copy them.
            A.CallTo(() => IniFileFake.ReadString(A<string>.Ignored, A<string>.Ignored, A<string>.Ignored)).Returns("kcuf");

            var companyContainer = new CompanyInformationContainer();

            // When
            _target.GetAllNonStandardInterimskonto(companyContainer, _testdata_Company);

            // Then
            Assert.AreEqual(companyContainer.Interimskonto.Fbet_Int, expectedReturn);
            Assert.AreEqual(companyContainer.Interimskonto.Fbet_kost, expectedReturn);
            Assert.AreEqual(companyContainer.Interimskonto.Uppl_Int, expectedReturn);
            Assert.AreEqual(companyContainer.Interimskonto.Uppl_kost, expectedReturn);
        }

        [TestMethod]
        public void WhenWritingDataToRepository_InformationIsSavedInIniFile()
        {
            // Given
        
            var edisonPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            // The expected layout is database path, company id, then year folder, e.g.
            // Desktop\fakeCompanyId\1201\FORETAG.INI.
            var iniPath = edisonPath + "\\" + Testdata_CompanyId + "\\" + "1201";
            var iniFile = iniPath + "\\" + "FORETAG.INI";

            // A real IniFile is used so that the write and the read-back below go through the disk
            // instead of a stub.
            var realIniFile = new IniFile();

            // The year folder returned here must match the "1201" in iniPath, or the assertions
            // would read a different file than the one the storage writes.
            A.CallTo(() => FiscalYearRepositoryFake.GetFirstActiveYearDirectory(_testdata_Company)).Returns("1201");
            A.CallTo(() => EdisonDatabasePathFake.Path).Returns(edisonPath);

            // The folder is created up front, so the test does not depend on the storage creating
            // it.
            if (!Directory.Exists(iniPath))
            {
                Directory.CreateDirectory(iniPath);
            }

            var companyContainer = new CompanyInformationContainer
            {
                Interimskonto = new Interimskonto
                {
                    Fbet_Int = "1010",
                    Fbet_kost = "2020",
                    Uppl_Int = "3030",
                    Uppl_kost = "4040"
                }
            };

            try
            {
                // When
                _target = new InterimskontoStorage(realIniFile, EdisonDatabasePathFake, FiscalYearRepositoryFake, FatalErrorReporterFake);
                _target.SaveAllNonStandardInterimskont(companyContainer, _testdata_Company);

                // Then
                Assert.AreEqual("1010", realIniFile.ReadString(iniFile, "IKONTON", "Fbet_int"));
                Assert.AreEqual("2020", realIniFile.ReadString(iniFile, "IKONTON", "Fbet_kost"));
                Assert.AreEqual("3030", realIniFile.ReadString(iniFile, "IKONTON", "Uppl_int"));
                Assert.AreEqual("4040", realIniFile.ReadString(iniFile, "IKONTON", "Uppl_kost"));
            }
            finally
            {
                // Cleanup runs also when an assert fails, and removes the ini file, the year
                // directory and the company directory.
                File.Delete(iniFile);
                if (Directory.Exists(iniPath))
                {
                    Directory.Delete(iniPath,true);
                }

                // Built from the same parts as iniPath minus the year folder, because
                // CreateDirectory above also created the company folder.
                var companyPath = edisonPath + "\\" + Testdata_CompanyId;
                if (Directory.Exists(companyPath))
                {
                    Directory.Delete(companyPath, true);
                }
            }
        }

        [TestMethod]
        public void SaveAllNonStandardInterimskont_CatchesWriteOperationFailedException_12025()
        {
            // Given
            EdisonTableFactoryFake = A.Fake<IEdisonTableFactory>();
            EdisonDatabasePathFake = A.Fake<IDatabasePath>();
            FiscalYearRepositoryFake = A.Fake<IFiscalYearRepository>();
            IniFileFake = A.Fake<IIniFile>();
            LogFake = A.Fake<ILog>();
            JitMakerFake = A.Fake<IJitMaker>();
            FileIOFake = A.Fake<IFileIO>();
            FatalErrorReporterFake = A.Fake<IFatalErrorReporter>();

            var companyContainer = new CompanyInformationContainer();
            // Empty id and name, and an unconfigured path and year lookup, are enough here; only
            // the outcome of WriteString matters for this test.
            var company = new Company("", "");

            // A false return marks a failed write. Exactly one report of 12025 is expected, even
            // though there are four account values to write.
            A.CallTo(() => IniFileFake.WriteString(A<string>.Ignored, A<string>.Ignored, A<string>.Ignored, A<string>.Ignored))
                .Returns(false);
            
            // When
            _target = new InterimskontoStorage(IniFileFake, EdisonDatabasePathFake, FiscalYearRepositoryFake, FatalErrorReporterFake);
            // The call must return normally, because an exception escaping here would fail the
            // test; the storage is expected to handle the failure itself.
            _target.SaveAllNonStandardInterimskont(companyContainer, company);

            // Then
            A.CallTo(() => FatalErrorReporterFake.FatalError(12025, A<string>.Ignored, A<FatalErrorType>.Ignored))
                .MustHaveHappenedOnceExactly();
        }

        [TestMethod]
        public void SaveAllNonStandardInterimskont_CatchesException_12026()
        {
            // Given
            EdisonTableFactoryFake = A.Fake<IEdisonTableFactory>();
            EdisonDatabasePathFake = A.Fake<IDatabasePath>();
            FiscalYearRepositoryFake = A.Fake<IFiscalYearRepository>();
            IniFileFake = A.Fake<IIniFile>();
            LogFake = A.Fake<ILog>();
            JitMakerFake = A.Fake<IJitMaker>();
            FileIOFake = A.Fake<IFileIO>();
            FatalErrorReporterFake = A.Fake<IFatalErrorReporter>();

            var companyContainer = new CompanyInformationContainer();
            var company = new Company("", "");

            // A thrown exception is expected to map to 12026, a different code from the 12025 used
            // when WriteString returns false.
            A.CallTo(() => IniFileFake.WriteString(A<string>.Ignored, A<string>.Ignored, A<string>.Ignored, A<string>.Ignored))
                .Throws(new Exception("This is a fake Exception"));
            
            // When
            _target = new InterimskontoStorage(IniFileFake, EdisonDatabasePathFake, FiscalYearRepositoryFake, FatalErrorReporterFake);
            _target.SaveAllNonStandardInterimskont(companyContainer, company);



            // Then
            A.CallTo(() => FatalErrorReporterFake.FatalError(12026, A<string>.Ignored, A<FatalErrorType>.Ignored))
                .MustHaveHappenedOnceExactly();
        }

        [TestMethod]
        public void GetAllNonStandardInterimskonto_CatchesException_12027()
        {
            // Given
            EdisonTableFactoryFake = A.Fake<IEdisonTableFactory>();
            EdisonDatabasePathFake = A.Fake<IDatabasePath>();
            FiscalYearRepositoryFake = A.Fake<IFiscalYearRepository>();
            IniFileFake = A.Fake<IIniFile>();
            LogFake = A.Fake<ILog>();
            JitMakerFake = A.Fake<IJitMaker>();
            FileIOFake = A.Fake<IFileIO>();
            FatalErrorReporterFake = A.Fake<IFatalErrorReporter>();

            var companyContainer = new CompanyInformationContainer();
            var company = new Company("", "");

            // A throwing ReadString covers the read path; the container's fields are not checked,
            // only the reported code.
            A.CallTo(() => IniFileFake.ReadString(A<string>.Ignored, A<string>.Ignored, A<string>.Ignored))
                .Throws(new Exception("This is a fake Exception"));

            // When
            _target = new InterimskontoStorage(IniFileFake, EdisonDatabasePathFake, FiscalYearRepositoryFake, FatalErrorReporterFake);
            // No exception may escape; the failure is expected to surface only as a single
            // FatalError call with code 12027.
            _target.GetAllNonStandardInterimskonto(companyContainer, company);

            // Then
            A.CallTo(() => FatalErrorReporterFake.FatalError(12027, A<string>.Ignored, A<FatalErrorType>.Ignored))
                .MustHaveHappenedOnceExactly();
        }
    }
}
