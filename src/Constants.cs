/*
 * Holds string keys shared across the game: menu and screen names, event categories, label
 * prefixes, control choices, and a nested group of event, parameter and user-property names. Every
 * member is a const, so callers read them through the type name, such as Constants.START or
 * Constants.FirebaseConstants.P_LEVEL, without needing a component instance.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
    public const string MAIN_MENU = "main_menu";
    public const string LEVELS_MENU = "levels_menu";

    //Screen
    public const string CATEGORY_MENU = "menu";
    public const string CATEGORY_GAME = "game";

    //Event
    public const string EVENT_CLICK = "click";
    public const string EVENT_GAME = "game_event";
    public const string EVENT_SETTINGS = "user_settings";
    
    //Label
    public const string LEVEL_SELECTED = "level_selected_";
    public const string LEVEL_STARTED = "level_started_";
    public const string LEVEL_COMPLETED = "level_complited_";
    public const string LEVEL_INTERRUPTED = "level_interrupted_";

    public const string START = "start";
    public const string LEADERBOARD = "leaderboard";
    public const string SETTINGS = "settings";
    public const string ABOUT = "about";
    public const string SHARE = "share";

    public const string GAME_OVER = "game_over";

    public const string CONTROL_JOYSTICK_1 = "control_joystick_1";
    public const string CONTROL_JOYSTICK_2 = "control_joystick_2";

    /// <summary>
    /// Holds the same level words as the labels above but without the trailing underscore.
    /// </summary>
    public class FirebaseConstants
    {
        // Event
        public const string E_LEVEL_STARTED = "level_started";
        public const string E_LEVEL_COMPLETED = "level_complited";
        public const string E_LEVEL_INTERRUPTED = "level_interrupted";
        public const string E_GAME_WIN = "game_win";
        public const string E_GAME_OVER = "game_over";

        // Params
        public const string P_LEVEL = "level";
        public const string P_TIME_GAME_S = "time_of_game_sec";

        // UserProperty
        public const string PR_COMPLETED_LEVELS = "completed_levels";
        public const string PR_NAME_JOYSTICK = "joystick";
        public const string PR_JOYSTICK_1 = "joystick_1";
        public const string PR_JOYSTICK_2 = "joystick_2";
    }
}
