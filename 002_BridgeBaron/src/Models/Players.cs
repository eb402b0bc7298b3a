/*
 * Keeps players in an observable list; the four-argument constructor adds them in parameter order:
 * north, east, south, west.
 */
using System.Collections.ObjectModel;

namespace BridgeBaron.Models
{
    public class Players : ObservableCollection<Player>
    {
        public Players() { }

        public Players(Player north, Player east, Player south, Player west) {
            this.Add(north);
            this.Add(east);
            this.Add(south);
            this.Add(west);
        }
    }

}
