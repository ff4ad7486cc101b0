/// <summary>
/// An empty enum: it declares no named values.
/// </summary>
public enum RoadType
{
}
