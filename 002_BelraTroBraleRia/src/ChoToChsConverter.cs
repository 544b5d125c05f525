/*
 * Converts a choice data file into a text file with the same respondents and tasks, one block per
 * respondent. Each concept's response can optionally come from a separate delimited response file
 * instead of the choice file. Convert reads the source through ChoiceDataFile and loads the
 * response file through ConstantSumResponses.ReadSumData. It reports errors by returning false,
 * with a message in strResults when one is known.
 */
using System;
using System.IO;
using System.Collections;

namespace BelraTro.BraleRia
{
	public class ChoToChsConverter
	{
		private ChoToChsConverter()
		{
		}

		/// <summary>
		/// Returns true on success. An empty strResponseFile keeps the responses stored in the
		/// choice file; otherwise achDelimiters splits the response file's lines.
		/// </summary>
		public static bool Convert(string strChs, string strCho, string strResponseFile, 
			char[] achDelimiters, ref string strResults)
		{
			bool bResult = true;

			ChoiceDataFile dFileCho = new ChoiceDataFile(strCho);
			StreamWriter dFileChs = new StreamWriter(strChs, false);

			try
			{
				dFileCho.Read();

				string strMessage = string.Empty;
				ConstantSumResponses dConstSumResps = null;
				if (strResponseFile != string.Empty)
				{
					// On failure ReadSumData returns null and leaves its message in strMessage.
					dConstSumResps = ConstantSumResponses.ReadSumData(strResponseFile, achDelimiters, ref strMessage);
					if (dConstSumResps == null)
					{
						strResults = strMessage;
						// Throwing here jumps to the general catch, which returns false but keeps
						// the message just set.
						throw new Exception();
					}
				}

				foreach (CBCRespondent dResp in dFileCho.Respondents)
				{

					// A none option is written as 1 and an absent one as 0; a respondent-level
					// dual response stops the whole conversion.
					int iNoneOption = 0;
					if (dResp.NoneOption == ChoiceTaskNoneOption.Present)
						iNoneOption = 1;
					else if (dResp.NoneOption == ChoiceTaskNoneOption.DualResponse)
					{
						strResults = "Using a dual response none option is not compatible with chip allocation.  Conversion cannot continue;";
						throw new Exception();
					}

					// Header line: respondent number, demographic count, attributes per concept,
					// task count and the none flag, ended with "\n" on every platform.
					dFileChs.Write("{0} {1} {2} {3} {4}\n", dResp.RespondentNumber,
						dResp.NumDemographics, dResp.NumAttsPerConcept, dResp.NumTasks, iNoneOption);

					if (dResp.NumDemographics > 0)
					{
						foreach (double dItem in dResp.Demographics)
						{
							double dValue = dItem;
							dFileChs.Write("{0} ", dValue);
						}
						dFileChs.Write("\n");
					}

					// Counts concepts across all tasks of this respondent, so a response file row
					// lists one value per concept in task order: two tasks of three concepts use
					// indexes 0 to 5.
					int iTaskID = 0;
					foreach (ChoiceTask dCTask in dResp.Tasks)
					{
						dFileChs.Write("{0}\n", dCTask.NumConcepts);

						for (int c=0; c < dCTask.NumConcepts; c++)
						{
							for (int a=0; a < dCTask.NumAttsPerConcept; a++)
								dFileChs.Write("{0} ", dCTask.Concepts[c, a].ToString());
							if (dConstSumResps == null)
								dFileChs.Write("{0}\n", dCTask.Responses[c]);
							else
								dFileChs.Write("{0}\n", dConstSumResps[dResp.RespondentNumber, iTaskID++]);
						}

						// For a task with a dual-response none, the first chosen concept is
						// written again with 1 (0 for would-not-buy), followed by an all-zero row
						// carrying the opposite value.
						if (dCTask.NoneOption == ChoiceTaskNoneOption.DualResponse)
						{
							for (int r=0; r < dCTask.NumResponses; r++)
							{
								if (dCTask.Responses[r] != 0) // one of the concepts has been chosen
								{
									for (int a=0; a < dCTask.NumAttsPerConcept; a++)
										dFileChs.Write("{0} ", dCTask.Concepts[r, a].ToString());
									dFileChs.Write("{0}\n", (dCTask.DualResponseChoice == DualNoneResponse.WouldNotBuy ? 0 : 1));

									for (int a=0; a < dCTask.NumAttsPerConcept; a++)
										dFileChs.Write("0 ");
									dFileChs.Write("{0}\n", (dCTask.DualResponseChoice == DualNoneResponse.WouldNotBuy ? 1 : 0));
									break;
								}
							}
						}
					}
				}

			}
			catch (ArgumentException eException)
			{
				// ArgumentException comes from the response indexer when a respondent or value is
				// missing, and its message is returned.
				strResults = eException.Message;
				bResult = false;
			}
			catch (Exception)
			{
				bResult = false;
			}
			finally
			{
				// Both files are closed whether or not an error occurred.
				if (dFileCho != null)
					dFileCho.Close();
				if (dFileChs != null)
					dFileChs.Close();
			}

			return bResult;
		}
	}

	/// <summary>
	/// Holds response-file values per respondent number. The first value on each line is the key,
	/// and the rest are the values the indexer returns, in line order.
	/// </summary>
	internal class ConstantSumResponses
	{
		private Hashtable hashRespondents = new Hashtable();

		private ConstantSumResponses()
		{ }

		public double this[int iRespNum, int iIdx]
		{
			get
			{
				ArrayList dRespList = (ArrayList)hashRespondents[iRespNum];
				if (dRespList == null)
					throw new ArgumentException(string.Format("The respondent ({0}) was not found in the response file.", iRespNum));
				// The message gives a one-based value number, so iIdx 4 is reported as #5.
				if (iIdx >= dRespList.Count)
					throw new ArgumentException(string.Format("Respondent {0} is missing a value (#{1}) in the response file.  Please check the file to make sure it is complete.", iRespNum, iIdx + 1));
				return (double)dRespList[iIdx];
			}
		}

		public static ConstantSumResponses ReadSumData(string strFile, char[] achDelimiters, ref string strResults)
		{
			ConstantSumResponses dConstSumResps = new ConstantSumResponses();

			StreamReader dFileTxt = null;
			try
			{
				dFileTxt = new StreamReader(strFile, true);
				string strLine = dFileTxt.ReadLine();
				while (strLine != null)
				{
					if (strLine.Trim().Length > 0)
					{
						ArrayList dResponses = new ArrayList();
						// Empty parts from adjacent delimiters are dropped below, so repeated
						// delimiters act as one.
						string[] astrLineParts = strLine.Split(achDelimiters);
						foreach (string strValue in astrLineParts)
						{
							if ((strValue != null) && (strValue.Trim() != null) && (strValue.Trim().Length > 0))
								dResponses.Add(double.Parse(strValue));
						}
						if (dResponses.Count > 0)
						{
							// The respondent number is parsed as a double and then converted, so a
							// field of "12" becomes key 12.
							int iRespNum = System.Convert.ToInt32(dResponses[0]);
							dResponses.RemoveAt(0);  // remove the respondent number since it is used as the key
							// A duplicate respondent number aborts the whole read.
							if (dConstSumResps.hashRespondents.ContainsKey(iRespNum))
								throw new ArgumentException(string.Format("At least two respondents have the same respondent number ({0}).  Please correct this before continuing.", iRespNum));
							dConstSumResps.hashRespondents.Add(iRespNum, dResponses);
						}
					}
					strLine = dFileTxt.ReadLine();
				}
			}
			catch (ArgumentException eException)
			{
				strResults = eException.Message;
				dConstSumResps = null;
			}
			catch (FormatException)
			{
				// The line is estimated from the number of respondents stored so far, so blank
				// lines before the error are not counted.
				strResults = string.Format("An invalid symbol or delimiter was found in the response file at or near line {0}.", dConstSumResps.hashRespondents.Count + 1);
				dConstSumResps = null;
			}
			catch (Exception)
			{
				strResults = "An unknown error has occurred.";
				dConstSumResps = null;
			}

			if (dFileTxt != null)
				dFileTxt.Close();

			// Null on any failure, with a message in strResults.
			return dConstSumResps;
		}

	}

}
