/*
 * Empty filler tile whose main container is resized to match a grid cell.
 */
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public class UIThumbnailPlaceholder : MonoBehaviour
	{
		public UIWidget MainContainer;
	}
}
