/*
 * Pins which software each device name turns on in DeviceTest, read by reflection from its Uses
 * properties, and what DeviceUsesSoftwareCheck answers when it has no product list.
 */
using System;
using System.Linq;
using DownloadCenter.Model;
using Xunit;

namespace DownloadCenter.Tests
{
    public class DeviceTests
    {
        [Theory]
        [InlineData("DoorKit", "Audit Diagnostics PLS")]
        [InlineData("EZSpeed", "Audit Diagnostics PLS")]
        [InlineData("EZEnergy", "Audit Diagnostics PLS")]
        [InlineData("SpeedPod", "FirmwareUpdate IOmanager MyPod PLS")]
        [InlineData("ForcePod", "FirmwareUpdate IOmanager MyPod")]
        [InlineData("EZSealScanner", "FirmwareUpdate MyPod SealScan")]
        [InlineData("EZSlam", "EZSlam2 EZSlamX")]
        [InlineData("Unknown", "")]
        public void EachDeviceGroupUsesItsSoftware(string device, string software)
        {
            DeviceTest deviceTest = new DeviceTest(device);

            // Takes every property whose name starts with Uses and whose value is true, strips the
            // prefix and sorts ordinally to match the expected list, so "ForcePod" gives
            // FirmwareUpdate, IOmanager, MyPod.
            var used = typeof(DeviceTest).GetProperties()
                .Where(p => p.Name.StartsWith("Uses") && (bool)p.GetValue(deviceTest))
                .Select(p => p.Name.Substring("Uses".Length))
                .OrderBy(name => name, StringComparer.Ordinal);

            // RemoveEmptyEntries turns "" into an empty array, so an unknown device must turn on
            // nothing.
            Assert.Equal(software.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), used);
        }

        [Fact]
        public void FirmwareFollowsTheDeviceAndProductChecksNeedAProductList()
        {
            // With a null product list, firmware follows the device alone, while the Audit and PLS
            // checks give false for DoorKit even though DoorKit uses both.
            Assert.True(new DeviceUsesSoftwareCheck(null, new DeviceTest("SpeedPod")).CheckForFirmware());
            Assert.False(new DeviceUsesSoftwareCheck(null, new DeviceTest("EZSlam")).CheckForFirmware());

            DeviceUsesSoftwareCheck doorKit = new DeviceUsesSoftwareCheck(null, new DeviceTest("DoorKit"));
            Assert.False(doorKit.CheckForAudit());
            Assert.False(doorKit.CheckForPLS());
        }
    }
}
