/*
 * Shared static state with no instance: GAME_TYPE and MULTIPLAYER_TYPE hold single and QuickMatch,
 * their enums' first members, until code assigns them, and CallBacks names the state strings.
 */
using UnityEngine;

/// <summary>
/// The kind of game being played and the matchmaking states that PhotonConnectionManager reports.
/// </summary>
public static class CentralVariables
{
	public enum gType
	{
		single,
		multi
	}

	public enum MP_TYPE
	{
		QuickMatch
	}

	public static gType GAME_TYPE;
	public static MP_TYPE MULTIPLAYER_TYPE;

	public static class CallBacks
	{
		public const string Connecting = "Connecting";
		public const string WaitingForRoom = "WaitingForRoom";
		public const string RoomJoined = "RoomJoined";
		public const string OpponentFound = "OpponentFound";
		public const string Disconnected = "Disconnected";
		public const string NetworkIssue = "NetworkIssue";
		public const string OpponentDisconneted = "OpponentDisconnected";
		public const string BotFound = "BotFound";

		/// <summary>
		/// Null until something assigns it, so it matches none of the constants at first.
		/// </summary>
		public static string CurrentState;
	}
}
