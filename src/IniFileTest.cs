/*
 * MSTest tests of IniFile, each run against its own randomly named file in the temp folder, which
 * is deleted after the test.
 */
using System.IO;
using Edison.Repositories.Potens;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace DataLayerTest
{
    [TestClass]
    public class IniFileTest
    {
        private string _file;

        [TestInitialize]
        public void Setup()
        {
            // GetRandomFileName only makes a name and creates no file, so a test starts with the
            // file missing.
            _file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        [TestCleanup]
        public void Cleanup()
        {
            // File.Delete does not throw when the file was never created.
            File.Delete(_file);
        }

        [TestMethod]
        public void MissingFileSectionOrKeyIsReadAsBlank()
        {
            var iniFile = new IniFile();
            Assert.AreEqual("", iniFile.ReadString(_file, "IKONTON", "Fbet_int"));

            File.WriteAllText(_file, "[IKONTON]\nFbet_int=1010\n");
            Assert.AreEqual("", iniFile.ReadString(_file, "IKONTON", "Fbet_kost"));
            Assert.AreEqual("", iniFile.ReadString(_file, "MOMSKONTON", "Fbet_int"));
        }

        [TestMethod]
        public void WritingAKeyKeepsTheOtherKeysAndSections()
        {
            var iniFile = new IniFile();
            File.WriteAllText(_file, "[IKONTON]\nFbet_int=1010\nFbet_kost=2020\n\n[MOMSKONTON]\nSkuld=3030\n");

            Assert.IsTrue(iniFile.WriteString(_file, "IKONTON", "Fbet_int", "4040"));
            // Uppl_int is missing from IKONTON, so it is inserted at index 3, after Fbet_kost and
            // before the blank line that precedes [MOMSKONTON].
            Assert.IsTrue(iniFile.WriteString(_file, "IKONTON", "Uppl_int", "5050"));

            Assert.AreEqual("4040", iniFile.ReadString(_file, "IKONTON", "Fbet_int"));
            Assert.AreEqual("2020", iniFile.ReadString(_file, "IKONTON", "Fbet_kost"));
            Assert.AreEqual("5050", iniFile.ReadString(_file, "IKONTON", "Uppl_int"));
            Assert.AreEqual("3030", iniFile.ReadString(_file, "MOMSKONTON", "Skuld"));
        }
    }
}
