/*
 * Event data carrying one Products instance, set by the constructor.
 */
using System;

namespace DownloadCenter.Model
{
    public class StartingAppSelectEventArgs : EventArgs
    {
        public Products Product;

        public StartingAppSelectEventArgs(Products products)
        {
            Product = products;
        }
    }
}
