/*
 * Unit tests for single LVSetting objects checked by lists of IValidater. Each test builds a
 * setting from a value, an id, an optional type and validators. Passing cases read back the id and
 * value, sometimes after assigning a new Value. Failing cases use ExpectedException to require
 * that construction throws LVValidaterException. LVTypeValidater covers type checks and
 * LVDomainValidater covers range checks, across string, int and float values.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia;

namespace RaltaLia.Tests
{
    [TestClass]
    public class LVSettingTest
    {
        // This enum describes the different settings
        // that will be used in the following methods.
        private enum SettingTest
        {
            String,
            Int,
            Float,
            NotPresent
        }

        [TestMethod]
        public void TestLVSettingString()
        {
            // A validation exception here is turned into an explicit failure through Assert.Fail.
            try
            {
                // The type argument is null here, unlike the float tests, which pass
                // typeof(float); the string value is expected to satisfy the string type
                // validator.
                LVSetting setting = new LVSetting("Sample-Name",
                                                (int)SettingTest.String,
                                                null,
                                               new IValidater[] { new LVTypeValidater(typeof(string)) });

                Assert.IsTrue(setting.Id == (int)SettingTest.String);
                Assert.IsTrue((string)setting.Value == "Sample-Name");
            }
            catch (LVValidaterException)
            {
                Assert.Fail();
            }
        }

        /// <summary>
        /// With ExpectedException the test passes only if LVValidaterException is thrown, so the
        /// constructor call alone makes up the test; a string must not pass a validator for char.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(LVValidaterException))]
        public void TestLVSettingStringBadType()
        {
            new LVSetting("Sample-Name",
                            (int)SettingTest.String,
                            null,
                            new IValidater[] { new LVTypeValidater(typeof(char)) });
        }

        [TestMethod]
        [ExpectedException(typeof(LVValidaterException))]
        public void TestLVSettingStringBadDomainDown()
        {
            // The empty string passes the string type check, so only the domain "a" to "aaaaaaa"
            // can make construction throw; the test treats "" as lying below "a".
            new LVSetting("",
                            (int)SettingTest.String,
                            null,
                            new IValidater[]  { new LVTypeValidater(typeof(string)),
                                                new LVDomainValidater("a", "aaaaaaa")});
        }

        [TestMethod]
        public void TestLVSettingModifyString()
        {
            try
            {
                LVSetting setting = new LVSetting("Sample-Name",
                                                (int)SettingTest.String,
                                                null,
                                               new IValidater[] { new LVTypeValidater(typeof(string)) });

                // Assigning Value after construction must keep the id and store the new string;
                // any LVValidaterException from the assignment also reaches Assert.Fail.
                setting.Value = "Other-Name";

                Assert.IsTrue(setting.Id == (int)SettingTest.String);
                Assert.IsTrue((string)setting.Value == "Other-Name");
            }
            catch (LVValidaterException)
            {
                Assert.Fail();
            }
        }

        [TestMethod]
        public void TestLVSettingInt()
        {
            try
            {
                // 50 is an int inside 0 to 100, so both validators are expected to accept it.
                LVSetting setting = new LVSetting(50,
                                                    (int)SettingTest.Int,
                                                    null,
                                                    new IValidater[]{   new LVTypeValidater(typeof(int)),
                                                                        new LVDomainValidater(0, 100)});

                Assert.IsTrue(setting.Id == (int)SettingTest.Int);
                Assert.IsTrue((int)setting.Value == 50);
            }
            catch (LVValidaterException)
            {
                Assert.Fail();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(LVValidaterException))]
        public void TestLVSettingIntBadType()
        {
            // The boxed value is an int, not a float, so the float type validator must reject it
            // even though the number could be converted.
            new LVSetting(-43768,
                            (int)SettingTest.Int,
                            null,
                            new IValidater[] { new LVTypeValidater(typeof(float)) });
        }

        [TestMethod]
        [ExpectedException(typeof(LVValidaterException))]
        public void TestLVSettingIntBadDomainDown()
        {
            // -1 is one below the lower bound 0.
            new LVSetting(-1,
                            (int)SettingTest.Int,
                            null,
                            new IValidater[]{   new LVTypeValidater(typeof(int)),
                                                new LVDomainValidater(0, 100)});
        }

        [TestMethod]
        [ExpectedException(typeof(LVValidaterException))]
        public void TestLVSettingIntBadDomainUp()
        {
            // 101 is one above the upper bound 100; together with the -1 case this pins both edges
            // just outside the range.
            new LVSetting(101,
                            (int)SettingTest.Int,
                            null,
                            new IValidater[]{   new LVTypeValidater(typeof(int)),
                                                new LVDomainValidater(0, 100)});
        }

        [TestMethod]
        public void TestLVSettingModifyInt()
        {
            try
            {
                LVSetting setting = new LVSetting(50,
                                                    (int)SettingTest.Int,
                                                    null,
                                                    new IValidater[]{   new LVTypeValidater(typeof(int)),
                                                                        new LVDomainValidater(0, 100)});

                // 60 stays within 0 to 100, so the update is expected to be accepted.
                setting.Value = 60;
                Assert.IsTrue(setting.Id == (int)SettingTest.Int);
                Assert.IsTrue((int)setting.Value == 60);
            }
            catch (LVValidaterException)
            {
                Assert.Fail();
            }
        }

        [TestMethod]
        public void TestLVSettingFloat()
        {
            try
            {
                // The f suffix makes the value a float matching typeof(float); the range asserts
                // below restate the 0.0f to 100.0f domain.
                LVSetting setting = new LVSetting(1.53843f,
                                                    (int)SettingTest.Float,
                                                    typeof(float),
                                                    new IValidater[]{   new LVTypeValidater(typeof(float)),
                                                                        new LVDomainValidater(0.0f, 100.0f)});

                Assert.IsTrue(setting.Id == (int)SettingTest.Float);
                Assert.IsTrue((float)setting.Value == 1.53843f);
                Assert.IsTrue((float)setting.Value >= 0.0f);
                Assert.IsTrue((float)setting.Value <= 100.0f);
            }
            catch (LVValidaterException) { }
        }

        [TestMethod]
        [ExpectedException(typeof(LVValidaterException))]
        public void TestLVSettingFloatBadType()
        {
            // The d suffix makes the value a double, so the float type check is expected to reject
            // it although the number is in range.
            new LVSetting(1.53843d,
                            (int)SettingTest.Float,
                            typeof(float),
                            new IValidater[]{   new LVTypeValidater(typeof(float)),
                                                new LVDomainValidater(0.0f, 100.0f)});
        }

        [TestMethod]
        [ExpectedException(typeof(LVValidaterException))]
        public void TestLVSettingFloatBadTypeString()
        {
            // A numeric string is still a string, so the float type check is expected to throw
            // rather than parse it.
            new LVSetting("1.53843",
                            (int)SettingTest.Float,
                            typeof(float),
                            new IValidater[]{   new LVTypeValidater(typeof(float)),
                                                new LVDomainValidater(0.0f, 100.0f)});
        }

        [TestMethod]
        [ExpectedException(typeof(LVValidaterException))]
        public void TestLVSettingFloatBadDomainDown()
        {
            // -1.53843f has the right type but lies below 0.0f.
            new LVSetting(-1.53843f,
                            (int)SettingTest.Float,
                            typeof(float),
                            new IValidater[]{   new LVTypeValidater(typeof(float)),
                                                new LVDomainValidater(0.0f, 100.0f)});
        }

        [TestMethod]
        [ExpectedException(typeof(LVValidaterException))]
        public void TestLVSettingFloatBadDomainUp()
        {
            // 100.53843f exceeds the upper bound 100.0f by about 0.54.
            new LVSetting(100.53843f,
                            (int)SettingTest.Float,
                            typeof(float),
                            new IValidater[]{   new LVTypeValidater(typeof(float)),
                                                new LVDomainValidater(0.0f, 100.0f)});
        }
    }
}
