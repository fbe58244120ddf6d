/*
 * Unit tests for InterimskontoInformation's CompareTo, Equals and ToString. Each test builds fresh
 * instances, sets the four string properties Fbet_int, Fbet_kost, Uppl_int and Uppl_kost, and
 * asserts on a single call. The tests share no state apart from the IS_SAME constant, so they can
 * run in any order.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using DataLayer;

namespace DataLayerTest
{
    [TestClass]
    public class InterimskontoInformationTest
    {
        /// <summary>
        /// Zero is the CompareTo result meaning equal, and the ordering tests check only the sign
        /// against it, not the size.
        /// </summary>
        private const int IS_SAME = 0;

        [TestMethod]
        public void WhenTwoObjectsContainTheSameInformationComparedWithCompareToItWillReturnZero()
        {
            InterimskontoInformation first = new InterimskontoInformation();
            InterimskontoInformation second = new InterimskontoInformation();

            // Chained assignment gives both objects the same value, so every field matches.
            first.Fbet_int = second.Fbet_int = "1010";
            first.Fbet_kost = second.Fbet_kost = "1010";
            first.Uppl_int = second.Uppl_int = "1010";
            first.Uppl_kost = second.Uppl_kost = "1010";

            // Equal content must give exactly zero, whereas the ordering tests accept any value of
            // the right sign.
            Assert.AreEqual(IS_SAME, first.CompareTo(second));
        }

        [TestMethod]
        public void WhenFirstObjectIsBiggerComparedWithCompareItWillReturnPositiveValue()
        {
            InterimskontoInformation first = new InterimskontoInformation();
            InterimskontoInformation second = new InterimskontoInformation();

            first.Fbet_int = "2010";
            second.Fbet_int = "1010";

            first.Fbet_kost = second.Fbet_kost = "2020";
            // Fbet_int ("2010" against "1010") is the only field that differs and decides the order.
            first.Uppl_int = second.Uppl_int = "2020";
            first.Uppl_kost = second.Uppl_kost = "2020";

            // Only zero or negative fails the test, so any positive result such as 1 or 1000
            // passes.
            if (first.CompareTo(second) <= IS_SAME)
            {
                Assert.Fail();
            }
        }

        [TestMethod]
        public void WhenFirstObjectIsSmallerComparedWithCompareItWillReturnNegativeValue()
        {
            InterimskontoInformation first = new InterimskontoInformation();
            InterimskontoInformation second = new InterimskontoInformation();

            // Only Fbet_int differs ("1010" against "2020"), so this mirrors the previous test and
            // expects a negative result.
            first.Fbet_int = "1010";
            second.Fbet_int = "2020";

            first.Fbet_kost = second.Fbet_kost = "2020";
            first.Uppl_int = second.Uppl_int = "2020";
            first.Uppl_kost = second.Uppl_kost = "2020";

            // Zero or positive fails the test; any negative result passes.
            if (first.CompareTo(second) >= IS_SAME)
            {
                Assert.Fail();
            }
        }

        [TestMethod]
        public void ToStringReturnsCorrectString()
        {
            InterimskontoInformation interimskontoInformation = new InterimskontoInformation();
            interimskontoInformation.Fbet_int = "1111";
            interimskontoInformation.Fbet_kost = "2222";
            interimskontoInformation.Uppl_int = "3333";
            interimskontoInformation.Uppl_kost = "4444";

            // The expected text pins the exact format: each name, a space and its value, joined by
            // a comma and a space, in declaration order with no trailing separator.
            Assert.AreEqual("Fbet_int 1111, Fbet_kost 2222, Uppl_int 3333, Uppl_kost 4444", interimskontoInformation.ToString());
        }

        [TestMethod]
        public void WhenObjectIsComparedWithNullComparedWithEqualsItWillReturnFalse()
        {
            // The object initializer fills all four fields so the null comparison is made against
            // a fully set object.
            InterimskontoInformation notNull = new InterimskontoInformation
            {
                Fbet_int = "1010",
                Fbet_kost = "1010",
                Uppl_int = "1010",
                Uppl_kost = "1010"
            };

            // A null argument takes the Equals overload that takes an InterimskontoInformation, not
            // the one that takes object.
            Assert.IsFalse(notNull.Equals(null));
        }

        [TestMethod]
        public void WhenTwoObjectsContainTheSameInformationComparedWithEqualsToItWillReturnTrue()
        {
            InterimskontoInformation first = new InterimskontoInformation();
            InterimskontoInformation second = new InterimskontoInformation();

            first.Fbet_int = second.Fbet_int = "1010";
            first.Fbet_kost = second.Fbet_kost = "1010";
            first.Uppl_int = second.Uppl_int = "1010";
            first.Uppl_kost = second.Uppl_kost = "1010";

            // Equality is by content here, because first and second are separate instances.
            Assert.IsTrue(first.Equals(second));
        }

        [TestMethod]
        public void WhenTwoObjectsContainDifferentInformationComparedWithEqualsToItWillReturnFalse()
        {
            InterimskontoInformation first = new InterimskontoInformation();
            InterimskontoInformation second = new InterimskontoInformation();

            first.Fbet_int = "1010";
            first.Fbet_kost = "1010";
            first.Uppl_int = "1010";
            first.Uppl_kost = "1010";

            second.Fbet_int = "2020";
            second.Fbet_kost = "2020";
            second.Uppl_int = "2020";
            second.Uppl_kost = "2020";

            // All four fields differ, so this test does not show whether a single differing field
            // is enough to make Equals return false.
            Assert.IsFalse(first.Equals(second));
        }

        [TestMethod]
        public void WhenSameObjectIsComparedUsingEqualsItWillReturnTrue()
        {
            InterimskontoInformation interimskontoInformation = new InterimskontoInformation()
            {
                Fbet_int = "1010",
                Fbet_kost = "1010",
                Uppl_int = "1010",
                Uppl_kost = "1010"
            };

            // Passing the same reference checks that Equals is reflexive.
            Assert.IsTrue(interimskontoInformation.Equals(interimskontoInformation));
        }
    }
}
