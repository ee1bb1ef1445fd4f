/// <summary>
/// The stat a Property belongs to; nothing reads it yet.
/// </summary>
public class Stat
{
}
