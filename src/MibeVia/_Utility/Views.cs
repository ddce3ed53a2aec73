/*
 * Holds a constructor that takes a player count and stores nothing.
 */
namespace MibeVia._Utility
{
    public class Views
    {
        public Views(int incNumOfPlayers)
        {

        }
    }
    
}
