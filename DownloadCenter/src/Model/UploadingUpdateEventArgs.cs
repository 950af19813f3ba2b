/*
 * Event data holding a percentage, the amount uploaded so far and the total byte count, copied as
 * given into public fields.
 */
using System;

namespace DownloadCenter.Model
{
    public class UploadingUpdateEventArgs : EventArgs
    {
       public double PercentageOfTotal;
       public double CurrentlyUploaded;
       public double TotalBytes;

        public UploadingUpdateEventArgs(double percentage, double currentlyUploaded, double totalBytes)
        {
            PercentageOfTotal = percentage;
            CurrentlyUploaded = currentlyUploaded;
            TotalBytes = totalBytes;
        }
    }
}
