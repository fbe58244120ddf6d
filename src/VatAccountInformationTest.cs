/*
 * Unit tests that pin the ordering, equality and text form of DataLayer.VatAccountInformation.
 * Each test builds objects through the four-argument constructor, then assigns the six string
 * fields before calling CompareTo, Equals or ToString. A fresh FakeItEasy fake of IAccount is
 * created before every test and passed to every object in that test, so paired objects share the
 * same account instance. The ordering tests vary only Skuld and keep every other field equal, so
 * they check the sign of CompareTo, not its size.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Edison.Model;
using FakeItEasy;

namespace DataLayerTest
{
    [TestClass]
    public class VatAccountInformationTest
    {
        /// <summary>
        /// CompareTo signals equality with 0. The ordering tests only compare the sign of the
        /// result against it, so any positive or negative value passes.
        /// </summary>
        private const int IS_SAME = 0;
        private IAccount FakeAccount { get; set; }

        [TestInitialize]
        public void OnSetup()
        {
            // This is recreated before each test method, so no fake configuration or recorded
            // calls carry over between tests. Within a test, both objects receive this one
            // instance.
            this.FakeAccount = A.Fake<IAccount>();
        }

        [TestMethod]
        public void CompareTwoIdenticalObjectsWithCompare_ReturnZero()
        {
            var accountOne = new DataLayer.VatAccountInformation("Name", MomsSats.Oreducerad, FakeAccount, 10.0);
            var accountTwo = new DataLayer.VatAccountInformation("Name", MomsSats.Oreducerad, FakeAccount, 10.0);
            // Chained assignment gives both objects the same string for each field, and the
            // constructor arguments match too, so nothing is left that could make them differ.
            accountOne.Skuld = accountTwo.Skuld = "1010";
            accountOne.Fordran = accountTwo.Fordran = "1010";
            accountOne.IngMoms = accountTwo.IngMoms = "1010";
            accountOne.UtgMoms1 = accountTwo.UtgMoms1 = "1010";
            accountOne.UtgMoms2 = accountTwo.UtgMoms2 = "1010";
            accountOne.UtgMoms3 = accountTwo.UtgMoms3 = "1010";
            Assert.AreEqual(IS_SAME, accountOne.CompareTo(accountTwo));
        }

        [TestMethod]
        public void WhenFirstObjectIsBiggerComparedWithCompare_ReturnPositiveValue()
        {
            var accountOne = new DataLayer.VatAccountInformation("Name", MomsSats.Oreducerad, FakeAccount, 10.0);
            var accountTwo = new DataLayer.VatAccountInformation("Name", MomsSats.Oreducerad, FakeAccount, 10.0);
            // Skuld is the only field that differs, "2020" against "1010", so a result of 0 or
            // below fails the test.
            accountOne.Skuld = "2020";
            accountTwo.Skuld = "1010";
            accountOne.Fordran = accountTwo.Fordran = "2020";
            accountOne.IngMoms = accountTwo.IngMoms = "2020";
            accountOne.UtgMoms1 = accountTwo.UtgMoms1 = "2020";
            accountOne.UtgMoms2 = accountTwo.UtgMoms2 = "2020";
            accountOne.UtgMoms3 = accountTwo.UtgMoms3 = "2020";
            if (accountOne.CompareTo(accountTwo) <= IS_SAME)
                Assert.Fail();
        }

        [TestMethod]
        public void WhenFirstObjectIsSmallerComparedWithCompareItWillReturnNegativeValue()
        {
            var accountOne = new DataLayer.VatAccountInformation("Name", MomsSats.Oreducerad, FakeAccount, 10.0);
            var accountTwo = new DataLayer.VatAccountInformation("Name", MomsSats.Oreducerad, FakeAccount, 10.0);
            // This mirrors the previous test: Skuld "1010" against "2020" must give a negative
            // result, and 0 fails as well.
            accountOne.Skuld = "1010";
            accountTwo.Skuld = "2020";
            accountOne.Fordran = accountTwo.Fordran = "2020";
            accountOne.IngMoms = accountTwo.IngMoms = "2020";
            accountOne.UtgMoms1 = accountTwo.UtgMoms1 = "2020";
            accountOne.UtgMoms2 = accountTwo.UtgMoms2 = "2020";
            accountOne.UtgMoms3 = accountTwo.UtgMoms3 = "2020";
            if (accountOne.CompareTo(accountTwo) >= IS_SAME)
                Assert.Fail();
        }

        [TestMethod]
        public void ToStringReturnsCorrectString()
        {
            // The account part expects the default text FakeItEasy gives a fake's ToString. The
            // percentage 10.0 is expected as "10", which is how double.ToString prints a whole
            // value.
            const string EXPECTED_STRING = "Name (Typ: Oreducerad, Konto: Faked Edison.Model.IAccount, Procentsats: 10" +
                ", Skuld: 1111, Fordran: 2222, IngMoms: 3333, UtgMoms1: 4444, UtgMoms2: 5555, UtgMoms3: 6666)";
            var account = new DataLayer.VatAccountInformation("Name", MomsSats.Oreducerad, FakeAccount, 10.0);
            account.Skuld = "1111";
            account.Fordran = "2222";
            account.IngMoms = "3333";
            account.UtgMoms1 = "4444";
            account.UtgMoms2 = "5555";
            account.UtgMoms3 = "6666";
            Assert.AreEqual(EXPECTED_STRING, account.ToString());
        }

        [TestMethod]
        public void WhenObjectIsComparedWithNullComparedWithEqualsItWillReturnFalse()
        {
            var account = new DataLayer.VatAccountInformation("Name", MomsSats.Oreducerad, FakeAccount, 10.0) {
                Skuld = "1010",
                Fordran = "1010",
                IngMoms = "1010",
                UtgMoms1 = "1010",
                UtgMoms2 = "1010",
                UtgMoms3 = "1010"
            };
            // A null argument takes the typed Equals overload rather than Equals(object), so the
            // strongly typed path is what must handle null without throwing.
            Assert.IsFalse(account.Equals(null));
        }

        [TestMethod]
        public void WhenTwoObjectsContainTheSameInformationComparedWithEqualsToItWillReturnTrue()
        {
            var accountOne = new DataLayer.VatAccountInformation("Name", MomsSats.Oreducerad, FakeAccount, 10.0);
            var accountTwo = new DataLayer.VatAccountInformation("Name", MomsSats.Oreducerad, FakeAccount, 10.0);
            accountOne.Skuld = accountTwo.Skuld = "1010";
            accountOne.Fordran = accountTwo.Fordran = "1010";
            accountOne.IngMoms = accountTwo.IngMoms = "1010";
            accountOne.UtgMoms1 = accountTwo.UtgMoms1 = "1010";
            accountOne.UtgMoms2 = accountTwo.UtgMoms2 = "1010";
            accountOne.UtgMoms3 = accountTwo.UtgMoms3 = "1010";
            // Two distinct instances with equal values must be equal, so the test requires Equals
            // to compare contents rather than references.
            Assert.IsTrue(accountOne.Equals(accountTwo));
        }

        [TestMethod]
        public void WhenTwoObjectsContainDifferentInformationComparedWithEqualsToItWillReturnFalse()
        {
            var accountOne = new DataLayer.VatAccountInformation("Name", MomsSats.Oreducerad, FakeAccount, 10.0);
            // Every constructor argument except the account differs, and so does every string
            // field. The test fails only if Equals ignores all of them, and it does not show which
            // single field decides.
            var accountTwo = new DataLayer.VatAccountInformation("NoName", MomsSats.Reducerad, FakeAccount, 5.0);
            accountOne.Skuld = "1234";
            accountOne.Fordran = "1234";
            accountOne.IngMoms = "1234";
            accountOne.UtgMoms1 = "1234";
            accountOne.UtgMoms2 = "1234";
            accountOne.UtgMoms3 = "1234";
            accountTwo.Skuld = "5678";
            accountTwo.Fordran = "5678";
            accountTwo.IngMoms = "5678";
            accountTwo.UtgMoms1 = "5678";
            accountTwo.UtgMoms2 = "5678";
            accountTwo.UtgMoms3 = "5678";
            Assert.IsFalse(accountOne.Equals(accountTwo));
        }

        [TestMethod]
        public void WhenSameObjectIsComparedUsingEqualsItWillReturnTrue()
        {
            var account = new DataLayer.VatAccountInformation("Name", MomsSats.Oreducerad, FakeAccount, 10.0) {
                Skuld = "1010",
                Fordran = "1010",
                IngMoms = "1010",
                UtgMoms1 = "1010",
                UtgMoms2 = "1010",
                UtgMoms3 = "1010"
            };
            // This checks reflexivity: an object passed to its own Equals must return true.
            Assert.IsTrue(account.Equals(account));
        }
    }
}
