// Stand-in for the firmware update library CalriLix.PACNFirm, which cannot be had.
namespace CalriLix.PACNFirm
{
    public class UpdateCheck
    {
        public bool boot_update;
        public bool boot_differs;
        public bool config_update;
    }
}
