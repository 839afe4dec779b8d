namespace RichTextBoxExtended
{
    /// Customized Actions for the Stamp() method of the RichTextBoxEx class
	public enum StampActions
	{
        /// Stamps a Header containing the string "Edited by _user_ on _date_:"
		EditedBy = 1,
        /// Stamps a Header containing the string "_date_:"
		DateTime = 2,
        /// Stamps a Header containing your own Text
		Custom   = 4
	}
}
