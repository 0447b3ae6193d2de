using Microsoft.VisualStudio.TestTools.UnitTesting;
namespace UsbDevices.Tests { [TestClass] public class Probe { [TestMethod] public void T() { Assert.AreEqual(6, new FtdiUsbDll.Chirp.ChirpCommandFactory().RefreshScope().Length); } } }
