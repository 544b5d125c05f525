// Stand-in for the utility graph library (CoUtilGraphLib), which the host hands to estimation.
// Only the member that this module calls is declared.
namespace CoUtilGraphLib
{
	/// <summary>
	/// The graph that shows the utilities during estimation
	/// </summary>
	public interface IUtilityGraph2
	{
		void		SetParentWindow(int hWnd);
	}
}
