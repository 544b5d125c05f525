using System.Collections;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// The respondents of a choice data file, in file order.
	/// </summary>
	public class CBCRespondentCollection : CollectionBase
	{
		public CBCRespondent this[int iIdx]
		{
			get { return (CBCRespondent)List[iIdx]; }
		}

		public int Add(CBCRespondent oRespondent)
		{
			return List.Add(oRespondent);
		}
	}
}
