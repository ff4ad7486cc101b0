/// <summary>
/// Three sound ids; Host gives each one its own clip length.
/// </summary>
public enum AudioId
{
    EatCoin,
    DieAudio,
    JumpAudio,
}
