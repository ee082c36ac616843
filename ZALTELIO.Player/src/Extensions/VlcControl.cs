/*
 * Subclasses the WPF VLC control so that any exception thrown while its host window is being
 * destroyed is caught and discarded instead of propagating.
 */
using Vlc.DotNet.Wpf;

namespace ZALTELIO.Player.Extensions
{
    public class VlcControl : Vlc.DotNet.Wpf.VlcControl
    {
        protected override void DestroyWindowCore(System.Runtime.InteropServices.HandleRef hwnd)
        {
            try
            {
                base.DestroyWindowCore(hwnd);
            }
            catch
            {

            }
        }
    }
}
