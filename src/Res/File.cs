/*
 * Generated file of resources, do not modify!
 */

namespace Res
{
  /// <summary>
  /// Each instance wraps one resource path. The private constructor limits the instances to the
  /// static fields below.
  /// </summary>
  public sealed class File : Res
  {
    private File(string value) : base(value) {}

    /// <summary>
    /// Resolution is passed to the shared Resolver singleton, along with this path object.
    /// </summary>
    public override string Resolve()
    {
      return Resolver.Instance.Resolve(this);
    }

    /// <summary>
    /// The {0} slot sits where a culture folder goes. Formatting Text_Wave's path with "en", for
    /// example, gives ResLocalizer/en/Text/Wave.
    /// </summary>
    public readonly static File Text_Completed = new File("ResLocalizer/{0}/Text/Completed");
    public readonly static File Text_Continue = new File("ResLocalizer/{0}/Text/Continue");
    public readonly static File Text_GameOver = new File("ResLocalizer/{0}/Text/GameOver");
    public readonly static File Text_JoystickLeft = new File("ResLocalizer/{0}/Text/JoystickLeft");
    public readonly static File Text_JoystickOff = new File("ResLocalizer/{0}/Text/JoystickOff");
    public readonly static File Text_JoystickRight = new File("ResLocalizer/{0}/Text/JoystickRight");
    public readonly static File Text_Leaderboard = new File("ResLocalizer/{0}/Text/Leaderboard");
    public readonly static File Text_Level = new File("ResLocalizer/{0}/Text/Level");
    public readonly static File Text_LevelCompleted = new File("ResLocalizer/{0}/Text/LevelCompleted");
    public readonly static File Text_MainMenu = new File("ResLocalizer/{0}/Text/MainMenu");
    public readonly static File Text_Restart = new File("ResLocalizer/{0}/Text/Restart");
    public readonly static File Text_SoundOff = new File("ResLocalizer/{0}/Text/SoundOff");
    public readonly static File Text_SoundOn = new File("ResLocalizer/{0}/Text/SoundOn");
    public readonly static File Text_Start = new File("ResLocalizer/{0}/Text/Start");
    public readonly static File Text_Wave = new File("ResLocalizer/{0}/Text/Wave");
  }
}
