/*
 * An empty singleton type with no members of its own.
 */
using HutongGames.PlayMaker;

namespace game.UI.Localization
{
    class ServerStatusListener : Singleton<ServerStatusListener>
    {

    }
}
