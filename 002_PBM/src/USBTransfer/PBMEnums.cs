/*
 * Result and operation codes, numbered from OK as 1, and the bitstream variants.
 */
namespace USBTransfer
{
	#region PBM enums
	public enum MSG
	{
			OK=1,
			JUMPER_ERROR,
			SECTOR_SA_ERROR,
			ERASE_OP,
			READ_OP,
			WRITE_OP,
			WRITE_SWAP_OP

	};

	public enum BitstreamVariant
	{
			DEFAULT=0,
			USER,
			ALTERNATIVE
	};

	#endregion
}
