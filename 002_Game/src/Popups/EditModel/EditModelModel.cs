/*
 * Holds a model-editing popup's state: the model being edited, whether editing is allowed, its
 * category, the inventory pieces and an undo/redo history.
 */
using Framework.Common.Commands;
using Framework.Common.Mvvm;
using Game.Data;

namespace Game.Popups.EditModel
{
    public class EditModelModel : ObservableModel
    {
        #region Properties
        public ModelDataModel EditingModel { get; set; }
        public bool IsEditable { get; set; }
        public Category Category { get; set; }
        public ModelPieceDataModel[] InventoryModelPieces { get; set; }
        /// <summary>
        /// Created with each instance and get-only, so the undo/redo history can't be swapped out
        /// and lasts as long as this object.
        /// </summary>
        public CommandsManager UndoRedoManager { get; } = new CommandsManager();
        #endregion
    }
}
