// Stand-in for the Rewired input plug-in: ReInput, the entry point to the players.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public static PlayerHelper players { get; } = new PlayerHelper();

        public sealed class PlayerHelper
        {
            readonly Dictionary<int, Player> playersById = new Dictionary<int, Player>();

            internal void Clear()
            {
                playersById.Clear();
            }

            /// <summary>The player with this id, made on first request; the game and the host share it.</summary>
            public Player GetPlayer(int playerId)
            {
                if (!playersById.TryGetValue(playerId, out Player player))
                {
                    player = new Player();
                    playersById[playerId] = player;
                }
                return player;
            }
        }
    }
}
