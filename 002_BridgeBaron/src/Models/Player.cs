/*
 * Holds a bridge player's name and result records, and gives static helpers for seat numbers.
 * Seats run clockwise as NORTH 0, EAST 1, SOUTH 2, WEST 3, and the trick and bidding helpers
 * depend on that order through (seat - reference + 4) % 4 arithmetic. Seat and room numbers are
 * read from server-side user variables on an Sfs2X User.
 */
using Sfs2X.Entities;
using BridgeBaron.Types;

	namespace BridgeBaron.Models
	{

		public class Player : BaseModel, System.ComponentModel.INotifyPropertyChanged
		{

			public const int NORTH = 0;
			public const int EAST = 1;
			public const int SOUTH = 2;
			public const int WEST = 3;
			public const int NO_PLAYER = 4;

			public const int TOP = 0;
			public const int RIGHT = 1;
			public const int BOTTOM = 2;
			public const int LEFT = 3;

			public const int NORTH_SOUTH = 0;
			public const int EAST_WEST = 1;

			private string userName;
			private Rubbers rubbers;
			private ImPs impsResults;

			public string UserName
			{
				get { return userName; }
				set { userName = value; }
			}

			public Rubbers Rubbers
			{
				get { return rubbers; }
				set { rubbers = value; }
			}

			public ImPs ImPs
			{
				get { return impsResults; }
				set { impsResults = value; }
			}

			#region constructors
			public Player(string Name)
			{
			}

			public Player()
			{
			}
			#endregion constructures 

			#region static methods
			/// <summary>
			/// Seat 10 gives the fixed text "Server", which is not localized. Any other value
			/// outside 0..3 gives an empty string.
			/// </summary>
			public static string playerStr(int p)
			{
				switch (p)
				{
					case NORTH: return BBStrings.GetString("North");
					case EAST: return BBStrings.GetString("East");
					case SOUTH: return BBStrings.GetString("South");
					case WEST: return BBStrings.GetString("West");
					case 10: return "Server";
				}
				return "";
			}

			/// <summary>
			/// A user without an "sid" variable is treated as seat 0, which is the same value as
			/// NORTH.
			/// </summary>
			public static int Seat(User p) { if (p.ContainsVariable("sid")) return p.GetVariable("sid").GetIntValue(); else return 0; }

			public static int Room(User p) { if (p.ContainsVariable("rid")) return p.GetVariable("rid").GetIntValue(); else return 0; }

			public static string playerShortStr(int p)
			{
				switch (p)
				{
					case NORTH: return BBStrings.GetString("N");
					case EAST: return BBStrings.GetString("E");
					case SOUTH: return BBStrings.GetString("S");
					case WEST: return BBStrings.GetString("W");
					default: return "";
				}
			}


			public static string playerShortStrNotLocalized(int p)
			{
				switch (p)
				{
					case NORTH: return "N";
					case EAST: return "E";
					case SOUTH: return "S";
					case WEST: return "W";
					default: return "";
				}
			}

			/// <summary>
			/// Because play is clockwise, one card played means the seat before currentPlayer has
			/// played, and two means the two seats before it. For example, with currentPlayer EAST
			/// and two plays, NORTH and WEST have played. A currentPlayer outside 0..3 gives false.
			/// </summary>
			public static bool playerHadPlayedToTrick(int numberofplays, int player, int currentPlayer)
			{
				if (currentPlayer == player) return false;
				if (numberofplays == 0) return false;
				if (numberofplays == 1)
				{
					switch (currentPlayer)
					{
						case NORTH: return player == WEST;
						case EAST: return player == NORTH;
						case SOUTH: return player == EAST;
						case WEST: return player == SOUTH;
					}
				}

				if (numberofplays == 2)
				{
					switch (currentPlayer)
					{
						case NORTH: return player == WEST || player == SOUTH;
						case EAST: return player == NORTH || player == WEST;
						case SOUTH: return player == EAST || player == NORTH;
						case WEST: return player == SOUTH || player == EAST;
					}
				}
				if (numberofplays == 3) return (player != currentPlayer); ///anyone who is not the currentplayer has played to the trick.
				return false;
			}



			public static int playerPositionToTrick(int leader, int player)
			{
				// The + 4 keeps the left operand non-negative, since C# % keeps the sign. For
				// example, leader WEST (3) and player NORTH (0) gives (0 - 3 + 4) % 4 + 1 = 2.
				return (player - leader + 4) % 4 + 1; //put it in the range 1 .. 4.
			}

			//Can the player even make a call!  Ie. did they pass in an earlier round, or will they pass in the future?
			//This can be used in play as well to determine if a player has a penalty card or whether they can make the call.
			public static bool playerMadeACall(int dealer, int player, int nt)
			{
				// The seat's offset from the dealer is compared with the count nt. For example,
				// dealer EAST (1), player WEST (3) and nt 2 give 2 < 2, which is false.
				return (player - dealer + 4) % 4 < nt;
			}


			public static bool playersArePartners(int p1, int p2)
			{
				// NO_PLAYER or any other value outside 0..3 for p2 gives false.
				if (p2 == NORTH || p2 == SOUTH) return (p1 == NORTH || p1 == SOUTH);
				if (p2 == EAST || p2 == WEST) return (p1 == EAST || p1 == WEST);
				return false;
			}
			#endregion
		}
	}
