/*
 * Turns a device name into boolean flags, one for each software package the device works with. The
 * constructor stores the name and runs SetUsesSoftwareList at once, so a new instance already has
 * its flags set. DeviceUsesSoftwareCheck reads these flags to decide which products apply.
 */
using System.ComponentModel;

namespace DownloadCenter.Model
{
   public class DeviceTest
   {
        public string DeviceName { get; set; }
        public string Description { get; set; }
        public bool UsesAudit { get; set; }
        public bool UsesPLS { get; set; }
        /// <summary>
        /// SetUsesSoftwareList never sets UsesSDK, UsesEZMatix, UsesCalibrator or
        /// UsesDownloadCenter, so they stay false unless assigned from outside.
        /// </summary>
        public bool UsesSDK { get; set; }
        public bool UsesEZ3D { get; set; }
        public bool UsesEZSlam2 { get; set; }
        public bool UsesEZSlamX { get; set; }
        public bool UsesEZMotion { get; set; }
        public bool UsesEZMatix { get; set; }
        public bool UsesCalibrator { get; set; }
        public bool UsesDiagnostics { get; set; }
        public bool UsesDownloadCenter { get; set; }
        public bool UsesIOmanager { get; set; }
        public bool UsesMyPod { get; set; }
        public bool UsesSealScan { get; set; }
        public bool UsesFirmwareUpdate { get; set; }

        public DeviceTest(string name)
        {
            DeviceName = name;
            SetUsesSoftwareList();
        }

        /// <summary>
        /// Only sets flags to true and never clears them, so calling it again after changing
        /// DeviceName adds the new device's flags to the old ones. Matching is exact and
        /// case-sensitive: "EZSpeed" gets Audit, PLS and Diagnostics, while "ezspeed" falls to
        /// default.
        /// </summary>
        public void SetUsesSoftwareList()
        {
            switch (DeviceName)
            {
                // These three names fall through to one shared set of flags.
                case "DoorKit":
                case "EZSpeed":
                case "EZEnergy":
                    UsesAudit = true;
                    UsesPLS = true;
                    UsesDiagnostics=true;
                    break;
                case "EZ3D":
                    UsesEZ3D = true;
                    break;
                case "EZSlam":
                    UsesEZSlam2 = true;
                    UsesEZSlamX = true;
                    break;
                case "EZPressure":
                    UsesAudit = true;
                    UsesDiagnostics=true;
                    break;
                case "EZMotion":
                    UsesEZMotion = true;
                    UsesIOmanager = true;
                    break;
                // Every pod case and EZSealScanner set MyPod and FirmwareUpdate. Only
                // EZSealScanner skips IOmanager and adds SealScan.
                case "SpeedPod":
                    UsesPLS = true;
                    UsesMyPod = true;
                    UsesIOmanager = true;
                    UsesFirmwareUpdate = true;
                    break;
                case "ForcePod":
                    UsesMyPod = true;
                    UsesIOmanager = true;
                    UsesFirmwareUpdate = true;
                    break;
                case "PressurePod":
                    UsesMyPod = true;
                    UsesIOmanager = true;
                    UsesFirmwareUpdate = true;
                    break;
                case "SensorPod":
                    UsesMyPod = true;
                    UsesIOmanager = true;
                    UsesFirmwareUpdate = true;
                    break;
                case "EnergyPod":
                    UsesPLS = true;
                    UsesMyPod = true;
                    UsesIOmanager = true;
                    UsesFirmwareUpdate = true;
                    break;
                case "EZSealScanner":
                    UsesSealScan = true;
                    UsesMyPod = true;
                    UsesFirmwareUpdate = true;
                    break;
                // Unknown names, including null, leave every flag false.
                default:
                    break;
            }


        }  
    }
}
