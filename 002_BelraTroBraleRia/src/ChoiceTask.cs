using BelraTro.NorraRo;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// The None option of a respondent's tasks, as the flag in the data file's header gives it
	/// </summary>
	public enum ChoiceTaskNoneOption
	{	None,				/// 0 No None option
		Present,			/// 1 The last concept of each task is the None concept
		Ignored,			/// 2 Laid out like Present; the analysis ignores None choices
		DualResponse		/// 3 After the choice the respondent says whether they would buy it
	};

	/// <summary>
	/// The answer to the dual response question
	/// </summary>
	public enum DualNoneResponse
	{	WouldBuy,			/// 0 The respondent would buy the chosen concept
		WouldNotBuy			/// 1 The respondent would not buy the chosen concept
	};

	/// <summary>
	/// One task of a respondent: the concepts shown and the responses to them.
	/// </summary>
	public class ChoiceTask
	{
		public int NumConcepts;
		public int NumAttsPerConcept;
		/// <summary>
		/// The level (or value) of each concept [concept, attribute]
		/// </summary>
		public double[,] Concepts;
		/// <summary>
		/// 1 for the chosen concept and 0 for the others (all 0 when the task was not answered),
		/// or the allocations of constant sum data
		/// </summary>
		public double[] Responses;
		public ChoiceTaskNoneOption NoneOption;
		public DualNoneResponse DualResponseChoice;

		public int NumResponses
		{
			get { return Responses.Length; }
		}

		/// <summary>
		/// Reads one task record: the concept count, a row for each concept, then the 1-based
		/// choice (0 = not answered) and, for dual response, the buy answer (2 = would not buy).
		/// In constant sum data each row ends with its allocation instead.
		/// </summary>
		public ChoiceTask(TextFileReader filData, int iAttsPerConcept, ChoiceTaskNoneOption enumNoneOption, bool bConstantSum)
		{
			NumAttsPerConcept = iAttsPerConcept;
			NoneOption = enumNoneOption;
			NumConcepts = filData.ReadInt32();
			Concepts = new double[NumConcepts, NumAttsPerConcept];
			Responses = new double[NumConcepts];

			for (int c = 0; c < NumConcepts; c++)
			{
				for (int a = 0; a < NumAttsPerConcept; a++)
					Concepts[c, a] = filData.ReadDouble();
				if (bConstantSum)
					Responses[c] = filData.ReadDouble();
			}

			if (!bConstantSum)
			{
				int iChoice = filData.ReadInt32();
				if (iChoice != 0)
					Responses[iChoice - 1] = 1;
				if (NoneOption == ChoiceTaskNoneOption.DualResponse)
					DualResponseChoice = (filData.ReadInt32() == 2 ? DualNoneResponse.WouldNotBuy : DualNoneResponse.WouldBuy);
			}
		}
	}
}
