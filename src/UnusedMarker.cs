/// <summary>
/// Declares an internal class with no members, state or behaviour.
/// </summary>
internal class UnusedMarker
{
}
