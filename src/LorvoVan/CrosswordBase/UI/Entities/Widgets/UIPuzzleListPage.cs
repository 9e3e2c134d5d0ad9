/*
 * Holds references to a grid and two containers and has no behaviour of its own.
 */
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public class UIPuzzleListPage : MonoBehaviour
	{
		public UIGrid Grid;
		public UIWidget MainContainer;
		public UIWidget ContentContainer;

		void Start ()
		{
		}
	}
}
