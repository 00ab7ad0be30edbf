/*
 * Holds three public integer fields, set by the constructor to 1, 2 and 3.
 */
namespace USBTransfer
{
    public class Sector
    {
        public int number;
        public int sa;
        public int ea;

        public Sector()
        {
            number = 1;
            sa = 2;
            ea = 3;
        }
    }
}
