/*
 * Checks, without starting any process, how a module finds its known instruments by type, and that
 * starting a type no known instrument matches throws an ArgumentException.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Instruments;
using RaltaLia.Instruments.Tests;

namespace RaltaLia.Tests
{
	[TestClass]
	public class LVModuleTest
	{
		private class SomeModule : LVModule
		{
			public SomeModule()
			{
				// An instrument whose assembly was not found, then a real one.
				mKnownInstruments.Add(new KnownInstrumentType(null));
				mKnownInstruments.Add(new KnownInstrumentType(typeof(SomeLVInstrument)));
			}

			protected override void InitializeAcq() { }
			public KnownInstrumentType Find(Type type) { return FindKnownInstrument(type); }
		}

		[TestMethod]
		public void KnownInstrumentIsFoundByItsOwnOrABaseType()
		{
			SomeModule module = new SomeModule();
			Assert.AreEqual(typeof(SomeLVInstrument), module.Find(typeof(SomeLVInstrument)).Type);
			// A broader type also matches, through IsAssignableFrom, and the entry with a null
			// Type is skipped rather than failing.
			Assert.AreEqual("SomeLVInstrument", module.Find(typeof(LVInstrument)).Name);
			Assert.IsNull(module.Find(typeof(string)));
			Assert.IsNull(module.Find(null));
		}

		[TestMethod]
		public void StartingAnUnknownInstrumentThrows()
		{
			// The check comes before any process is started, so this test starts nothing.
			Assert.ThrowsException<ArgumentException>(() => new SomeModule().StartInstrument(typeof(string)));
		}
	}
}
