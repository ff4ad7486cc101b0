/// <summary>
/// The windows that UIMount holds, in its order.
/// </summary>
public enum WindowId
{
    MainWindow,
    GameWindow,
    ResultWindow,
    RewardWindow,
}
