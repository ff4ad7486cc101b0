/// <summary>
/// Marks a config table asset.
/// </summary>
public interface IConfig
{
}
