/// <summary>
/// How a RoadClip moves: along y, or along x.
/// </summary>
public enum RoadClipType
{
    UpDownMove,
    FowardBackMove,
}
