/*
 * Keeps one address as its real value and converts it on set and get between the real range and
 * the user range, which is shifted by userRangeOffset.
 */
namespace USBTransfer
{
	/// <summary>
	/// Summary description for FlashAddress.
	/// </summary>
	public class FlashAddress
	{
		private int realValue;
		private int userRangeOffset;
		
		public FlashAddress(int newValue, bool inRealRange, int userRangeOffset)
		{
			this.userRangeOffset = userRangeOffset;
			this.setValue(newValue, inRealRange);
		}

		public void setValue(int newValue, bool inRealRange)
		{
			// With an offset of 100, setValue(5, false) stores 105 and getValue(false) returns 5.
			this.realValue = (inRealRange) ? (newValue) : (newValue + userRangeOffset);
		}

		public int getValue(bool inRealRange)
		{
			return (inRealRange) ? (realValue) : (realValue - userRangeOffset);
		}
	}
}
