using System.Xml.Serialization;

namespace BelraTro.BraleRia
{
	/// <remarks>The variable in the filter is a one based index to study variables.</remarks>
	public class RespondentFilter
	{
		/// <summary>
		/// Variable is one-based, as the class remark states. Files read with QALFile pass the
		/// number as written.
		/// </summary>
		public int Variable;
		public RespondentFilterComparator Comparator;
		public double CompareValue;

        public RespondentFilter()
        {
        }

		public RespondentFilter(int iVariable, RespondentFilterComparator enumComparator, double dCompareValue)
		{
			Variable = iVariable;
			Comparator = enumComparator;
			CompareValue = dCompareValue;
		}
	}
}
