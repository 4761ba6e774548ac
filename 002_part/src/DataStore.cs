/// <summary>
/// An empty class that declares no members and adds nothing to object.
/// </summary>
public class DataStore
{
}
