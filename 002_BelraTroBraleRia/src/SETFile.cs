/*
 * Reads estimation settings from a whitespace-separated numeric file into one SETFileInfo. The
 * field initializers in SETFileInfo supply the values for any optional group the file leaves out.
 * SettingsInfo returns that same instance, so it reflects what Read filled in.
 */
namespace BelraTro.BraleRia
{
	/// <summary>
	/// Implements a wrapper to the native SET file structure.
	/// </summary>
	internal class SETFile : ImportFile
	{
		public class SETFileInfo
		{
			public int NumBurnInIterations = 10000;
			public int NumSavedDraws = 1000;
			public int SkipDraw = 10;
			public int SkipLog = 100;
			public bool SaveDraws = false;
			public double TaskWeight = 5.0;
			public bool UseSmartStart = true;
			public int PriorDegreesOfFreedom = 5;
			public double PriorVariance = 2.0;
			public bool EffectsCoding = true;
			public int RandomSeed = 0;
		};

		private SETFileInfo oInfo = new SETFileInfo();

		public SETFileInfo SettingsInfo
		{
			get { return oInfo; }
		}

		public SETFile()
		{}

		public SETFile(string strFileName)
		{
			Open(strFileName);
			Read();
		}

		public void Read()
		{
			try
			{
				// The first five values are required and are read in this order.
				oInfo.NumBurnInIterations = filData.ReadInt32();
				oInfo.NumSavedDraws = filData.ReadInt32();

				oInfo.SkipDraw = filData.ReadInt32();
				oInfo.SkipLog = filData.ReadInt32();
				// A flag is true only when its value is above 0, so 0 and negative values both
				// mean false.
				oInfo.SaveDraws = (filData.ReadInt32() > 0);

				// Optional; when absent the default task weight of 5.0 stays.
				if (filData.PeekToken())
				{
					oInfo.TaskWeight = filData.ReadDouble();
				}

				// If any value follows, all five values of this group are read together.
				if (filData.PeekToken())
				{
					oInfo.UseSmartStart = (filData.ReadInt32() > 0);
					oInfo.PriorDegreesOfFreedom = filData.ReadInt32();
					oInfo.PriorVariance = filData.ReadDouble();
					oInfo.EffectsCoding = (filData.ReadInt32() > 0);
					oInfo.RandomSeed = filData.ReadInt32();
				}
			}
			finally
			{
				Close();
			}
		}
	}
}
