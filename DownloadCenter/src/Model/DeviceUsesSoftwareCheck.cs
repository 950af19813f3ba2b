/*
 * Decides, for each software package, whether it applies to the selected device. Each product
 * check returns true only when the device's matching Uses flag is set and the available products
 * include an entry with the expected Name. The device and list references are captured once in the
 * constructor, so later changes to that same list are seen, but checking another device needs a
 * new instance. Calibrator and Diagnostics also require the build share to be reachable, and
 * CheckForFirmware looks only at the device flag. A null device or list gives false rather than an
 * exception.
 */
using System.Collections.Generic;
using System.IO;

namespace DownloadCenter.Model
{
    public class DeviceUsesSoftwareCheck
    {
        /// <summary>
        /// The existence of this network share is used as the test for being on that network.
        /// </summary>
        internal static string BuildPath = "\\\\BUILDSERVER\\Shares\\DownloadCenter";

        private DeviceTest SelectedDevice;
        private List<Products> ProductsAvailable;

        public DeviceUsesSoftwareCheck(List<Products> productsAvailable, DeviceTest device)
        {
            ProductsAvailable = productsAvailable;
            SelectedDevice = device;
        }

        /// <summary>
        /// Evaluated on every read, so each call touches the network. Directory.Exists returns
        /// false both when the path is missing and when it cannot be reached.
        /// </summary>
        private bool IsOnMetrologyNetwork
        {
            get => Directory.Exists(BuildPath);
        }

        /// <summary>
        /// Names are compared exactly and case-sensitively. For example, an "EZSpeed" device with
        /// products "Audit" and "PLS" gives true, while a list holding only "audit", or an empty
        /// list, gives false.
        /// </summary>
        public bool CheckForAudit()
        {
            if (SelectedDevice != null && ProductsAvailable != null)
            {
                if (SelectedDevice.UsesAudit)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "Audit")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// The product string "IOManager" is what must match, whatever the case of the flag's name.
        /// </summary>
        public bool CheckForIOManager()
        {
            if (SelectedDevice != null && ProductsAvailable != null)
            {
                if (SelectedDevice.UsesIOmanager)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "IOManager")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// True for any pod device or "EZSealScanner" when a product named "MyPod" is listed.
        /// </summary>
        public bool CheckForMyPod()
        {
            if (SelectedDevice != null && ProductsAvailable != null)
            {
                if (SelectedDevice.UsesMyPod)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "MyPod")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        public bool CheckForSealScan()
        {
            if (SelectedDevice != null && ProductsAvailable != null)
            {
                if (SelectedDevice.UsesSealScan)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "SealScan")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        public bool CheckForDownloadCenter()
        {
            if (SelectedDevice != null && ProductsAvailable != null)
            {
                if (SelectedDevice.UsesDownloadCenter)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "DownloadCenter")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Because &amp;&amp; short-circuits, the network probe runs only after both null checks
        /// pass. The product sought here is named "Audit".
        /// </summary>
        public bool CheckForCalibrator()
        {
            if (SelectedDevice != null && ProductsAvailable != null && IsOnMetrologyNetwork)
            {
                if (SelectedDevice.UsesCalibrator)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "Audit")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// The device flag and the network probe come before the list check, so the share is probed
        /// only for devices with UsesDiagnostics. A null list after a successful probe still gives
        /// false.
        /// </summary>
        public bool CheckForDiagnostics()
        {
            if (SelectedDevice != null && SelectedDevice.UsesDiagnostics && IsOnMetrologyNetwork)
            {
                if (ProductsAvailable != null)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "CalvoMex.EzDiagnostic")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// An "EZSlam" device sets both UsesEZSlam2 and UsesEZSlamX, so this check and
        /// CheckForEZSlamX can both be true for it.
        /// </summary>
        public bool CheckForEZSlam2()
        {
            if (SelectedDevice != null && SelectedDevice.UsesEZSlam2)
            {
                if (ProductsAvailable != null)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "EZSlam2")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        public bool CheckForEZSlamX()
        {
            if (SelectedDevice != null && SelectedDevice.UsesEZSlamX)
            {
                if (ProductsAvailable != null)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "EZSlamX")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        public bool CheckForEZMatix()
        {
            if (SelectedDevice != null && ProductsAvailable != null)
            {
                if (SelectedDevice.UsesEZMatix)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "EZMatix")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        public bool CheckForEZMotion()
        {
            if (SelectedDevice != null && SelectedDevice.UsesEZMotion)
            {
                if (ProductsAvailable != null)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "EZMotion")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        public bool CheckForEZ3D()
        {
            if (SelectedDevice != null && SelectedDevice.UsesEZ3D)
            {
                if (ProductsAvailable != null)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "EZ3D")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Applies to "SpeedPod" and "EnergyPod" as well as the DoorKit, EZSpeed and EZEnergy
        /// group, since all of them set UsesPLS.
        /// </summary>
        public bool CheckForPLS()
        {
            if (SelectedDevice != null && SelectedDevice.UsesPLS)
            {
                if (ProductsAvailable != null)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "PLS")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// The product name searched for is "DoorKitSDK", not "SDK".
        /// </summary>
        public bool CheckForSDK()
        {
            if (SelectedDevice != null && SelectedDevice.UsesSDK)
            {
                if (ProductsAvailable != null)
                {
                    foreach (Products product in ProductsAvailable)
                    {
                        if (product.Name == "DoorKitSDK")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Ignores the product list and the network. It is true for any device flagged
        /// UsesFirmwareUpdate, such as "SpeedPod", even when the list is null or empty.
        /// </summary>
        public bool CheckForFirmware()
        {
            if(SelectedDevice != null && SelectedDevice.UsesFirmwareUpdate)
            {
                return true;
            }

            return false;
        }
    }
}
