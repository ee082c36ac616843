/*
 * Event arguments carrying one settable DirectoryInfo that handlers can assign.
 */
using System;
using System.IO;

namespace ZALTELIO.Player.Extensions
{
    public sealed class VlcLibDirectoryNeededEventArgs : EventArgs
    {
        public DirectoryInfo VlcLibDirectory { get; set; }
        public VlcLibDirectoryNeededEventArgs() { }
    }
}
