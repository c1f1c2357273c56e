namespace Res
{
  /// <summary>
  /// A resource path; Resolve gives the path that is loaded.
  /// </summary>
  public abstract class Res
  {
    protected Res(string path)
    {
      Path = path;
    }

    public string Path { get; private set; }

    public abstract string Resolve();
  }
}
