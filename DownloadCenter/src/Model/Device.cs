/*
 * Holds one device's display data. The constructor stores the name, takes Description from the
 * application resources using that name as the key, and sets CanUpdateFirmware only for the exact
 * name "Window Pod".
 */
using System.ComponentModel;
using System.Text;
using System.Windows.Media.Imaging;

namespace DownloadCenter.Model
{
   public class Device
   {
        public string DeviceName { get; set; }
        public BitmapImage DeviceImage { get; set; }
        public string Description { get; set; }
        public bool CanUpdateFirmware { get; set; }

        public Device(string name)
        {
            DeviceName = name;
            setDescriptionTxt(name);
            if(name == "Window Pod")
            {
                CanUpdateFirmware = true;
            }
        }

        public void setDescriptionTxt(string name)
        {
            string deviceDescription = DownloadCenter.Properties.Resources.ResourceManager.GetString(name);

            // A missing or empty resource leaves Description unchanged, so it stays null when this
            // runs from the constructor.
            if (deviceDescription != null && deviceDescription != "")
            {
                Description = deviceDescription;
            }
        }


   }
}
