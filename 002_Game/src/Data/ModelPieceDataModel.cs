/*
 * Serializable record that declares no fields.
 */
using System;

namespace Game.Data
{
    [Serializable]
    public class ModelPieceDataModel
    {
    }
}
