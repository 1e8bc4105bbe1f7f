using Framework.Common;
using UnityEngine;

namespace Game.Table
{
	/// <summary>
	/// The table page's parts, found by the table's scripts through the Locator.
	/// </summary>
	public class TableComponents : MonoBehaviour
	{
		public Transform TableElements;
		public Transform SquaredLine;
		public SpriteRenderer Background;
		public SpriteRenderer Ground;

		private void Awake()
		{
			Locator.Register<TableComponents>(this);
		}
	}
}
