namespace BelraTro.BraleRia
{
	/// <summary>
	/// A level of an attribute: its label and its value.
	/// </summary>
	public class AttributeLevel
	{
		public string Label = string.Empty;
		public double Value;

		public AttributeLevel()
		{
		}

		public AttributeLevel(string strLabel, double dValue)
		{
			Label = strLabel;
			Value = dValue;
		}
	}
}
