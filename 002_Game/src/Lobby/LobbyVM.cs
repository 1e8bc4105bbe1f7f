/*
 * Signals the lobby view to move to the table. LobbyService.GoToTable raises a change named
 * GO_TO_TABLE, and the view model fires GoToLobbyTrigger only on a change with that name.
 */
using Framework.Common.Data;
using Framework.Common.Mvvm;
using Framework.Mvvm;
using Framework.Popups.Message;
using Framework.Text;
using Game.Data;
using Game.Multiplayer;
using Game.Popups;
using Game.Server;
using PlayerIOClient;

namespace Game.Lobby
{
    public class LobbyVM : ViewModelService<LobbyModel, LobbyService>
    {
        protected override void OnServiceInitialized()
        {
            SetAction("GoToTable", () =>
            {
                S.GoToTable();
            });
        }

        protected override void SetObservables()
        {
            // Evaluated on each model change; any other change name leaves the trigger false.
            SetTrigger("GoToLobbyTrigger", M?.GetChangedName() == LobbyService.GO_TO_TABLE);
        }
    }

    public class LobbyService : ModelService<LobbyModel>
    {
        public static string GO_TO_TABLE = "GO_TO_TABLE";

        public void GoToTable()
        {
            Model.RaiseChange(GO_TO_TABLE);
        }
    }

    public class LobbyModel : ObservableModel
    {
    }
}
