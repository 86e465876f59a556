// Stand-in for EnhancedScroller's cell view: base of the project's list cells.
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	public class EnhancedScrollerCellView : MonoBehaviour
	{
		/// <summary>
		/// The row of the data this cell shows; set by the scroller.
		/// </summary>
		public int dataIndex;
	}
}
