/*
 * Defines an exception type that has only a parameterless constructor and carries no extra data.
 */
using System;

namespace USBTransfer
{
    public class SynchroException : Exception
    {
        public SynchroException()
        {
        }
    }
}
