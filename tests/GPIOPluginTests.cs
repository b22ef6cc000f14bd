using System;
using System.Collections.Generic;
using Engine.Extensibility.GPIO;
using GPIO.Adlink;
using Xunit;

namespace SyvoRix.Tests
{
    /// <summary>
    /// The GPIO plug-in (005) on the PCI-7230 card stand-in: input lines set on the card reach
    /// the device plug-in's listeners, output lines it sets are written to the card.
    /// </summary>
    public class GPIOPluginTests
    {
        static IGPIODevice NewDevice() =>
            (IGPIODevice)Activator.CreateInstance(typeof(PCI7230).Assembly.GetType("GPIO.Adlink.AdlinkGPIOPlugin"));

        [Fact]
        public void EveryOpenDeviceHearsTheInputLinesThatChangeOnTheCard()
        {
            IGPIODevice first = NewDevice(), second = NewDevice();
            try
            {
                var heard = new List<string>();
                first.InputStateChanged += (d, no, on) => heard.Add("first " + no + " " + on);
                second.InputStateChanged += (d, no, on) => heard.Add("second " + no + " " + on);

                PCI7230.Opened.Input = 0x0005;
                PCI7230.Opened.Input = 0x0004;

                Assert.Equal(new[] { "first 1 True", "first 3 True", "second 1 True", "second 3 True", "first 1 False", "second 1 False" }, heard);
                Assert.Equal(4, second.GetInState(3));
            }
            finally
            {
                first.Dispose();
                second.Dispose();
            }
            Assert.Null(PCI7230.Opened);
        }

        [Fact]
        public void OutputLinesSetByTheDeviceAreWrittenToTheCardKeepingTheOthers()
        {
            IGPIODevice device = NewDevice();
            try
            {
                device.SetOutState(3, true);
                device.SetOutState(1, true);
                device.SetOutState(3, false);

                Assert.Equal(0x0001, PCI7230.Opened.Output);
            }
            finally
            {
                device.Dispose();
            }
        }
    }
}
