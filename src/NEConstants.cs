/*
 * Shared string keys that tie code to narrative scripts. They cover the names under which objects
 * sit in a context, name prefixes, the variable fields read and written through Set, Get and
 * bracket tags, and a few value strings. The dictionaries that store these keys match them
 * exactly, so case and spelling must agree with the script text. Several constants share the same
 * text, such as GAME and VALUE_GAME.
 */
using UnityEngine;

public static class NEConstants
{	
	/// <summary>
	/// NEScene registers its per-run NEObject under this name in Start and removes it in Stop, so
	/// [Local.x] resolves only while a scene runs.
	/// </summary>
	public const string LOCAL = "Local";
	public const string THIS = "this";
	
	/// <summary>
	/// GameStatusManager registers itself under this name in the global context, which lets tags
	/// that start with Game reach its variables.
	/// </summary>
	public const string GAME = "Game";
	public const string PLAYER = "Player";
	
	/// <summary>
	/// Prefixes differ from similarly named fields: PREFIX_ROOM is "Room_" while FIELD_ROOM is
	/// "Room".
	/// </summary>
	public const string PREFIX_NPC = "NPC_";
	public const string PREFIX_ROOM = "Room_";
	public const string PREFIX_SCENE = "Scene_";
	public const string PREFIX_DESTINATION = "Destination_";
	public const string PREFIX_EVENT = "Event_";
	
	// NPC, Room & TalkScene
	public const string FIELD_AFFINITY = "affinity";
	public const string FIELD_RADIO = "radio";
	public const string FIELD_MAP = "map";
	
	// Script's concepts
	public const string FIELD_SEND_MESSAGE_RETURN = "sendMessageReturn";
	
	// Template
	public const string FIELD_TAG = "tag";
	public const string FIELD_PROGRESS = "progress";
	public const string FIELD_ID = "id";
	public const string FIELD_GENDER = "gender";
	public const string FIELD_NAME = "name";
	public const string FIELD_SHORT_NAME = "shortName";
	public const string FIELD_IN_SPACE = "inSpace";
	public const string FIELD_STATUS = "status";
	public const string FIELD_NEXT_STATUS = "nextStatus";
	public const string FIELD_DIALOGUE_LABEL = "dialogueLabel";
	
	// Message
	public const string FIELD_MAINTAINED = "maintained";
	
	public const string FIELD_COMPLETION_LEVEL = "completionLevel";
	public const string FIELD_STATE_LEVEL = "stateLevel";
	
	public const string FIELD_ROOM_SLOT_TAG = "roomSlotTag";
	
	/// <summary>
	/// NEScene sets running and done on itself in InitializeFields, Start and Stop.
	/// </summary>
	public const string FIELD_RUNNING = "running";
	public const string FIELD_DONE = "done";
	
	public const string FIELD_ROOM = "Room";
	public const string FIELD_EXPLORE_NPC = "ExploreNPC";
	
	public const string FIELD_DECYPHER_PROGRESS = "DecypherProgress";
	
	/// <summary>
	/// GameStatusManager writes these once per second. Game time stops advancing while paused, and
	/// real time does not.
	/// </summary>
	public const string FIELD_GAMETIME_ELAPSED = "Gametime_elapsed";
	public const string FIELD_REALTIME_ELAPSED = "Realtime_elapsed";
	
	public const string FIELD_BIORONITE = "Bioronite";
	
	public const string FIELD_DISPLAYING = "Displaying";
	
	/// <summary>
	/// Refreshed every frame with UnityEngine.Random.value, a number between 0 and 1.
	/// </summary>
	public const string FIELD_RANDOM = "Random";
	
	public const string FIELD_RADAR_LEVEL = "RadarLevel";
	
	public const string FIELD_LASTBUILTROOM = "LastBuiltRoom";
	/// <summary>
	/// Holds four keys: the first has no number suffix and the others end in 2 to 4. Being arrays,
	/// they are static fields rather than const.
	/// </summary>
	public static string[] FIELD_LASTBUILTROOM_NPC = { "LastBuiltRoomNPC", "LastBuiltRoomNPC2", "LastBuiltRoomNPC3", "LastBuiltRoomNPC4" };
	public const string FIELD_LASTPROGRAMMEDROOM = "LastProgrammedRoom";
	public static string[] FIELD_LASTPROGRAMMEDROOM_NPC = { "LastProgrammedRoomNPC", "LastProgrammedRoomNPC2", "LastProgrammedRoomNPC3", "LastProgrammedRoomNPC4" };
	
	//FIELD FOR Task Management
	
	public const string VALUE_GAME = "Game";
	public const string VALUE_SHIP_DEVELOPMENT = "ShipDevelopment";
	public const string VALUE_SCHEDULE_ARCHITECT = "ScheduleArchitect";
	public const string VALUE_DESTINATION_SELECTION = "DestinationSelection";
	public const string TAG_RECURRENT = "RECURRENT";
	
	public const string FIELD_LAST_EVENT_ID = "LastEventId";
	public const string FIELD_LAST_EVENT_PARAM = "LastEventParam";
	public const string FIELD_LAST_EVENT_PARAM2 = "LastEventParam2";
	
	public const string FIELD_TASK = "Task";
	
	public const string EVENT_TALK = "Talk";
	public const string EVENT_CALL = "Call";
	public const string EVENT_ANSWER = "Answer";
	
	/// <summary>
	/// cr_sendEvent writes both Event and LastEvent, then clears Event two frames later while
	/// LastEvent keeps the value.
	/// </summary>
	public const string FIELD_EVENT = "Event";
	public const string FIELD_LASTEVENT = "LastEvent";
	
	public const string FIELD_MOOD = "mood";
	
	public const string FIELD_ADVERSARY = "Adversary";
	public const string FIELD_SIDEKICK = "Sidekick";

	public const char BRACKET_LEFT_ESCAPE = '{';
	public const char BRACKET_RIGHT_ESCAPE = '}';

	public const string FIELD_CURRENT = "current";
	public const string FIELD_MAX = "max";
	public const string FIELD_COMPLETE = "complete";
	public const string FIELD_ACTIVE = "active";

	public const string FIELD_STORM = "storm";
	public const string FIELD_BEACON_BUG = "beaconBug";
	public const string FIELD_BEACON_SCANNED = "beaconScanned";

	public const string FIELD_TALKS = "talks";
	
	/// <summary>
	/// Same text as the literal that GameStatusManager registers with an empty string in Awake.
	/// </summary>
	public const string FIELD_LASTFIGHT = "lastFight";
	public const string VALUE_WIN = "WIN";
	public const string VALUE_LOSE = "LOSE";
	public const string FIELD_WINNER = "Winner";
	public const string FIELD_LOSER = "Loser";
	/// <summary>
	/// FIELD_PLAYERS[i] equals the FIELD_PLAYERn constant with n = i + 1, which allows indexed
	/// access.
	/// </summary>
	public static string[] FIELD_PLAYERS = { "Player1", "Player2", "Player3", "Player4" };

	public const string FIELD_PLAYER1 = "Player1";
	public const string FIELD_PLAYER2 = "Player2";
	public const string FIELD_PLAYER3 = "Player3";
	public const string FIELD_PLAYER4 = "Player4";
	public const string FIELD_PLAYERCOUNT = "PlayerCount";
}
