using System;
using SelvoZo;
using Xamarin.Forms;

[assembly: Dependency(typeof(NativePages))]
namespace SelvoZo
{
    /// <summary>
    /// Plays the chosen video in the YouTube app or the browser.
    /// </summary>
    public class NativePages : INativePages
    {
        public void StartAc()
        {
            Device.OpenUri(new Uri("https://www.youtube.com/watch?v=" + Global.selvoZo.VideoID));
        }
    }
}
