using UnityEngine;

namespace Res
{
  public static class Loader
  {
    /// <summary>
    /// The text of the Unity text resource at file.Resolve().
    /// </summary>
    public static string LoadText(File file)
    {
      return Resources.Load<TextAsset>(file.Resolve()).text;
    }
  }
}
