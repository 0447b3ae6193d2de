/*
 * Unit tests for LVRtsDprParameterInfoProvider, built from a fixed array of three 64-bit format
 * words. Before each test, Init creates a new provider from that array, so neither test depends on
 * the state left by the other or on the order they run in. One test asks for the address of each
 * parameter id from 0x0000 to 0x0018, plus 0x0023 and 0x0024, and checks that each address is a
 * boxed UInt32 with a non-zero value. The other test asks for the size of the same ids and checks
 * only that each result is not null.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.Acq.Rtm;

namespace RaltaLia.SyriLio.BeldaVia.Tests
{
    [TestClass]
    public class LVRtsDprParameterInfoProviderTest
    {
        /// <summary>
        /// Provider under test. Init assigns a new instance before every test method, so a test can
        /// never see state left by an earlier test.
        /// </summary>
        private LVRtsDprParameterInfoProvider mParamInfoPrvdr;

        /// <summary>
        /// MSTest runs this before each test method, and its three-element format array is the only
        /// input given to the provider.
        /// </summary>
        [TestInitialize]
        public void Init()
        {
            // The literals are declared as UInt64 to match the array type the constructor takes.
            // Both tests treat every parameter id they query as resolvable for exactly this set of
            // formats.
            UInt64[] lFormats = { 0x80000000, 0x80000480, 0x80000B00 };
            mParamInfoPrvdr = new LVRtsDprParameterInfoProvider(lFormats);
        }

        /// <summary>
        /// Covers 27 parameter ids, the full range 0x0000 to 0x0018 plus 0x0023 and 0x0024, queried
        /// in a scattered order rather than ascending. Each id is checked with the same pair of
        /// assertions, and the first failing id stops the test.
        /// </summary>
        [TestMethod]
        public void GetParamAddress()
        {
            // GetParamAddress returns object, so the address comes back boxed and its concrete
            // type has to be checked before it can be unboxed.
            object lAddress = mParamInfoPrvdr.GetParamAddress(0x0006);
            // The comparison needs an exact runtime type match. A boxed UInt64, Int32 or any other
            // numeric type fails this assertion even when its value would fit in a UInt32. If the
            // call returns null, GetType throws NullReferenceException, and the test ends with an
            // error instead of this assertion message.
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur reournée n'est pas du bon type.");
            // Unboxing to UInt32 succeeds only because the previous assertion has already
            // confirmed the runtime type; with any other boxed type the cast throws
            // InvalidCastException. The check only rejects zero, so any non-zero address passes,
            // and the addresses are never compared with each other.
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x000A);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x000C);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0003);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0005);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x000B);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x000D);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0018);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0017);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            // The two ids from the upper group, 0x0023 and 0x0024, are checked with the same
            // assertions as the contiguous range.
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0023);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0024);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0009);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0011);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0012);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0013);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0014);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0015);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0016);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x000F);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0010);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x000E);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0008);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0001);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0007);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0004);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0002);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
            // Id 0x0000 is checked last. Its address must also be non-zero, so zero is not
            // accepted as a valid result for any id.
            lAddress = mParamInfoPrvdr.GetParamAddress(0x0000);
            Assert.IsTrue(lAddress.GetType() == Type.GetType("System.UInt32"), "La valeur retournée n'est pas du bon type.");
            Assert.IsTrue((UInt32)lAddress != 0);
        }

        /// <summary>
        /// Queries the same 27 ids as GetParamAddress. This test is weaker: it checks neither the
        /// type nor the value of the size, only that the returned reference exists.
        /// </summary>
        [TestMethod]
        public void GetParamSizeTest()
        {
            // GetParamSize also returns object. Because the result is only compared with null, a
            // size of zero or a value of any type still passes.
            object lSize = mParamInfoPrvdr.GetParamSize(0x0006);
            // Assert.IsNotNull fails on a null return for any of the listed ids, so this test does
            // cover the case where the provider gives no size for an id.
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x000A);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x000C);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0003);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0005);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x000B);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x000D);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0018);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0017);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0023);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0024);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0009);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0011);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0012);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0013);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0014);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0015);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0016);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x000F);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0010);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x000E);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0008);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0001);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0007);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0004);
            Assert.IsNotNull(lSize);
            lSize = mParamInfoPrvdr.GetParamSize(0x0002);
            Assert.IsNotNull(lSize);
            // Like the address test, this ends on id 0x0000, and a failure at any earlier id means
            // the ids after it are never checked in that run.
            lSize = mParamInfoPrvdr.GetParamSize(0x0000);
            Assert.IsNotNull(lSize);
        }
    }
}
