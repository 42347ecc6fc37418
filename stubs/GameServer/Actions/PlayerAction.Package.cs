// Part of the game-server stand-in: the warehouse command of the client's PlayerAction.
namespace GameServer
{
    public partial class PlayerAction
    {
        /// <summary>viewPlayerPackage: the player, with its warehouse (parts, soul stones, materials).</summary>
        public object[] viewPlayerPackage(Request request)
        {
            Armory.Derive(request.State, request.Player);
            return new object[] { request.Player };
        }
    }
}
