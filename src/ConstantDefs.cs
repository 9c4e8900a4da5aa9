/*
 * Holds the game's shared strings, ids and tuning numbers in one class, with a few nested types,
 * so scenes, managers and save code name animations, tags, events, sounds, pooled objects,
 * properties, statistics and files the same way. Most members are const, and the compiler copies
 * their values into every use. The static fields and arrays are read at runtime, and unless
 * readonly they can be reassigned. SOUND_GAME_THEME is a plain static field that is set at
 * runtime, and _SOUNDS.GAME_THEME reads its current value.
 */
using System;
using UnityEngine;

public class ConstantDefs
{
    public const string _SCROLLING_MANAGER = "ScrollingManager";
    public const string _SCENE_MANAGER = "SceneManager";
    public const string _GAMEZONE_MANAGER = "GameZoneManager";
    public const string _SOUND_MANAGER = "SoundManager";
	
    public const string _COUNTDOWN_COMPONENT = "Countdown";
	public const string _SUPERANIM_COMPONENT = "SuperAnimation";
    
    /// <summary>
    /// Animation state names. Capitalisation varies between values ("Bat_Idle" but "Bird_idle"),
    /// and C# string equality is case-sensitive, so copy a value exactly when it is reused or
    /// extended.
    /// </summary>
    public const string ANM_IDLE = "Idle";
    public const string ANM_RUNNING = "Running";
    public const string ANM_JUMPING_ASCENDING = "Jumping_asc";
    public const string ANM_JUMPING_DESCENDING = "Jumping_dsc";
    public const string ANM_JUMPING_IMPULSE = "Jumping_impulse";
    public const string ANM_JETPACKING = "Jetpacking";
    public const string ANM_JETPACKING_OFF = "Jetpacking_Off";
    public const string ANM_FIRE = "Fire";
	public const string ANM_BURST = "Burst";
    public const string ANM_SHOT_FROM_LEFT = "Shot_left";
    public const string ANM_SHOT = "Shot";
    public const string ANM_SHOT_FROM_RIGHT = "Shot_right";
    public const string ANM_DEAD_LEFT_FROM_GROUND = "Dead_left_fromground";
    public const string ANM_DEAD_LEFT_FROM_AIR = "Dead_left_air";
    public const string ANM_DEAD_LEFT_TO_GROUND = "Dead_left_toground";
    public const string ANM_DEAD_RIGHT_FROM_GROUND = "Dead_right_fromground";
    public const string ANM_DEAD_RIGHT_FROM_AIR = "Dead_right_air";
    public const string ANM_DEAD_RIGHT_TO_GROUND = "Dead_right_toground";
    public const string ANM_MELEE = "Melee";
    public const string ANM_MINE_READY = "Mine_ready";
    public const string ANM_MINE_GO = "Mine_go";
    public const string ANM_COUNTER = "Counter";
    public const string ANM_VICTORY = "Victory";
    public const string ANM_DEAD = "Dead";
    public const string ANM_TALKING = "Talking";
	public const string ANM_DOOR_CLOSING = "Door_closing";
	public const string ANM_DOOR_OPENING = "Door_opening";
	public const string ANM_BIRD_FLY = "Bird_fly";
	public const string ANM_BIRD_IDLE = "Bird_idle";
	public const string ANM_BAT_IDLE = "Bat_Idle";
	/// <summary>
	/// ANM_BAT_FLY holds the string "Bat_Run", so look this animation up by that value, not by the
	/// field name.
	/// </summary>
	public const string ANM_BAT_FLY = "Bat_Run";
	public const string ANM_BAT_BITE = "Bat_Bite";
	/// <summary>
	/// Compile-time aliases equal to ANM_IDLE, ANM_SHOT_FROM_RIGHT and ANM_VICTORY, so a change to
	/// any of those carries over here.
	/// </summary>
	public const string ANIM_PLAYER_IDLE = ANM_IDLE;
	public const string ANIM_PLAYER_SHOT_RIGHT = ANM_SHOT_FROM_RIGHT;
	public const string ANIM_PLAYER_VICTORY = ANM_VICTORY;
	
	public const int BITE = 77;
    
    /// <summary>
    /// Tag strings. For Unity to match a tag, the tag must also exist in the project's tag list
    /// with exactly this spelling.
    /// </summary>
    public const string TAG_BREAKABLE = "Breakable";
    public const string TAG_PLAYER = "Player";
    public const string TAG_TILEMAP = "Tilemap";
    public const string TAG_CRATE = "Crate";
	public const string TAG_DECAL = "Decal";
	public const string TAG_BIRD = "Bird";
	public const string TAG_EXPLOSION = "Explosion";
	public const string TAG_SCROLLABLE = "Scrollable";
	
	/// <summary>
	/// Event ids are not unique across groups: 0 is EVENT_BULLET_OUT, EVENT_DOOR_CLOSED and
	/// EVENT_START_DIALOG_ENDLINE, and 1 is shared in the same way, so a number alone cannot tell
	/// these events apart.
	/// </summary>
	public const int EVENT_BULLET_OUT = 0;
    public const int EVENT_SHELL_OUT = 1;
    public const int EVENT_COUNTER_BEFORE = 32;
    public const int EVENT_COUNTER = 33;
    public const int EVENT_COUNTER_AFTER = 34;
    public const int EVENT_MELEE_START = 65;
    public const int EVENT_MELEE_HIT = 66;
    public const int EVENT_DESTROY = 99;
    public const int EVENT_DESTROY_NO_POOLED = 100;
    public const int EVENT_VICTORY = 74;
    public const int EVENT_DOOR_CLOSED = 0;
    public const int EVENT_DOOR_OPENED = 1;
    public const int EVENT_START_DIALOG_ENDLINE = 0;
    public const int EVENT_START_DIALOG_END = 1;
    public const int EVENT_START_DIALOG = 10;
    public const int EVENT_CLIMAX_DIALOG = 11;
    public const int EVENT_CLIMAX_DIALOG_END = 2;
    public const int EVENT_END_DIALOG = 12;
    public const int EVENT_END_DIALOG_END = 3;
	/// <summary>
	/// Nested alias that gives EVENT_VICTORY (74) a second name; being const, it always equals
	/// EVENT_VICTORY.
	/// </summary>
	public static class _EVENTS_ANIM_SPRITE { public const int VICTORY_INT = EVENT_VICTORY; }
	
    /// <summary>
    /// Sound ids do not follow declaration order (SOUND_MENUMOVE is 41, SOUND_THEME_ROOFTOPS is
    /// 21), and 16 is not used by any constant here, so check the values already taken before
    /// choosing one for a new sound.
    /// </summary>
    public const int SOUND_SHOTGUN_FIRE = 0;
    public const int SOUND_SHOTGUN_RELOAD = 1;
    public const int SOUND_JETPACK = 2;
    public const int SOUND_EXPLOSION = 3;
    public const int SOUND_FLASH = 4;
    public const int SOUND_LANDING = 5;
    public const int SOUND_CRATE1 = 6;
    public const int SOUND_CRATE2 = 7;
    public const int SOUND_HIT = 8;
    public const int SOUND_MELEE = 9;
    public const int SOUND_MELEEHIT = 10;
    public const int SOUND_JUMP = 11;
    public const int SOUND_SUPERCHARGE = 12;
    public const int SOUND_PICKUP = 13;
    public const int SOUND_GROUNDHIT = 14;
    public const int SOUND_THROW = 15;
	/// <summary>
	/// Shares the value 41 with SOUND_CLICK, so both names refer to the same sound id.
	/// </summary>
	public const int SOUND_MENUMOVE = 41;
    public const int SOUND_MENUSELECT = 17;
    public const int SOUND_STARTING = 18;
    public const int SOUND_TITLE_THEME = 19;
    public const int SOUND_MENU_THEME = 20;
	public const int SOUND_CANCEL = 22;
    public const int SOUND_CANCEL2 = 23;
    public const int SOUND_DEATH = 24;
    public const int SOUND_SUPER = 25;
    public const int SOUND_VICTORY = 26;
    public const int SOUND_HITFAIL = 27;
    public const int SOUND_ZOMBIE = 28;
    public const int SOUND_ELECTROCUTE = 29;
	public const int SOUND_RAIN = 30;
	public const int SOUND_THUNDER1 = 31;
	public const int SOUND_THUNDER2 = 32;
	public const int SOUND_TRAIN =33;
	public const int SOUND_ALERT =34;
	public const int SOUND_SWITCH =35;
	public const int SOUND_COIN =36;
	public const int SOUND_POWERUP =37;
	public const int SOUND_TELEPORT =38;
	public const int SOUND_CLICK =41;
	public const int SOUND_STORYTHEME = 42;
	public const int SOUND_HITBIG = 43;
	public const int SOUND_HITGIRL = 44;
	public const int SOUND_JUMPBIG = 45;
	public const int SOUND_JUMPGIRL = 46;
	public const int SOUND_JUMPMEDIUM = 47;
	public const int SOUND_DEATHBIG = 48;
	public const int SOUND_DEATHMEDIUM = 49;
	public const int SOUND_DEATHGIRL = 50;
	public const int SOUND_HITMEDIUM = 51;
	/// <summary>
	/// Level theme ids. SOUND_LEVEL_THEMES lists them in the order rooftops 21, lab 39, cemetery
	/// 40, bank 52, train 53, boss 54, air 56, depot 57.
	/// </summary>
	public const int SOUND_THEME_ROOFTOPS = 21;
	public const int SOUND_THEME_LAB = 39;
    public const int SOUND_THEME_CEMETERY=40;
	public const int SOUND_THEME_BANK = 52;
	public const int SOUND_THEME_TRAIN = 53;
	public const int SOUND_THEME_BOSS = 54;
	public const int SOUND_THEME_AIR = 56;
	public const int SOUND_THEME_DEPOT = 57;
	public const int SOUND_SUDDENDEATH_THEME = 59;
	public const int SOUND_WOOSH = 58;
	public const int SOUND_TIMER = 55;
	public const int SOUND_TYPE = 60;
	public const int SOUND_BURST = 61;
	public const int SOUND_PERFECTBLOCK = 62;
	public const int SOUND_PAUSE_JINGLE = 63;
	public const int SOUND_STORY_BELLS = 64;
	public const int SOUND_TIMP_FIGHT = 65;
	public const int SOUND_ADD_CHARACTER = 66;
	public const int SOUND_SUPER_HIT = 67;
	public const int SOUND_WALK_METALISH = 68;

	/// <summary>
	/// Sound ids under the names PlayerManager casts to int. A class rather than an enum because
	/// GAME_THEME follows SOUND_GAME_THEME, which is set at runtime.
	/// </summary>
	public static class _SOUNDS
	{
		/// <summary>
		/// Each entry copies the named SOUND_ constant at compile time; for example PAUSE_SLIDER is
		/// 41 and POWERDOWN is 25.
		/// </summary>
		public const int COUNTDOWN = SOUND_STARTING;
		public const int EXPLOSION = SOUND_EXPLOSION;
		public const int PAUSE_TO = SOUND_PAUSE_JINGLE;
		public const int PAUSE_SLIDER = SOUND_MENUMOVE;
		public const int PAUSE_SELECT = SOUND_MENUSELECT;
		public const int POWERDOWN = SOUND_SUPER;
		public static int GAME_THEME { get { return SOUND_GAME_THEME; } }
	}
	
	
	/// <summary>
	/// Sprite numbers that SPRITE_TAGS pairs with the TAG_ flags. Their order differs from the
	/// flags: TAG_MELEE is 0, but SPRITE_TAG_MELEE is 3.
	/// </summary>
	public const int SPRITE_TAG_FIRSTBLOOD = 0;
	public const int SPRITE_TAG_AERIAL = 6;
	public const int SPRITE_TAG_COUNTER = 2;
	public const int SPRITE_TAG_EXPLOSIVE = 5;
	public const int SPRITE_TAG_FINISHER = 4;
	public const int SPRITE_TAG_MELEE = 3;
	public const int SPRITE_TAG_RICOCHET = 7;
	public const int SPRITE_TAG_STICKIT = 9;
	public const int SPRITE_TAG_DOUBLEKILL = 11;
	public const int SPRITE_TAG_TRIPLEKILL = 10;
	public const int SPRITE_CURSOR_OUT = 33;
	public const int SPRITE_CURSOR_IN = 27;
    

    /// <summary>
    /// Holds 0, the default for a static int and also SOUND_SHOTGUN_FIRE's id, until some code
    /// assigns it; _SOUNDS.GAME_THEME returns whatever it holds at the time of the read.
    /// </summary>
    public static int SOUND_GAME_THEME;

	/// <summary>
	/// Eight theme ids in a public, non-readonly array whose elements can be overwritten at
	/// runtime. Index 0 is rooftops and index 7 is depot, and index 3, for example, gives 52
	/// (bank).
	/// </summary>
	public static int[] SOUND_LEVEL_THEMES = new int[]{ConstantDefs.SOUND_THEME_ROOFTOPS, ConstantDefs.SOUND_THEME_LAB,ConstantDefs.SOUND_THEME_CEMETERY,ConstantDefs.SOUND_THEME_BANK, ConstantDefs.SOUND_THEME_TRAIN, ConstantDefs.SOUND_THEME_BOSS, ConstantDefs.SOUND_THEME_AIR, ConstantDefs.SOUND_THEME_DEPOT};

	public const int SKILL_MAX = 3;
	public const string SKILL_SPEED = "Speed";
	/// <summary>
	/// SKILL_FIRE's value is "Damage", so data keyed by this skill must use that string.
	/// </summary>
	public const string SKILL_FIRE = "Damage";
	public const string SKILL_RANGE = "Range";
	public const string SKILL_MELEE = "Melee";
	public const string SKILL_RATE = "Rate";
	public const float SKILL_RANGE_DISTANCETOLIFETIME_RATIO = 0.0019f;

	public const int MAX_VICTORY = 4;
	
    public const string CHARACTER_FILE = "characters";
    public const string SKILLS_FILE = "skills";
    public const string LEVELS_FILE = "levels";
    public const string ITEMS_FILE = "items";
    public const string VERSION_FILE = "version";
    public const string DIALOGS_FILE = "dialogs";

    public const float SHOTGUN_BULLETS_CONE_ANGLE = 10;
    public const float SHOTGUN_BULLETS_SWEEP_STEP = 1;
    
    /// <summary>
    /// Tag flags numbered 0 to 9 without gaps. The two arrays below are sized TAG_TRIPLEKILL + 1 =
    /// 10 and list their entries in this same order.
    /// </summary>
    public const int TAG_MELEE = 0;
    public const int TAG_EXPLOSIVE = 1;
    public const int TAG_AERIAL = 2;
    public const int TAG_FINISHER = 3;
    public const int TAG_COUNTER = 4;
    public const int TAG_FIRSTBLOOD = 5;
    public const int TAG_RICOCHET = 6;
	public const int TAG_STICKIT = 7;
	public const int TAG_DOUBLEKILL = 8;
	public const int TAG_TRIPLEKILL = 9;

	/// <summary>
	/// Super points per tag flag, in TAG_ order: TAG_FINISHER (3) gives 15 and TAG_TRIPLEKILL (9)
	/// gives 60. With an explicit size, the compiler rejects an initializer with more or fewer than
	/// ten values, so a new tag needs the size expression and both initializers updated together.
	/// </summary>
	public readonly static int[]SUPER_POINT_FOR_FLAG = new int[TAG_TRIPLEKILL+1]{10, 5, 5, 15, 10, 25, 5, 10, 40, 60};
	/// <summary>
	/// Maps each TAG_ flag to its SPRITE_TAG_ value: TAG_DOUBLEKILL (8) gives 11 and TAG_TRIPLEKILL
	/// (9) gives 10. readonly fixes only the array reference; its elements can still be written.
	/// </summary>
	public readonly static int[]SPRITE_TAGS = new int[TAG_TRIPLEKILL+1]{SPRITE_TAG_MELEE, SPRITE_TAG_EXPLOSIVE, SPRITE_TAG_AERIAL, SPRITE_TAG_FINISHER, SPRITE_TAG_COUNTER, SPRITE_TAG_FIRSTBLOOD, SPRITE_TAG_RICOCHET, SPRITE_TAG_STICKIT, SPRITE_TAG_DOUBLEKILL, SPRITE_TAG_TRIPLEKILL};
	
    public const int SUPER_POINT_BLOCK = 25;
	public const int SUPER_EVILPOINT_EXPLOSION = 5;
	public const float SUPER_POINT_FOR_DAMAGE = 0.35f;
	public const int SUPER_POINT_FOR_DEATH = 10;
	public const int SUPER_POINT_FOR_HIT_INF_5 = 5;
	public const int SUPER_POINT_FOR_HIT_5_10 = 2;
	public const int SUPER_POINT_FOR_HIT_SUP_10 = 1;
    
    public const float MELEE_DETECTION_DISTANCE = 10;

	public const float MAURICE_SNIPERAIM_STEP = 8.0f;
	
	public const float DOUBLEJUMP_TIME = 0.23f;
	public const float LIMIT_DYING_TIME = 0.5f;

    public const float MIN_VELOCITY_BREAKABLE_HIT = 5.0f;
	public const float MAX_VELOCITY_BREAKABLE_HIT = 15.0f;

	public const float ENDGAME_DELAY = 0.2f;

    public const string SITUATION_DEFAULT = "default";
    public const string SITUATION_GAME_BEGINNING = "game_beginning";
    public const string SITUATION_PLAYER_ALMOST_DEAD = "player_almost_dead";
    public const string SITUATION_SUDDENDEATH = "sudden_death";

    public const string ITEMGROUP_HEALTH = "health";
    public const string ITEMGROUP_WEAPONS = "weapons";
    public const string ITEMGROUP_SKILLS = "skills";
    public const string ITEMGROUP_POWERDOWNS = "powerdowns";
    public const string ITEMGROUP_EMPTY = "empty";

    public const float POWERDOWN_TIME = 10;

    public const float PAUSE_TIMESCALE = 0.000001f;
    public const float BASE_SPEED = 1.0f;
    public const float SPEED_INC = 0.15f;
    public const float BASE_GRAVITY = 14.81f;
    public const float GRAVITY_INC = -0.7f;

    public const float BIRD_PLAYER_DISTANCE = 80;
    public const int BIRD_STATE_IDLE = 0;
    public const int BIRD_STATE_FLYIN = 1;
    public const int BIRD_STATE_FLYOUT = 2;
    public const int BIRD_STATE_OFFSCREEN = 3;

    /// <summary>
    /// Mode strings. Some values differ from their field names (MODE_TUTORIAL is "TUTO",
    /// MODE_KEEPTHELOOT is "KEEP_THE_LOOT"), so compare against these constants rather than
    /// retyping the text.
    /// </summary>
    public const string MODE_SHOOTOUT = "SHOOTOUT";
	public const string MODE_TEAMSHOOTOUT = "TEAM_SHOOTOUT";
	public const string MODE_KEEPTHELOOT = "KEEP_THE_LOOT";
	public const string MODE_PRACTICE = "PRACTICE";
	public const string MODE_TUTORIAL = "TUTO";
	public const string MODE_STORY = "STORY";
	public const string MODE_ARCADE = "ARCADE";
	
	public const int DELAY_CHARACTER_SELECT = 0;
	public const float ANALOG_DEVICE_MIN_DETECTION = 0.35f;
	public const float ROCKET_DELAY_EXPLOSION = 0.8f;
	
	public const float LIFEGAUGE_BLINKING_RATIO = 0.2f;
	
	public const float SHIELD_MAXTIME = 0.5f;
	public const float SHIELD_MAXTIME_PERFECT = 0.225f;
	public const float SCROLLING_MANAGER_DAMPTIME_PRESENT = 0.15f;
	public const float SCROLLING_MANAGER_DAMPTIME_GAME = 0.15f;
	public const float TIME_JUMPBEFOREJETPACK = 0.2f;
	public const float TIME_JUMPLIMITED = 0.2f;
	/// <summary>
	/// Stats screen states numbered 0 to 4 in declaration order.
	/// </summary>
	public const int STATE_STATS_DISPLAYING = 0;
	public const int STATE_STATS_PRESS = 1;
	public const int STATE_STATS_READY = 2;
	public const int STATE_STATS_PRESSFINAL = 3;
	public const int STATE_STATS_READYFINAL = 4;
	
	//pooled objects
	public const string DECALS = "Decals";
	public const string SHOTGUN_SHELL = "ShotgunShell";
	public const string BROKEN_CRATE = "BrokenCrate";
	public const string DEAD_BIRD = "DeadBird";
	public const string DEAD_SHOTGUN = "DeadShotgun";
	/// <summary>
	/// Same text as TAG_EXPLOSION, just as CRATE equals TAG_CRATE and BURST equals ANM_BURST. The
	/// constants are separate, so changing one leaves the others unchanged.
	/// </summary>
	public const string EXPLOSION = "Explosion";
	public const string EXPLOSION_ZOMBIE = "ExplosionZombie";
	public const string EXPLOSION_COUNTER = "ExplosionCounter";
	public const string SCORIE = "Scorie";
	public const string IMPACT = "Impact";
	public const string IMPACT_FAIL = "ImpactFail";
	public const string APPARITION = "Apparition";
	public const string CRATE = "Crate";
	public const string MINE = "Mine";
	public const string AUTO_ROCKET = "AutoRocket";
	public const string BARREL = "Barrel";
	public const string FIREBALL = "FireBall";
	public const string ZOMBIE = "Zombie";
	public const string BAT = "Bat";
	 public const string DEAD_BAT = "DeadBat";
	public const string LIFE_DROP = "LifeDrop";
	public const string COMBO_DISPLAYER="ComboDisplayer";
	public const string TAG="Tag";
	public const string BLOCK_TAG="BlockTag";
	public const string SPARKS="Sparks";
	public const string ITEM_FEEDBACK="ItemFeedback";
	public const string PLAYER_TRAIL="PlayerTrail";
	public const string TELEPORT_FLASH="TeleportFlash";
	
	public const string CRATE_PARTICLE="CrateParticle";
	public const string BUBBLE="Bubble";
	public const string POP="Pop";
	public const string BURST = "Burst";
	public const string LASER_BEAM_PARTICLE = "LaserBeamParticle";
	
	public const float DEFAULT_SHAKE_INTENSITY = 0.3f;
	public const float DEFAULT_SHAKE_DECAY = 0.04f;

	public const string MENU_STORYGAMEOVER = "StoryGameover";
	public const string MENU_STORYPAUSE = "StoryPause";
	public const string MENU_INGAME = "InGame";
	public const string MENU_MAIN = "Main";
	public const string MENU_VICTORY = "Victory";
	public const string MENU_ARCADEVICTORY= "ArcadeVictory";
	public const string MENU_TUTORIAL="Tutorial";
	
	//Properties names
    public const string PROP_THEME = "theme";
    /// <summary>
    /// Property keys. PROP_FRIENDLYFIRE starts with a capital while the others start lower-case,
    /// and string keys compare case-sensitively.
    /// </summary>
    public const string PROP_LEVEL = "level";
    public const string PROP_STAGE = "stage";
    public const string PROP_LEVELSCENE = "levelScene";
    public const string PROP_NBWINNINGROUNDS = "nbWinningRounds";
    public const string PROP_LOOTDELAY = "lootDelay";
    public const string PROP_TIMELIMIT = "timeLimit";
    public const string PROP_TIMEOUT = "timeout";
    public const string PROP_MODE = "mode";
	public const string PROP_SPEED = "speed";
	public const string PROP_NBCHAPTERS="nbChapters";
	public const string PROP_FRIENDLYFIRE = "FriendlyFire";
	public const string PROP_TEAM = "team";

	//values
	public const string VALUE_TRUE="true";
	public const string VALUE_FALSE="false";
	public const string VALUE_0="0";
	public const string VALUE_1="1";
	/// <summary>
	/// VALUE_SUDDENDEATH and VALUE_REMAININGLIFE hold the same strings as VALUE_0 and VALUE_1, so a
	/// stored value alone cannot show which meaning was intended.
	/// </summary>
	public const string VALUE_SUDDENDEATH="0";
	public const string VALUE_REMAININGLIFE="1";
	
	//Timing
    public const float TIME_DEMO = 18f;
    public const float TIME_BACK_TO_TITLE = 30f;
	
	/// <summary>
	/// Five power-down types. POWERDOWN_IMAGES_PREFIX holds five prefixes in matching order, so
	/// PowerDownTime at index 4 sits beside "powerdown_ff". Both arrays are readonly only as
	/// references, so their elements can still be replaced.
	/// </summary>
	public static readonly Type[] POWERDOWN_TYPES = new Type[]{typeof(PowerDownMineField), typeof(PowerDownInvisible), typeof(PowerDownInverted), typeof(PowerDownSeaSickness), typeof(PowerDownTime)};
	public static readonly string[]POWERDOWN_IMAGES_PREFIX = new string[]{"powerdown_minefield", "powerdown_invisible", "powerdown_inverted", "powerdown_seasickness", "powerdown_ff"};
	public static readonly string SUDDENDEATH_IMAGES_PREFIX = "suddendeath";

	public const float MIN_HORIZONTAL_VALUE_DOWNJUMP = 0.2f;

    /// <summary>
    /// Public static colors that are not readonly, so assigning one changes it for every later
    /// reader.
    /// </summary>
    public static Color COLOR_SELECTED = Color.white;
    public static Color COLOR_UNSELECTED = new Color(1f, 1f, 1f, 0.8f);
    public static Color COLOR_LOCKED = new Color(0.45f, 0.45f, 0.45f, 1f);
    public static Color COLOR_LEVELLOCKED = new Color(0.25f, 0.25f, 0.25f, 0.8f);
    /// <summary>
    /// Built from a Color32 and converted implicitly to Color, so 73, 231, 242 and 255 become about
    /// 0.286, 0.906, 0.949 and 1.
    /// </summary>
    public static Color COLOR_SUPER_POPUP = new Color32(73, 231, 242, 255);

	
	public const float GLOBAL_DAMAGE_MULTIPLIER = 1.375f;
	public const float SHIELD_COOLDOWN_TIME = 0.05f;

	public const float GLOBAL_FADE_TRANSITION_TIME = 0.25f;

	/// <summary>
	/// VAR_ keys are static strings rather than consts, so each use reads the field at runtime, and
	/// reassigning one affects every later lookup.
	/// </summary>
	public static string VAR_MAP = "Map";
	public static string VAR_TUTORIAL_COMPLETE = "Tutorial_Complete";
	public static string VAR_TOTALGAMESPLAYED = "TotalGamesPlayed";
	public static string VAR_TOTALGAMESWON = "TotalGamesWon";
	public static string VAR_1VS3GAMESPLAYED = "1vs3GamesPlayed";
	public static string VAR_TOTAL_1VS3GAMESWON = "Total_1vs3GamesWon";
	public static string VAR_TOTALROCKETSLAUNCHED = "TotalRocketsLaunched";
	public static string VAR_TOTALEXPLOSIONS = "TotalExplosions";
	public static string VAR_TOTALCOUNTERLAUNCHED = "TotalCounterLaunched";
	public static string VAR_TOTALBLOCKS = "TotalBlocks";
	public static string VAR_TOTALZOMBIESKILLED = "TotalZombiesKilled";
	public static string VAR_TOTALMAURICESUPERKILLED = "TotalMauriceSuperKilled";
	public static string VAR_TOTALCESARSUPERKILLED = "TotalCesarSuperKilled";
	public static string VAR_TOTALSUPERSHOTS = "TotalSuperShots";
	public static string VAR_TOTALSUPERSHOTSKILLED = "TotalSuperShotsKilled";
	public static string VAR_TOTALDOUBLEJUMPS = "TotalDoubleJumps";
	public static string VAR_TOTALCRATESDESTROYED = "TotalCratesDestroyed";
	public static string VAR_TOTALCOUNTERSKILL="TotalCountersKilled";
	public static string VAR_TOTALROCKETSKILL="TotalRocketsKilled";
	public static string VAR_TOTALGRENADESKILL="TotalGrenadesKilled";
	public static string VAR_TOTALDYNAMITEKILL="TotalDynamitesKilled";
	public static string VAR_TOTALMINEKILL="TotalMinesKilled";
	public static string VAR_TOTALSTICKYSTICKED="TotalStickySticked";
	public static string VAR_TOTALSTICKYKILL="TotalStickyKilled";
	public static string VAR_TOTALBARRELKILL="TotalBarrelKilled";
	public static string VAR_TOTALBOOMARANGKILL="TotalBoomarangKilled";
	public static string VAR_TOTALTELEPORTKILL="TotalTeleportKilled";
	public static string VAR_TOTALBRUTOSTOMPKILL="TotalBrutoStompKilled";
	public static string VAR_TOTALFOXLASERKILL="TotalFoxLaserKilled";
	public static string VAR_TOTALEVILTWINKILL="TotalEvilTwinKilled";
	public static string VAR_TOTALGOODTWININVINCIBILITY="TotalGoodTwinInvincibility";
	public static string VAR_TOTALZOMBOTBATS="TotalZombotBats";
	public static string VAR_TOTALSHEVILROCKETS="TotalShevilRockets";
	public static string VAR_TOTALTUNNELDEATHS="TotalTunnelDeaths";
	public static string VAR_TOTALRAILROADDEATHS="TotalRailroadDeaths";
	public static string VAR_TOTALLASERDEATHS="TotalLaserDeaths";
	public static string VAR_TOTALZOMBIEDEATHS="TotalZombieDeaths";
	public static string VAR_TOTALBATDEATHS="TotalBatDeaths";
	public static string VAR_TOTALAIRDEATHS="TotalAirDeaths";
	
	public static string VAR_TOTALJETPACKTIME="TotalJetpackTime";
	public static string VAR_TOTALDOUBLEKILLS="TotalDoubleKills";
	public static string VAR_TOTALTRIPLEKILLS="TotalTripleKills";

    /// <summary>
    /// Flag numbers 0 to 4, held as static ints that can be reassigned, unlike consts.
    /// </summary>
    public static int FLAG_SUDDENTDEATH = 0;
    public static int FLAG_ONLYMELEE = 1;
    public static int FLAG_HASCRATES = 2;
	public static int FLAG_CANSHIELD = 3;
	public static int FLAG_CANUSESUPER = 4;

	//Achievements, unlocks, character names etc...
	//Defining prefixes here to ensure we use the same everywhere
	public static string ICON_PREFIX = "icon__";
	/// <summary>
	/// Equal to ICON_PREFIX followed by "DEFAULT", but written as a literal, so changing
	/// ICON_PREFIX does not change this value.
	/// </summary>
	public static string ICON_DEFAULT = "icon__DEFAULT";
	public static string LEVEL_PREFIX = "LVL_";
	public static string UNLOCKABLE_PREFIX = "ULK_";
	public static string ACHIEVEMENT_PREFIX = "ACH_";
	public static string TITLE_SUFFIX = "_TITLE";
	public static string DESC_SUFFIX = "_DESC";
	public static string UNLOCK_SUFFIX = "_UNLOCK";
	public static string ITEM_PREFIX = "ITEM_";
	public static string FIELD_LANGUAGE = "Language";
	public static string FIELD_TIPS = "Tips";
	public static string TXT_ACHIEVEMENT = "#ACHIEVEMENT_PROGRESS#";
	public static string TXT_ACHIEVEMENT_UNLOCKED = "#ACHIEVEMENT_UNLOCKED#";

    public static string STORY_CHAPTER="StoryChapter";

	//Controls
	public static float STICK_PRECISION = 0.1f;
	/// <summary>
	/// Vibration settings come in intensity and time pairs, all static and reassignable; the shoot
	/// and melee intensities start at 0.
	/// </summary>
	public static float VIB_SHOOT_INTENSITY = 0f;
	public static float VIB_SHOOT_TIME = 0.05f;
	public static float VIB_MELEE_INTENSITY = 0f;
	public static float VIB_MELEE_TIME = 0.075f;
	public static float VIB_STOMP_INTENSITY = 0.65f;
	public static float VIB_STOMP_TIME = 0.1f;
	public static float VIB_EXPLOSION_INTENSITY = 0.75f;
	public static float VIB_EXPLOSION_TIME = 0.2f;
	public static float VIB_HURT_INTENSITY = 0.55f;
	public static float VIB_HURT_TIME = 0.1f;
	public static float VIB_DEATH_INTENSITY = 0.3f;
	public static float VIB_DEATH_TIME = 1.0f;
	public static float VIB_SUPER_INTENSITY = 0.45f;
	public static float VIB_SUPER_TIME = 3.0f;
	public static float VIB_START_INTENSITY = 0.45f;
	public static float VIB_START_TIME = 3.0f;
	public static float VIB_STARTSHOT_INTENSITY = 0.75f;
	public static float VIB_STARTSHOT_TIME = 0.075f;
	/// <summary>
	/// Evaluates to 560, twice 280.
	/// </summary>
	public static float VIB_EXPLOSION_FALLOFF_MAXDISTANCE = 280.0f * 2.0f;

	/// <summary>
	/// Each state has an explicit value from 0 to 7, so a state's int form stays the same if
	/// members are reordered. ContainersManager moves platforms only while PlayerManager reports
	/// IN_GAME.
	/// </summary>
	public enum _MATCH_MAKING_STATES : int
	{
		OFFLINE=0,
		COUNTDOWN=1,
		IN_GAME = 2,
		END_GAME = 3,
		GAME_OVER = 4,
		CHARACTER_INTRODUCTION = 5,
		TIMEOUT = 6,
		CINEMATIC = 7
	}
	
	//CPU
	//CPU Depending on highest skill
	public static float[] CPU_SPEED_MULTIPLIER = new float[]{-0.5f, -0.15f, 0.0f, 0.05f};
	/// <summary>
	/// This array and the speed and hit arrays beside it each hold four entries, one for each index
	/// from 0 to SKILL_MAX (3). Index 2, for example, gives speed 0, damage 0.25 and hit 1.1, and
	/// an index of 4 or more throws IndexOutOfRangeException.
	/// </summary>
	public static float[] CPU_DAMAGE_MULTIPLIER = new float[]{-0.5f, -0.1f, 0.25f, 0.50f};
	public static float[] CPU_HIT_MULTIPLIER=new float[]{1.3f, 1.2f, 1.1f, 1.0f};
	
	
	public static string VAR_TOTALARCADECOMPLETE = "TotalArcadeComplete";
	public static string VAR_TOTALARCADECOMPLETENOLOSS = "TotalArcadeCompleteNoLoss";
	public static string VAR_TOTALARCADECOMPLETEBY = "TotalArcadeCompleteBy";
	public static string VAR_SIDEKICK_ID = "SidekickID";
	
	public const string TEXT_ARCADELOSE = "ARCADE_LOSE";
	public const string TEXT_ARCADENOLOSE = "ARCADE_NOLOSE";
	public const string IMAGE_CONGRATULATIONS_LOSE = "_congratulations_lose";
	public const string IMAGE_CONGRATULATIONS_NOLOSE = "_congratulations_nolose";
	//Download manager stuff
	public const string PROGRESSION_CLOUD_FILENAME = "SRS_progression_save.dat";
	/// <summary>
	/// Cloud data sizes: 4096 for progression, and 1024 each for bindings, custom games and
	/// options. Each size pairs with the file name declared next to it.
	/// </summary>
	public const int PROGRESSION_CLOUD_DATALENGTH = 4096;
	
	public const string BINDINGS = "Bindings";
	public const string BINDINGS_CLOUD_FILENAME = "SRS_bindings_save.dat";
	public const int BINDINGS_CLOUD_DATALENGTH = 1024;
	
	public const string CUSTOMGAMES_CLOUD_FILENAME = "SRS_customs_save.dat";
	public const int CUSTOMGAMES_CLOUD_DATALENGTH = 1024;
	
	public const string OPTIONS_CLOUD_FILENAME = "SRS_options_save.dat";
	public const int OPTIONS_CLOUD_DATALENGTH = 1024;
	
	public const string FIELD_RESOLUTION = "Resolution";
	public const string FIELD_RESOLUTION_WIDTH = "Resolution_Width";
	public const string FIELD_RESOLUTION_HEIGHT = "Resolution_Height";
	public const string FIELD_WINDOWED = "Windowed";
	
	/// <summary>
	/// Parallel width and height arrays of four entries: index 3 (DEFAULT_RESOLUTION) gives 1920 x
	/// 1080 and index 0 gives 960 x 540. Because of the explicit size 4, adding a resolution needs
	/// the size and both initializers changed together.
	/// </summary>
	public static int[] RESOLUTION_WIDTHS = new int[4]{960, 1280, 1366, 1920};
	public static int[] RESOLUTION_HEIGHTS = new int[4]{540, 720, 768, 1080};
	
	public const int DEFAULT_RESOLUTION = 3;
	
	//Controller stuff
	public static string TXT_DEVICE_DISCONNECTED = "DEVICE_DISCONNECTED";
	public static string TXT_DEVICE_CONNECTED = "DEVICE_CONNECTED";
}
