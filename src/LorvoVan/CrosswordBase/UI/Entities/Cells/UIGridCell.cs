using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Entities.Cells
{
	/// <summary>
	/// Serves as the base class for any type of UI grid cell implementation, such as a shaded square and a white square.
	/// </summary>
	public abstract class UIGridCell : MonoBehaviour
    {
		/// <summary>
		/// The row at which this grid cell is placed.
		/// </summary>
		public int Row
		{
			get;
			// Only derived types can assign the position; UIWhiteSquareCell does so in Init.
			protected set;
		}

		/// <summary>
		/// The column at which this grid cell is placed.
		/// </summary>
		public int Column
		{
			get;
			protected set;
		}
	}
}
