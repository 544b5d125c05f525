using System;
using BelraTro.NorraRo;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// One respondent record of a choice data file.
	/// </summary>
	public class CBCRespondent
	{
		public int RespondentNumber;
		public int NumDemographics;
		public double[] Demographics;
		public int NumAttsPerConcept;
		public int NumTasks;
		public ChoiceTaskNoneOption NoneOption;
		public ChoiceTask[] Tasks;

		/// <summary>
		/// Reads the header (respondent number, demographic count, attributes per concept, task
		/// count, None flag), the demographics and the tasks. Malformed data throws with the
		/// respondent number in the message.
		/// </summary>
		public CBCRespondent(TextFileReader filData, bool bConstantSum)
		{
			RespondentNumber = filData.ReadInt32();
			try
			{
				NumDemographics = filData.ReadInt32();
				NumAttsPerConcept = filData.ReadInt32();
				NumTasks = filData.ReadInt32();
				NoneOption = (ChoiceTaskNoneOption)filData.ReadInt32();

				Demographics = new double[NumDemographics];
				for (int i = 0; i < NumDemographics; i++)
					Demographics[i] = filData.ReadDouble();

				Tasks = new ChoiceTask[NumTasks];
				for (int i = 0; i < NumTasks; i++)
					Tasks[i] = new ChoiceTask(filData, NumAttsPerConcept, NoneOption, bConstantSum);
			}
			catch (Exception e)
			{
				throw new FormatException(string.Format("The data of respondent {0} could not be read.  {1}", RespondentNumber, e.Message), e);
			}
		}
	}
}
