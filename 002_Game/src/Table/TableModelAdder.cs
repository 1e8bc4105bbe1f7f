using Framework.Common;
using Game.Common.BinaryData;
using Game.Data;
using UnityEngine;

namespace Game.Table
{
	/// <summary>
	/// Puts a dropped model's piece on the table; the drop position is in the ground parent's space.
	/// </summary>
	public class TableModelAdder : MonoBehaviour, IAddModelAtPosition
	{
		[SerializeField] private GameObject _piecePrefab;

		public void AddModel(ModelDataModel model, Vector2 dropPosition)
		{
			TableComponents table = Locator.Get<TableComponents>();
			GameObject piece = Instantiate(_piecePrefab, table.TableElements);
			piece.transform.position = table.Ground.transform.parent.TransformPoint(dropPosition);

			piece.GetComponentInChildren<ElementNameLabel>().Model = new ElementBinaryData()
			{
				name = model.name,
				width = model.width,
				length = model.length,
				userId = Locator.Get<IDataService>().UserData?.id ?? 0,
				rotation = 0,
				wounds = 0
			};
		}
	}
}
