/*
 * One-method contract for adding a model at a 2D drop position.
 */
using Game.Data;
using UnityEngine;
namespace Game.Table
{
	public interface IAddModelAtPosition
	{
		void AddModel(ModelDataModel model, Vector2 dropPosition);
	}
}
