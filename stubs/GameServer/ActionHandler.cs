// Part of the game-server stand-in: the base of the command handlers.
namespace GameServer
{
    /// <summary>
    /// Base of the handlers in Actions/: one class per client *Action class, named exactly like it
    /// (e.g. PlayerAction), with one public method per command it serves, named exactly like the
    /// command and shaped <c>public object[] command(Request request)</c>. The method reads its
    /// parameters from the request, reads or changes <see cref="Request.State"/>, and returns the
    /// objects to answer with (typed trees, see <see cref="Obj"/>), or throws a
    /// <see cref="GameException"/> with an exception key. A new instance serves each request.
    /// </summary>
    public abstract class ActionHandler
    {
    }
}
