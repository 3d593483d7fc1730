/*
 * Contract met by NativePages, whose StartAc opens Global.selvoZo's video.
 */
namespace SelvoZo
{
    public interface INativePages
    {
        void StartAc();
    }
}
